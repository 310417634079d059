/*
 * Records a security user code with its own code, a creator id held as an int and a non-null
 * creation date.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class UserModifyAttendance
    {
        public int CreatedBy { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int SecurityUserCode { get; set; }
        public int UserModifyAttendanceCode { get; set; }
    }
}
