using System;
using System.Collections.Generic;

namespace Models.BasicData
{
    /// <summary>
    /// One employee a security user may see through the organisation structure; as the saved
    /// whole it carries the employee list and the unit privileges of the user.
    /// </summary>
    public class OrgStructureUserEmployeeModel
    {
        public int SecurityUserCode { get; set; }

        public int? EmployeeCode { get; set; }

        public int CreatedBy { get; set; }

        public DateTime CreationDate { get; set; }

        public string CreationDateHijri { get; set; }

        public List<OrgStructureUserEmployeeModel> OrgStructureUserEmployeeList { get; set; }

        public List<OrgStructureUserPrivilegeModel> OrgStructureUserPrivilegeList { get; set; }
    }
}
