/*
 * The branch and the new-employees request code by which staff replacement data is searched.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class BranchStaffReplacementDataSearchModel
    {
        public int BranchId { get; set; }
        public int NewEmployeesRequestCode { get; set; }
    }
}
