/*
 * Holds an employee's codes for section, department, division, position, city, location,
 * nationality, level, HR status and vacation calculation, with names, email, hiring date, an
 * active flag and a section reference.
 */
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
        public Nullable<int> GeneralTypeCode { get; set; }
        public string Name { get; set; }
        public virtual Section Section { get; set; }
        public Nullable<int> CityCode { get; set; }
        /// <summary>
        /// Active is an int, not a bool; StatusType.Inactive gives 0 for it.
        /// </summary>
        public int Active { get; set; }
        public string EMail { get; set; }
        public Nullable<System.DateTime> HiringDate { get; set; }
        public Nullable<int> HRStatusCode { get; set; }
        /// <summary>
        /// A nullable byte, the same type as the key of Level.
        /// </summary>
        public Nullable<byte> LevelCode { get; set; }
        public int LocationCode { get; set; }
        public Nullable<int> NationalityCode { get; set; }
        public string PositionCode { get; set; }
        public int VacationCalcCode { get; set; }
    }
}
