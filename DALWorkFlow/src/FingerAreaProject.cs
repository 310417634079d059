/*
 * Describes a finger area project with names, project and cost center codes, an active flag,
 * creator details, its area links, its units and a cost center reference.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class FingerAreaProject
    {
        /// <summary>
        /// Both collections start empty, not null, so a new project can be filled or enumerated at
        /// once.
        /// </summary>
        public FingerAreaProject()
        {
            this.FingerAreaProjectDetails = new HashSet<FingerAreaProjectDetail>();
            this.FingerAreaUnits = new HashSet<FingerAreaUnit>();
        }

        public string ArabicName { get; set; }
        public int FingerAreaProjectsCode { get; set; }
        public string CostCenterCode { get; set; }
        public virtual ICollection<FingerAreaProjectDetail> FingerAreaProjectDetails { get; set; }
        public virtual ICollection<FingerAreaUnit> FingerAreaUnits { get; set; }
        public string Name { get; set; }
        public string ProjectCode { get; set; }
        public bool IsActive { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public virtual CostCenter CostCenter { get; set; }
    }
}
