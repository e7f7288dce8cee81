/*
 * Gives the commercial-premises form its lists: local types from TipoLocal, and the type-3
 * features through EdificioCN.ParametrosTipoListar.
 */
using System;
using System.Data;
using CapaDatos;

namespace CapaNegocio
{
    public static class LocalComercialCN
    {
        public static DataTable TipoLocalListarCN()
        {
            return Conexion.Listar("select IdTipoLocal, descripcion from TipoLocal order by IdTipoLocal");
        }

        public static DataTable ParametrosLocalListarCN()
        {
            return EdificioCN.ParametrosTipoListar(3);
        }
    }
}
