/*
 * Links one employee to an attendance closing through that closing's code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class CloseAttendanceDetail
    {
        public int CloseAttendanceCode { get; set; }
        public int EmployeeCode { get; set; }
    }
}
