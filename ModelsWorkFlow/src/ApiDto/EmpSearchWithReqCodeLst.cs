/*
 * Pairs an employee search with a list of request type codes.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class EmpSearchWithReqCodeLst
    {
        public Models.Personal.EmployeeSearch EmpSearch { get; set; }
        public List<int> RequestTypes { get; set; }
    }
}
