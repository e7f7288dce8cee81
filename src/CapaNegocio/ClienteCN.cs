/*
 * Reads and writes clients and the lookup lists their form needs, passing every statement through
 * Conexion so that values travel as @pN parameters. The listing methods return DataTables straight
 * from their queries. Insert, update and delete return a fixed message once the statement runs,
 * and a database error comes out as an Npgsql exception instead.
 */
using System;
using System.Data;
using CapaDatos;

namespace CapaNegocio
{
    public static class ClienteCN
    {
        public static DataTable ClienteListarCN()
        {
            // Inner joins drop any client whose IdTipoDocumento or IdZona has no matching row;
            // nombre is returned a second time as descripcion.
            return Conexion.Listar("select c.IdCliente, c.nombre, td.descripcion as Documento, c.ruc, u.descripcion as Lugar, c.telefono, c.direccion, c.observacion, " +
                "c.IdZona, c.IdTipoDocumento, c.mail, c.IdGiroComercial, c.IdTipoEmpresa, c.celular, c.contacto, c.contactoCargo, c.numero, c.usuario, c.nombre as descripcion " +
                "from Cliente c inner join TipoDocumento td on td.IdTipoDocumento=c.IdTipoDocumento inner join Ubigeo u on u.IdUbigeo=c.IdZona order by c.IdCliente");
        }

        public static DataTable TipoDocListarCN()
        {
            return Conexion.Listar("select IdTipoDocumento, descripcion from TipoDocumento order by IdTipoDocumento");
        }

        public static DataTable GiroNegociocListarCN()
        {
            return Conexion.Listar("select IdGiroNegocio, descripcion from GiroNegocio order by IdGiroNegocio");
        }

        public static DataTable TipoEmpresacListarCN()
        {
            return Conexion.Listar("select IdTipoEmpresa, descripcion from TipoEmpresa order by IdTipoEmpresa");
        }

        public static string ClienteInsertarCN(ClienteCD c)
        {
            // Arguments bind by position, so their order must match @p0 to @p14; the message does
            // not depend on how many rows were written.
            Conexion.Ejecutar("insert into Cliente (nombre, IdTipoDocumento, ruc, IdZona, telefono, direccion, numero, observacion, IdGiroComercial, IdTipoEmpresa, celular, contacto, contactoCargo, mail, usuario) " +
                "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14)",
                c.nombre, c.IdDocumento, c.Ruc, c.IdZona, c.telefono, c.direccion, c.numero, c.observacion, c.IdGiroComercial, c.IdTipoEmpresa, c.celular, c.contacto, c.contactoCargo, c.mail, c.usuario);
            return "Se registro el cliente";
        }

        public static string ClienteActualizarCN(ClienteCD c)
        {
            // IdCliente comes first as @p0, so every field after it shifts up by one; an id that
            // matches no row changes nothing yet still returns the success text.
            Conexion.Ejecutar("update Cliente set nombre=@p1, IdTipoDocumento=@p2, ruc=@p3, IdZona=@p4, telefono=@p5, direccion=@p6, numero=@p7, observacion=@p8, IdGiroComercial=@p9, " +
                "IdTipoEmpresa=@p10, celular=@p11, contacto=@p12, contactoCargo=@p13, mail=@p14, usuario=@p15 where IdCliente=@p0",
                c.IdCliente, c.nombre, c.IdDocumento, c.Ruc, c.IdZona, c.telefono, c.direccion, c.numero, c.observacion, c.IdGiroComercial, c.IdTipoEmpresa, c.celular, c.contacto, c.contactoCargo, c.mail, c.usuario);
            return "Se actualizo el cliente";
        }

        public static string ClienteEliminarCN(int IdCliente)
        {
            Conexion.Ejecutar("delete from Cliente where IdCliente=@p0", IdCliente);
            return "Se elimino el cliente";
        }
    }
}
