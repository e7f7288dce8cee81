/*
 * Business-layer calls that hand SQL and positional values to Conexion. Role and credential
 * lookups yield a user id or 0, and the other calls list the operation types and insert an
 * operation.
 */
using System;
using System.Data;
using CapaDatos;

namespace CapaNegocio
{
    public static class OperacionCN
    {
        // Id del usuario con ese login y ese rol, o 0.
        private static int UsuarioRol(string login, string rol)
        {
            // The role column name is appended as the whole second condition, so a row matches
            // only where that boolean column is true. A null result becomes 0.
            object id = Conexion.Ejecutar("select IdUsuario from Usuario where login=@p0 and " + rol, login);
            return id == null ? 0 : Convert.ToInt32(id);
        }

        public static int EsAdministradorCN(string login)
        {
            return UsuarioRol(login, "EsAdministrador");
        }

        public static int EsOfertanteCN(string login)
        {
            return UsuarioRol(login, "EsOfertante");
        }

        public static int EsDemandanteCN(string login)
        {
            return UsuarioRol(login, "EsDemandante");
        }

        public static int UsuarioValidarCN(string login, string clave)
        {
            // crypt hashes the typed password using the stored hash as its salt, so the comparison
            // holds only for the right password. No match yields 0.
            object id = Conexion.Ejecutar("select IdUsuario from Usuario where login=@p0 and clave=crypt(@p1, clave)", login, clave);
            return id == null ? 0 : Convert.ToInt32(id);
        }

        public static DataTable TipoOperacionListarCN()
        {
            return Conexion.Listar("select IdTipoOperacion, descripcion from TipoOperacion order by IdTipoOperacion");
        }

        // La propiedad es la oficina, el terreno o el local que no es 0.
        public static string OperacionInsertarCN(OperqacionCD o)
        {
            Conexion.Ejecutar("insert into Operacion (IdTipoOperacion, IdCliente, Fecha, FechaFin, IdOficina, IdTerreno, IdLocal) values (@p0, @p1, @p2::date, @p3::date, @p4, @p5, @p6)",
                o.IdTipo, o.IdCliente, o.Fecha, o.FechaFin, o.IdOficina, o.IdTerreno, o.IdLocalComercial);
            return "Se registro la operacion";
        }
    }
}
