/*
 * Holds an operation's type, client, start and end dates, and office, land and commercial-premises
 * ids.
 */
using System;

namespace CapaDatos
{
    public class OperqacionCD
    {
        public int IdTipo { get; set; }
        public int IdCliente { get; set; }
        public DateTime Fecha { get; set; }
        public DateTime FechaFin { get; set; }
        public int IdOficina { get; set; }
        public int IdTerreno { get; set; }
        public int IdLocalComercial { get; set; }
    }
}
