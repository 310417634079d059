using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// What the time sheet request form offers: the employee's cost center and the lists to choose from.
    /// </summary>
    public class TimeSheetRequestRelatedDataForSaveModel
    {
        public string CostCenter { get; set; }
        public List<MonthlyEffectTypeApiModel> MonthlyEffectTypes { get; set; }
        public List<LookupModel> FactorTypes { get; set; }
        public List<ApiCurrencyModel> Curriences { get; set; }
        public List<LookupModel> CostCenterTypes { get; set; }
        public List<LookupModel> BandSalaries { get; set; }
    }
}
