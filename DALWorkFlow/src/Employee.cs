namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Employee
    {
        public int EmployeeCode { get; set; }
        public string SectionCode { get; set; }
        public string Arabic_Name { get; set; }
        public string DepartmentCode { get; set; }
        public string DivisionCode { get; set; }
        public int? GeneralTypeCode { get; set; }
        public string Name { get; set; }
        public virtual Section Section { get; set; } //#guess?object
        public int? CityCode { get; set; }
        public int Active { get; set; } //#lit
        public string EMail { get; set; } //#guess
        public DateTime? HiringDate { get; set; } //#guess?nullable
        public int? HRStatusCode { get; set; } //#guess?nullable
        public byte? LevelCode { get; set; }
        public int LocationCode { get; set; } //#guess
        public int? NationalityCode { get; set; }
        public string PositionCode { get; set; }
        public int VacationCalcCode { get; set; } //#guess
    }
}
