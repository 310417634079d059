using System;

namespace Models.Base
{
    /// <summary>
    /// One employee's attendance sheet for a payroll month: C01 to C31 hold the value of each day
    /// (a shift or vacation code); BeginDate and EndDate bound the month.
    /// </summary>
    public class TimeSheetModel
    {
        public short PYear { get; set; }

        public byte Period { get; set; }

        public int EmployeeCode { get; set; }

        public string SectionCode { get; set; }

        /// <summary>
        /// Null when the employee has no sheet row for the month yet.
        /// </summary>
        public int? TimeEmployeeCode { get; set; }

        public string EmployeeName { get; set; }

        public string PositionName { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime? HiringDate { get; set; }

        public DateTime? ResignationDate { get; set; }

        public int? TimeScheduleTypeCode { get; set; }

        public string DefaultShiftCode { get; set; }

        public string C01 { get; set; }
        public string C02 { get; set; }
        public string C03 { get; set; }
        public string C04 { get; set; }
        public string C05 { get; set; }
        public string C06 { get; set; }
        public string C07 { get; set; }
        public string C08 { get; set; }
        public string C09 { get; set; }
        public string C10 { get; set; }
        public string C11 { get; set; }
        public string C12 { get; set; }
        public string C13 { get; set; }
        public string C14 { get; set; }
        public string C15 { get; set; }
        public string C16 { get; set; }
        public string C17 { get; set; }
        public string C18 { get; set; }
        public string C19 { get; set; }
        public string C20 { get; set; }
        public string C21 { get; set; }
        public string C22 { get; set; }
        public string C23 { get; set; }
        public string C24 { get; set; }
        public string C25 { get; set; }
        public string C26 { get; set; }
        public string C27 { get; set; }
        public string C28 { get; set; }
        public string C29 { get; set; }
        public string C30 { get; set; }
        public string C31 { get; set; }
    }
}
