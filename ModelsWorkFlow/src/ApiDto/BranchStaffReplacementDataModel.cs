/*
 * The staff replacement rows of a branch, returned together with the branch's employees and their
 * contract end dates.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class BranchStaffReplacementDataModel
    {
        public List<StaffReplacementModel> StaffReplacement { get; set; }
        public List<BranchEmployeesModel> BranchEmployees { get; set; }
    }
}
