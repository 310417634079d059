namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_NewJobRequest
    {
        public int MasterRequestCode { get; set; }
        public string Arabic_Name { get; set; }
        public virtual EmployeeGrade EmployeeGrades { get; set; } //#guess?object
        public virtual Level Levels { get; set; } //#guess?object
        public string Name { get; set; }
        public virtual Section Section { get; set; } //#guess?object
        public string SectionCode { get; set; }
        public virtual ICollection<WF_NewJobRequestCondition> WF_NewJobRequestCondition { get; set; }
        public virtual GeneralTypes GeneralTypes { get; set; } //#guess?object
        public int? EmployeeGradeCode { get; set; } //#guess?nullable
        public int? GeneralTypeCode { get; set; } //#guess?nullable
        public int? LevelCode { get; set; } //#guess?nullable
        public string Responsibilitie { get; set; } //#guess
    }
}
