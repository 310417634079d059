/*
 * Lookup entry for a general request type, with a flag for a different track and required per-day
 * and per-month maximum request counts.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_GeneralRequestType
    {
        public int GeneralRequestTypeCode { get; set; }
        public bool HaveDifferentTrack { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int MaxGeneralRequestTypePerDay { get; set; }
        public int MaxGeneralRequestTypePerMonth { get; set; }
    }
}
