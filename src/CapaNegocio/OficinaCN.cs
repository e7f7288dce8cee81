/*
 * Runs property searches through database functions and records each search made. A Busqueda row
 * is inserted first, and its returned id then links the search's places and features;
 * BusquedaConsultaCN reads them back.
 */
using System;
using System.Data;
using CapaDatos;

namespace CapaNegocio
{
    public static class OficinaCN
    {
        public static DataTable EstadosListarCN()
        {
            return Conexion.Listar("select IdEstado, descripcion from Estado order by IdEstado");
        }

        // funcion: OficinaEstadoListar, TerrenoEstadoListar o LocalComercialEstadoListar (estado de hoy).
        public static DataTable ConsultaCN(string funcion, string condicion, string parametros)
        {
            // The function name is concatenated into the SQL text; parametros goes in as @p0 and
            // condicion as @p1, the reverse of the method's argument order.
            return Conexion.Listar("select * from " + funcion + "(@p0, @p1)", parametros, condicion);
        }

        // funcion: OficinaProyectadaListar, TerrenoProyectadaListar o LocalComercialProyectadaListar (estado en la fecha).
        public static DataTable ConsultaProyectadaCN(string funcion, string fecha, string condicion, string parametros)
        {
            // Convert.ToDateTime parses fecha with the current culture and throws FormatException
            // on text it cannot read; @p0 is then the date, @p1 parametros and @p2 condicion.
            return Conexion.Listar("select * from " + funcion + "(@p0::date, @p1, @p2)", Convert.ToDateTime(fecha), parametros, condicion);
        }

        public static int BusquedaVerUsuarioCN(string login)
        {
            // max over no rows is NULL, which coalesce turns into 0, so an unknown login gives 0.
            return Convert.ToInt32(Conexion.Ejecutar("select coalesce(max(IdUsuario), 0) from Usuario where login=@p0", login));
        }

        public static int BusquedaInsertarCN(int IdTipoConsulta, int IdTipoConsultaDetalle, int IdUsuario, decimal metraje, decimal costo)
        {
            // returning IdBusqueda hands back the new id that BusquedaLugarInsertarCN and
            // BusquedaParametroInsertarCN need.
            return Convert.ToInt32(Conexion.Ejecutar("insert into Busqueda (IdTipoConsulta, IdTipoConsultaDetalle, IdUsuario, metraje, costo) values (@p0, @p1, @p2, @p3, @p4) returning IdBusqueda",
                IdTipoConsulta, IdTipoConsultaDetalle, IdUsuario, metraje, costo));
        }

        public static void BusquedaLugarInsertarCN(int IdBusqueda, int IdLugar)
        {
            Conexion.Ejecutar("insert into BusquedaLugar (IdBusqueda, IdLugar) values (@p0, @p1)", IdBusqueda, IdLugar);
        }

        public static void BusquedaParametroInsertarCN(int IdBusqueda, int IdParametro)
        {
            Conexion.Ejecutar("insert into BusquedaParametro (IdBusqueda, IdParametro) values (@p0, @p1)", IdBusqueda, IdParametro);
        }

        // condicion: filtros sobre rb, cada busqueda con sus lugares y parametros.
        public static DataTable BusquedaConsultaCN(string condicion)
        {
            return Conexion.Listar("select * from BusquedaConsulta(@p0)", condicion);
        }
    }
}
