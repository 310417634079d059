/*
 * Adds a new job definition to the master request with the same MasterRequestCode. It holds names,
 * section and responsibilities, plus an optional grade, general type and level, each kept as a
 * code and as a navigation, and a set of required conditions.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_NewJobRequest
    {
        /// <summary>
        /// The condition set starts empty, so conditions can be added directly.
        /// </summary>
        public WF_NewJobRequest()
        {
            this.WF_NewJobRequestCondition = new HashSet<WF_NewJobRequestCondition>();
        }

        public int MasterRequestCode { get; set; }
        public string Arabic_Name { get; set; }
        public virtual EmployeeGrade EmployeeGrades { get; set; }
        public virtual Level Levels { get; set; }
        public string Name { get; set; }
        public virtual Section Section { get; set; }
        public string SectionCode { get; set; }
        public virtual ICollection<WF_NewJobRequestCondition> WF_NewJobRequestCondition { get; set; }
        public virtual GeneralTypes GeneralTypes { get; set; }
        public Nullable<int> EmployeeGradeCode { get; set; }
        public Nullable<int> GeneralTypeCode { get; set; }
        public Nullable<int> LevelCode { get; set; }
        public string Responsibilitie { get; set; }
    }
}
