namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class FingerArea
    {
        public string Arabic_Name { get; set; }
        public int FingerAreaCode { get; set; }
        public virtual ICollection<FingerAreaPoint> FingerAreaPoints { get; set; }
        public virtual ICollection<FingerAreaProjectDetail> FingerAreaProjectDetails { get; set; }
        public int FingerAreaRegionCode { get; set; }
        public bool IsVisible { get; set; }
        public string AreaCode { get; set; }
        public string AreaConditions { get; set; }
        public string Name { get; set; }
        public string CreatedBy { get; set; } //#guess
        public DateTime? CreationDate { get; set; } //#guess
        public int SerialNo { get; set; } //#guess
        public string ShortName { get; set; } //#guess?string
        public virtual ICollection<FingerAreaEmployee> FingerAreaEmployees { get; set; } //#guess?nav
    }
}
