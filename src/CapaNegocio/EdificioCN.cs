/*
 * Lists and saves buildings, their places and the features (parametros) that can be attached to
 * each kind of property, all through Conexion. ParametrosTipoListar is shared with
 * LocalComercialCN and TerrenoCN, which ask for types 3 and 4. Inserting a building also links its
 * chosen features in the same statement.
 */
using System;
using System.Data;
using CapaDatos;

namespace CapaNegocio
{
    public static class EdificioCN
    {
        // Tipos de propiedad de los parametros: 1 edificio, 2 oficina, 3 local comercial, 4 terreno.
        internal static DataTable ParametrosTipoListar(int tipo)
        {
            // Columns are renamed ID and Parametro, so every caller gets the same shape whatever
            // the property type.
            return Conexion.Listar("select IdParametros as ID, descripcion as Parametro from Parametros where IdTipoPropiedad=@p0 order by IdParametros", tipo);
        }

        public static DataTable LugarListarCN()
        {
            return Conexion.Listar("select IdUbigeo, descripcion from Ubigeo order by descripcion");
        }

        public static DataTable ParametrosListarCN()
        {
            return ParametrosTipoListar(1);
        }

        public static DataTable ParametrosOficinaListarCN()
        {
            return ParametrosTipoListar(2);
        }

        public static int LugarNombreIdCN(string descripcion)
        {
            // A description with no match makes ExecuteScalar return null, and Convert.ToInt32
            // turns that into 0.
            return Convert.ToInt32(Conexion.Ejecutar("select IdUbigeo from Ubigeo where descripcion=@p0", descripcion));
        }

        public static DataTable EdificioLisatrCN()
        {
            // Because this is an inner join, a building whose IdLugar has no Ubigeo row is left
            // out.
            return Conexion.Listar("select e.IdEdificio, e.Descripcion, e.NumeroPisos, u.descripcion as Lugar, e.Costo, e.IdLugar, e.RutaFoto1, e.RutaFoto2, e.direccion, e.numero, e.propietario " +
                "from Edificio e inner join Ubigeo u on u.IdUbigeo=e.IdLugar order by e.IdEdificio");
        }

        // ids: los parametros marcados, como los arma la pagina: "0" sin ninguno, "01,2" con el 1 y el 2.
        public static string EdificioInsertarCN(EdificioCD p, string ids)
        {
            // The CTE inserts the building and hands its new id to the second insert. For "01,2",
            // string_to_array gives {01,2}, the int[] cast gives {1,2}, and two EdificioParametros
            // rows are written; "0" gives {0}, which x<>0 drops.
            Conexion.Ejecutar("with e as (insert into Edificio (Descripcion, IdLugar, NumeroPisos, Costo, direccion, numero, propietario, RutaFoto1, RutaFoto2) " +
                "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8) returning IdEdificio) " +
                "insert into EdificioParametros (IdEdificio, IdParametros) select e.IdEdificio, x from e, unnest(string_to_array(@p9, ',')::int[]) x where x<>0",
                p.Descripcion, p.IdLugar, p.NumeroPisos, p.Costo, p.direccion, p.numero, p.propietario, p.RutaFoto1, p.RutaFoto2, ids);
            return "OK se registro correctamente";
        }

        public static string EdificioActualizarCN(EdificioCD p)
        {
            // Only the Edificio row changes; its EdificioParametros rows stay as they were.
            Conexion.Ejecutar("update Edificio set Descripcion=@p1, IdLugar=@p2, NumeroPisos=@p3, Costo=@p4, direccion=@p5, numero=@p6, propietario=@p7, RutaFoto1=@p8, RutaFoto2=@p9 where IdEdificio=@p0",
                p.IdEdificio, p.Descripcion, p.IdLugar, p.NumeroPisos, p.Costo, p.direccion, p.numero, p.propietario, p.RutaFoto1, p.RutaFoto2);
            return "OK se actualizo correctamente";
        }

        public static string EdificioEliminarCN(int IdEdificio)
        {
            Conexion.Ejecutar("delete from Edificio where IdEdificio=@p0", IdEdificio);
            return "Se elimino el edificio";
        }

        public static DataTable EdificioParametrosListarCN(int IdEdificio)
        {
            return Conexion.Listar("select p.IdParametros as ID, p.descripcion as Parametro from EdificioParametros ep inner join Parametros p on p.IdParametros=ep.IdParametros " +
                "where ep.IdEdificio=@p0 order by p.IdParametros", IdEdificio);
        }
    }
}
