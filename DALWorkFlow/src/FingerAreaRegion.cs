/*
 * Names a finger area region and keeps its points and creator details.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class FingerAreaRegion
    {
        /// <summary>
        /// The points set starts empty, so a new region never has a null collection.
        /// </summary>
        public FingerAreaRegion()
        {
            this.FingerAreaRegionPoints = new HashSet<FingerAreaRegionPoint>();
        }

        public string Arabic_Name { get; set; }
        public int FingerAreaRegionCode { get; set; }
        public virtual ICollection<FingerAreaRegionPoint> FingerAreaRegionPoints { get; set; }
        public string Name { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
    }
}
