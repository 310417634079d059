/*
 * Residence request details under a MasterRequestCode, with the residence type given as both a
 * code and a navigation.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_ResidenceRequest
    {
        public int MasterRequestCode { get; set; }
        public int ResidenceTypeCode { get; set; }
        public virtual WF_ResidenceTypes WF_ResidenceTypes { get; set; }
    }
}
