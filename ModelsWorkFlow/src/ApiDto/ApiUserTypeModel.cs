/*
 * A user type code and whether that type has an employee, both optional.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiUserTypeModel
    {
        public int? UserTypeCode { get; set; }
        public bool? HaveEmployee { get; set; }
    }
}
