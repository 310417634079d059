/*
 * A replacement row tied to a new-employees request by NewEmployeesRequestCode.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_StaffReplacement
    {
        public int StaffReplacementId { get; set; }
        public int NewEmployeesRequestCode { get; set; }
    }
}
