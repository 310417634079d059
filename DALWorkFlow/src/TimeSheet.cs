/*
 * Keys a time sheet by employee code, a byte period and a short year.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class TimeSheet
    {
        public int EmployeeCode { get; set; }
        public byte Period { get; set; }
        public short PYear { get; set; }
    }
}
