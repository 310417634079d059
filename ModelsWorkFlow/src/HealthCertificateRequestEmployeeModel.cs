using System;
using System.Collections.Generic;
using Models.WorkFlow.ApiDto;

namespace Models.WorkFlow
{
    /// <summary>
    /// One employee's row of a health certificate save: the request and the employee's present certificate.
    /// </summary>
    public class HealthCertificateRequestEmployeeModel
    {
        public int? MasterRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public string Notes { get; set; }
        public List<ApiMasterRequestsFileModel> RequestsFilesx { get; set; }
        public string CardNumber { get; set; }
        public string IssuePlace { get; set; }
        public DateTime? ExpireDate { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? EndTrainingDate { get; set; }
    }
}
