using System.Collections.Generic;

namespace Models.WorkFlow
{
    /// <summary>
    /// The HR financial payment part of a master request: its lines by cost center.
    /// </summary>
    public class FinancialPaymentHrRequestModel
    {
        public int MasterRequestCode { get; set; }
        public int HirarchyCode { get; set; }
        /// <summary>
        /// The cost center the form shows, that of the first line.
        /// </summary>
        public int CostCenterCode { get; set; }
        public List<FinancialPaymentHrRequestDetailsModel> FinancialPaymentHrRequestDetails { get; set; }
    }
}
