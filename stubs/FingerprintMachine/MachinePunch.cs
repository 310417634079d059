// Part of the fingerprint machine stand-in: one punch held by the machine (who, when).
using System;

namespace FingerprintMachine
{
    public class MachinePunch
    {
        public int EnrollNumber { get; set; }

        public DateTime Time { get; set; }
    }
}
