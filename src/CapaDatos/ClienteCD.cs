/*
 * Carries one client's fields between the pages and ClienteCN, which binds them by position into
 * the Cliente table's insert and update; IdDocumento fills the IdTipoDocumento column and IdZona
 * holds a Ubigeo id.
 */
namespace CapaDatos
{
    public class ClienteCD
    {
        public int IdCliente { get; set; }
        public string nombre { get; set; }
        public int IdDocumento { get; set; }
        public string Ruc { get; set; }
        public int IdZona { get; set; }
        public string telefono { get; set; }
        public string direccion { get; set; }
        public string numero { get; set; }
        public string observacion { get; set; }
        public int IdGiroComercial { get; set; }
        public int IdTipoEmpresa { get; set; }
        public string celular { get; set; }
        public string contacto { get; set; }
        public string contactoCargo { get; set; }
        public string mail { get; set; }
        public string usuario { get; set; }
    }
}
