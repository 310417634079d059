// Stand-in for a fingerprint attendance machine (the device and its SDK are not here). It plays the one machine
// named by its settings: appSettings "FingerprintMachineStandIn:Address" ("host:port") and
// "FingerprintMachineStandIn:Password". A connection to that address succeeds, the password must equal that
// setting, and the punches it gives are those put into Punches (none unless given).
using System.Collections.Generic;
using System.Configuration;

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
                return connected ? new List<MachinePunch>(Punches) : new List<MachinePunch>();
            }
        }

        public void Disconnect()
        {
            connected = false;
        }
    }
}
