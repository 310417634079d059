namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_MissionPlace
    {
        public int MissionPlaceCode { get; set; }
        public virtual ICollection<WF_MissionPlaceLevel> WF_MissionPlaceLevel { get; set; } //#guess?collection
        public string Arabic_Name { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
