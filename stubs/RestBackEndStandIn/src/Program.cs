// Plain stand-in for the REST back ends (not the real servers): see RestBackEnd.
using System;
using System.Threading;

namespace RestBackEndStandIn
{
    public static class Program
    {
        /// <summary>
        /// Serves on 127.0.0.1 at the port given (8095 by default) until the process is stopped.
        /// </summary>
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 8095;
            var server = new RestBackEnd($"http://127.0.0.1:{port}/");
            server.Start();
            Console.WriteLine($"REST back-end stand-in on http://127.0.0.1:{port}/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
