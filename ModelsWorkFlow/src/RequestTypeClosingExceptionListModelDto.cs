/*
 * Pairs a request type id with the list of employee closing exceptions for that type.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class RequestTypeClosingExceptionListModelDto
    {
        public int RequestTypeId { get; set; }
        public List<Models.Personal.EmployeeClosingExceptionModel> EmployeeClosingExceptions { get; set; }
    }
}
