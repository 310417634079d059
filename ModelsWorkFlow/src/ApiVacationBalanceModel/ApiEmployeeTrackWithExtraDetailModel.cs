/*
 * Pairs an employee track record with the employee's details; both references stay null until set.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiVacationBalanceModel
{
    public class ApiEmployeeTrackWithExtraDetailModel
    {
        public Models.WorkFlow.ApiDto.ApiEmployeeTrackModel EmployeeTrackDto { get; set; }
        public Models.Personal.EmployeeModel EmployeeInfo { get; set; }
    }
}
