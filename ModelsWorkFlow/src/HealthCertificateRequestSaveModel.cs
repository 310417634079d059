using System.Collections.Generic;

namespace Models.WorkFlow
{
    /// <summary>
    /// The health certificate requests of one certificate type posted together, one row an employee.
    /// </summary>
    public class HealthCertificateRequestSaveModel
    {
        public int HealthCertificateTypeCode { get; set; }
        public List<HealthCertificateRequestEmployeeModel> HealthCertificateRequests { get; set; }
    }
}
