/*
 * Describes a finger area with names, short name, codes, visibility, conditions text, creator
 * details and a serial number, plus three collections of its points, project links and employees.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class FingerArea
    {
        /// <summary>
        /// All three collections start as empty HashSets, so a new area can take points, project
        /// links and employees without a null check.
        /// </summary>
        public FingerArea()
        {
            this.FingerAreaPoints = new HashSet<FingerAreaPoint>();
            this.FingerAreaProjectDetails = new HashSet<FingerAreaProjectDetail>();
            this.FingerAreaEmployees = new HashSet<FingerAreaEmployee>();
        }

        public string Arabic_Name { get; set; }
        public int FingerAreaCode { get; set; }
        public virtual ICollection<FingerAreaPoint> FingerAreaPoints { get; set; }
        public virtual ICollection<FingerAreaProjectDetail> FingerAreaProjectDetails { get; set; }
        /// <summary>
        /// A plain int, not nullable, so every area carries a region code.
        /// </summary>
        public int FingerAreaRegionCode { get; set; }
        public bool IsVisible { get; set; }
        public string AreaCode { get; set; }
        public string AreaConditions { get; set; }
        public string Name { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public int SerialNo { get; set; }
        public string ShortName { get; set; }
        public virtual ICollection<FingerAreaEmployee> FingerAreaEmployees { get; set; }
    }
}
