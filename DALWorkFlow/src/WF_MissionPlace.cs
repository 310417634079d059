/*
 * Names a mission place and owns its per-level amounts, kept in WF_MissionPlaceLevel rows that
 * share MissionPlaceCode.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_MissionPlace
    {
        /// <summary>
        /// Starts with an empty level set, so rows can be added at once.
        /// </summary>
        public WF_MissionPlace()
        {
            this.WF_MissionPlaceLevel = new HashSet<WF_MissionPlaceLevel>();
        }

        public int MissionPlaceCode { get; set; }
        public virtual ICollection<WF_MissionPlaceLevel> WF_MissionPlaceLevel { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
