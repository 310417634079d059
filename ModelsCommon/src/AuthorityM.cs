/*
 * An authority keyed by AuthorityCode, with a kind number and a serial kept as a string.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class AuthorityM
    {
        public int AuthorityCode { get; set; }
        public int AuthorityKind { get; set; }
        public string AuthoritySerial { get; set; }
    }
}
