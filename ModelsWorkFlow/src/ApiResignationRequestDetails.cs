/*
 * Bundles a resignation request with an employee record and a request type; each reference stays
 * null until a caller sets it.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ApiResignationRequestDetails
    {
        public ApiResignationRequestModel ResignationRequest { get; set; }
        public Models.Personal.EmployeeModel EmployeeInfo { get; set; }
        public RequestTypeModel RequestType { get; set; }
    }
}
