/*
 * Lookup entry for a fingerprint type, with a required monthly limit on requests and an optional
 * daily limit.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FingerPrintType
    {
        public int FingerPrintTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int RequestMaxNumberInMonth { get; set; }
        public Nullable<int> RequestMaxNumberPeDay { get; set; }
    }
}
