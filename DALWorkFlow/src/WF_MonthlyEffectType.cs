/*
 * Lookup of monthly effect types by code, with names, an IsClosed flag, a HaveDifferentTrack flag
 * and a RelatedRequestId, which WF_MonthlyEffectsRequest references by code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_MonthlyEffectType
    {
        public bool HaveDifferentTrack { get; set; }
        public bool IsClosed { get; set; }
        public int MonthlyEffectTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int RelatedRequestId { get; set; }
    }
}
