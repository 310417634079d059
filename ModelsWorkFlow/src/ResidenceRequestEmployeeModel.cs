using System;
using System.Collections.Generic;
using Models.WorkFlow.ApiDto;

namespace Models.WorkFlow
{
    /// <summary>
    /// One employee's row of a residence request save: the fees, the payment and the files.
    /// </summary>
    public class ResidenceRequestEmployeeModel
    {
        public int EmployeeCode { get; set; }
        public string Notes { get; set; }
        public List<ApiMasterRequestsFileModel> RequestsFilesx { get; set; }
        public DateTime? ResidenceExpireDate { get; set; }
        public string Fee1 { get; set; }
        public string Fee2 { get; set; }
        public string Fee3 { get; set; }
        public string Fee4 { get; set; }
        public string Fee5 { get; set; }
        public int? PaymentNo { get; set; }
    }
}
