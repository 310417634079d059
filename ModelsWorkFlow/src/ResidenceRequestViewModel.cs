using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    /// <summary>
    /// A residence request save: the residence type, the group the requests go in, and one row an employee.
    /// </summary>
    public class ResidenceRequestViewModel
    {
        public int ResidenceTypeCode { get; set; }
        public DateTime? ResidenceExpireDate { get; set; }
        public bool IsGroup { get; set; }
        public string GroupName { get; set; }
        public List<ResidenceRequestEmployeeModel> EmployeeResidences { get; set; }
    }
}
