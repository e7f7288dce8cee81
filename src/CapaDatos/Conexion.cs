/*
 * Runs parameterized SQL against PostgreSQL. Each call to Listar or Ejecutar opens its own
 * connection and builds a command whose arguments become @p0, @p1, ... in the order given. The
 * connection closes when the using block ends, so no connection is shared between calls.
 */
using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace CapaDatos
{
    // Abre la conexion "Inmobiliario" del Web.config y ejecuta un comando con sus valores @p0, @p1, ...
    public static class Conexion
    {
        private static NpgsqlCommand Comando(NpgsqlConnection cn, string sql, object[] valores)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, cn);
            for (int i = 0; i < valores.Length; i++)
            {
                // A null argument is sent as DBNull.Value, so it reaches the database as SQL NULL.
                cmd.Parameters.AddWithValue("p" + i, valores[i] ?? DBNull.Value);
            }
            return cmd;
        }

        private static NpgsqlConnection Abrir()
        {
            // A missing "Inmobiliario" entry makes the indexer return null, so reading
            // ConnectionString throws before any connection is made.
            NpgsqlConnection cn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Inmobiliario"].ConnectionString);
            cn.Open();
            return cn;
        }

        public static DataTable Listar(string sql, params object[] valores)
        {
            using (NpgsqlConnection cn = Abrir())
            {
                DataTable dt = new DataTable();
                new NpgsqlDataAdapter(Comando(cn, sql, valores)).Fill(dt);
                return dt;
            }
        }

        public static object Ejecutar(string sql, params object[] valores)
        {
            using (NpgsqlConnection cn = Abrir())
            {
                return Comando(cn, sql, valores).ExecuteScalar();
            }
        }
    }
}
