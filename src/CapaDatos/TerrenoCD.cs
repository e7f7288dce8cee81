/*
 * Carries one plot's fields for TerrenoCN, which binds them by position. ubicacion is stored in
 * the Terreno table's direccion column, and IdLugar and IdTipoTerreno point to Ubigeo and
 * TipoTerreno rows.
 */
namespace CapaDatos
{
    public class TerrenoCD
    {
        public int IdTerreno { get; set; }
        public string descripcion { get; set; }
        public int metraje { get; set; }
        public decimal costo { get; set; }
        public string Propietario { get; set; }
        public string ubicacion { get; set; }
        public string numero { get; set; }
        public int IdLugar { get; set; }
        public int CantidadPisos { get; set; }
        public int IdTipoTerreno { get; set; }
        public string RutaFoto1 { get; set; }
        public string RutaFoto2 { get; set; }
    }
}
