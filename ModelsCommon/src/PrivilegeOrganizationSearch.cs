/*
 * Search input carrying an employee code, an optional user id, lists of employee codes and byte
 * location codes, and search text.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class PrivilegeOrganizationSearch
    {
        public int EmployeeCode { get; set; }
        public List<int> UserEmployees { get; set; }
        public int? UserId { get; set; }
        public List<byte> UserLocations { get; set; }
        public string search { get; set; }
    }
}
