using System;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The new section or department part of a master request: an existing department code, or none
    /// when a new department is asked for.
    /// </summary>
    public class NewSectionDepartRequestModel
    {
        public string DepartmentCode { get; set; }
        public bool IsNewDepartment { get; set; }
    }
}
