/*
 * Holds the monthly effects part of a master request: the amount, band, calculation, type,
 * currency, closing number, year and period, notes, attached files, and a list of employees.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MonthlyEffectsRequestModel
    {
        public double Amount { get; set; }
        public int BandCode { get; set; }
        public int CalculatedByCode { get; set; }
        public string CalculatedByName { get; set; }
        public bool IsFixed { get; set; }
        public byte? MonthlyEffectTypeCode { get; set; }
        public byte? CurrencyCode { get; set; }
        public byte? ClosingNumber { get; set; }
        public DateTime? RequestDate { get; set; }
        public string Notes { get; set; }
        public List<ApiDto.ApiMasterRequestsFileModel> WfMasterRequestsFiles { get; set; }
        public byte Period { get; set; }
        public short PYear { get; set; }
        public int MasterRequestCode { get; set; }
        public int FactorTypeCode { get; set; }
        /// <summary>
        /// Each entry has its own Amount, separate from the request-level Amount above, and nothing
        /// here ties the two together.
        /// </summary>
        public List<MonthlyEffectEmployeesModel> monthlyEffectEmployees { get; set; }
    }
}
