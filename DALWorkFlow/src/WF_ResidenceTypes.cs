/*
 * Residence type look-up with Arabic_Name and Name; HaveDifferentTrack and a nullable IsEditable
 * flag tune how each type is handled.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_ResidenceTypes
    {
        public bool HaveDifferentTrack { get; set; }
        public Nullable<bool> IsEditable { get; set; }
        public int ResidenceTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
