/*
 * Lists and saves plots of land, their types and their features, through Conexion. Features are
 * handled in two ways. ParametrosTerrenoListarCN offers the type-4 list.
 * TerrenoParametroInsertarCN stores one feature per call, with its own amount and price, in
 * TerrenoParametros, which TerrenoParametroListarCN reads back.
 */
using System;
using System.Data;
using CapaDatos;

namespace CapaNegocio
{
    public static class TerrenoCN
    {
        public static DataTable ParametrosTerrenoListarCN()
        {
            return EdificioCN.ParametrosTipoListar(4);
        }

        public static DataTable TerrenoTiposListarCN()
        {
            return Conexion.Listar("select IdTipoTerreno, descripcion from TipoTerreno order by IdTipoTerreno");
        }

        public static DataTable TerrenoListarCN()
        {
            // Left joins keep a plot whose IdLugar or IdTipoTerreno has no match, with a null
            // Lugar or Tipo, unlike the inner-joined client and building lists.
            return Conexion.Listar("select t.IdTerreno, t.descripcion, t.metraje, t.costo, t.RutaFoto1, t.RutaFoto2, t.propietario, t.direccion, t.numero, t.IdLugar, t.IdTipoTerreno, " +
                "u.descripcion as Lugar, tt.descripcion as Tipo, t.CantidadPisos from Terreno t left join Ubigeo u on u.IdUbigeo=t.IdLugar " +
                "left join TipoTerreno tt on tt.IdTipoTerreno=t.IdTipoTerreno order by t.IdTerreno");
        }

        public static string TerrenoInsertarCN(TerrenoCD t)
        {
            // t.ubicacion is bound as @p4 into the direccion column; the arguments must keep the
            // column order.
            Conexion.Ejecutar("insert into Terreno (descripcion, metraje, costo, propietario, direccion, numero, IdLugar, CantidadPisos, IdTipoTerreno, RutaFoto1, RutaFoto2) " +
                "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                t.descripcion, t.metraje, t.costo, t.Propietario, t.ubicacion, t.numero, t.IdLugar, t.CantidadPisos, t.IdTipoTerreno, t.RutaFoto1, t.RutaFoto2);
            return "Se registro el terreno";
        }

        public static string TerrenoActualizarCN(TerrenoCD t)
        {
            // IdTerreno is @p0, so each field is one number higher than in the insert; the plot's
            // TerrenoParametros rows are not touched.
            Conexion.Ejecutar("update Terreno set descripcion=@p1, metraje=@p2, costo=@p3, propietario=@p4, direccion=@p5, numero=@p6, IdLugar=@p7, CantidadPisos=@p8, " +
                "IdTipoTerreno=@p9, RutaFoto1=@p10, RutaFoto2=@p11 where IdTerreno=@p0",
                t.IdTerreno, t.descripcion, t.metraje, t.costo, t.Propietario, t.ubicacion, t.numero, t.IdLugar, t.CantidadPisos, t.IdTipoTerreno, t.RutaFoto1, t.RutaFoto2);
            return "Se actualizo el terreno";
        }

        public static string TerrenoParametroInsertarCN(int IdTerreno, int IdParametro, decimal Cantidad, decimal Costo)
        {
            Conexion.Ejecutar("insert into TerrenoParametros (IdTerreno, IdParametros, cantidad, precio) values (@p0, @p1, @p2, @p3)", IdTerreno, IdParametro, Cantidad, Costo);
            return "Se agrego el parametro al terreno";
        }

        public static DataTable TerrenoParametroListarCN(int IdTerreno)
        {
            // precio is renamed costo, so the returned column name differs from the table's.
            return Conexion.Listar("select p.descripcion as Parametro, tp.cantidad, tp.precio as costo from TerrenoParametros tp inner join Parametros p on p.IdParametros=tp.IdParametros " +
                "where tp.IdTerreno=@p0 order by p.IdParametros", IdTerreno);
        }
    }
}
