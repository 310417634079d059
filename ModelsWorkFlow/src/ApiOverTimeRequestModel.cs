/*
 * An overtime request with its nullable id, employee id and info, file name, request type,
 * signatures and detail lines. Neither list is initialised here, so either may be null until set.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ApiOverTimeRequestModel
    {
        public long? OverTimeRequestId { get; set; }
        public int EmployeeId { get; set; }
        public string FileName { get; set; }
        public Models.Personal.EmployeeModel EmployeeInfo { get; set; }
        public RequestTypeModel RequestTypeCodeNavigation { get; set; }
        public List<ApiOverTimeRequestSignatureModel> WfOverTimeRequestSignatures { get; set; }
        public List<OverTimeRequestDetailsModel> OverTimeRequestDetails { get; set; }
    }
}
