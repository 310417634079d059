/*
 * Holds one signature's outcome: the Approved and Turn codes as bytes, the comment, and when it
 * was signed, as a date, a Hijri string and a time string.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class RequestSignature
    {
        public byte Approved { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public byte Turn { get; set; }
    }
}
