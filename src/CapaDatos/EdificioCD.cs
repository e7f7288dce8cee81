/*
 * Carries one building's fields for EdificioCN, which writes them in this order into the Edificio
 * table; IdLugar is the id of a Ubigeo row.
 */
namespace CapaDatos
{
    public class EdificioCD
    {
        public int IdEdificio { get; set; }
        public string Descripcion { get; set; }
        public int IdLugar { get; set; }
        public int NumeroPisos { get; set; }
        public decimal Costo { get; set; }
        public string direccion { get; set; }
        public string numero { get; set; }
        public string propietario { get; set; }
        public string RutaFoto1 { get; set; }
        public string RutaFoto2 { get; set; }
    }
}
