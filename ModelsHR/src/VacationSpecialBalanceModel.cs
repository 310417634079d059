using System;
using System.Collections.Generic;

namespace Models.HR
{
    /// <summary>
    /// A special balance of an employee's vacation type in a year.
    /// </summary>
    public class VacationSpecialBalanceModel
    {
        public int? EmployeeCode { get; set; }
        public int? Year { get; set; }
        public int? VacationCode { get; set; }
    }
}
