/*
 * Carries an employee's contract expiry date, kept as a string, and a nullable separation date.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class StaffReplacementModel
    {
        public int EmployeeCode { get; set; }
        public string ContractExpireDate { get; set; }
        public DateTime? SeparationDate { get; set; }
    }
}
