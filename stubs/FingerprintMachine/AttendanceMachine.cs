// Stand-in for a fingerprint attendance machine (the device and its SDK are not here). It plays the one machine
// named by its settings: appSettings "FingerprintMachineStandIn:Address" ("host:port") and
// "FingerprintMachineStandIn:Password". A connection to that address succeeds, the password must equal that
// setting, and the punches it gives are those put into Punches and those of the file that the setting
// "FingerprintMachineStandIn:PunchesFile" names (under the application's folder; a line a punch:
// "<enroll number>,<yyyy-MM-dd HH:mm:ss>"), none unless given.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;

namespace FingerprintMachine
{
    public class AttendanceMachine
    {
        private bool connected;

        /// <summary>
        /// The punches the machine holds.
        /// </summary>
        public static List<MachinePunch> Punches { get; } = new List<MachinePunch>();

        public bool Connect(string host, int port)
        {
            string address = ConfigurationManager.AppSettings["FingerprintMachineStandIn:Address"];
            connected = !string.IsNullOrEmpty(address) && address == host + ":" + port;
            return connected;
        }

        public bool CheckPassword(string password)
        {
            return connected && (password ?? "") == (ConfigurationManager.AppSettings["FingerprintMachineStandIn:Password"] ?? "");
        }

        public List<MachinePunch> ReadPunches()
        {
            lock (Punches)
            {
                return connected ? new List<MachinePunch>(Punches).Concat(FilePunches()).ToList() : new List<MachinePunch>();
            }
        }

        private static IEnumerable<MachinePunch> FilePunches()
        {
            string file = ConfigurationManager.AppSettings["FingerprintMachineStandIn:PunchesFile"];
            if (string.IsNullOrEmpty(file))
                return Enumerable.Empty<MachinePunch>();
            file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            if (!File.Exists(file))
                return Enumerable.Empty<MachinePunch>();
            return File.ReadAllLines(file).Where(l => l.Contains(",")).Select(l => l.Split(',')).Select(p => new MachinePunch
            {
                EnrollNumber = int.Parse(p[0].Trim(), CultureInfo.InvariantCulture),
                Time = DateTime.ParseExact(p[1].Trim(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
            }).ToList();
        }

        public void Disconnect()
        {
            connected = false;
        }
    }
}
