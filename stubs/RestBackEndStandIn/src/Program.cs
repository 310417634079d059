// Plain stand-in for the REST back ends (not the real servers): see RestBackEnd.
using System;
using System.IO;
using System.Threading;

namespace RestBackEndStandIn
{
    public static class Program
    {
        /// <summary>
        /// Serves on 127.0.0.1 at the port given (8095 by default) until the process is stopped, with the items of the
        /// seed folder given (database/rest-backend of the repository by default) and the shapes in ../shapes.tsv.
        /// </summary>
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 8095;
            var home = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            var seeds = args.Length > 1 ? args[1] : Path.Combine(home, "..", "..", "..", "database", "rest-backend");
            var server = new RestBackEnd($"http://127.0.0.1:{port}/", Path.Combine(home, "..", "shapes.tsv"), seeds);
            server.Start();
            Console.WriteLine($"REST back-end stand-in on http://127.0.0.1:{port}/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
