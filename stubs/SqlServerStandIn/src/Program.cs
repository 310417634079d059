// A plain stand-in for SQL Server: a TDS endpoint on 127.0.0.1 that Mono's managed SqlClient logs into. Each batch
// and each sp_executesql call goes through SqlTranslator to PostgreSQL (one PostgreSQL database per SQL Server
// database); rows, row counts, errors and transactions come back as SqlClient expects them; BACKUP DATABASE runs
// pg_dump.
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"] ?? "1433");
            string postgres = ConfigurationManager.AppSettings["PostgreSql"]
                ?? "Host=127.0.0.1;Port=5432;Username=erp;Password=erp";
            // The login's default database (a login that names none goes there) and PostgreSQL's dump program (BACKUP DATABASE).
            string defaultDatabase = ConfigurationManager.AppSettings["DefaultDatabase"] ?? "master";
            string pgDump = ConfigurationManager.AppSettings["PgDump"] ?? "pg_dump";
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                var session = new TdsSession(client, postgres, defaultDatabase, pgDump);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
