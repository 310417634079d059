/*
 * Bundles one ApiNewHireRequestModel with six lookup values, each held as a single string, and an
 * optional MinHiringDate that is null when unset.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NewHireRequestPrepareSaveModel
    {
        public ApiNewHireRequestModel NewHireRequest { get; set; }
        public string BasisList { get; set; }
        public string CurrenciesRateList { get; set; }
        public string CurrencyList { get; set; }
        public string ConditionCategoryList { get; set; }
        public string DocumentsTypesList { get; set; }
        public DateTime? MinHiringDate { get; set; }
        public string ResidenceTypeList { get; set; }
    }
}
