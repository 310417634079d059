/*
 * Pairs one ApiNewHireRequestModel with five string values kept beside it; NewHireRequest stays
 * null until a caller sets it.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NewHireRequestCustomDetailsModel
    {
        public ApiNewHireRequestModel NewHireRequest { get; set; }
        public string Basis { get; set; }
        public string ConditionCategory { get; set; }
        public string CurrenciesRate { get; set; }
        public string Currency { get; set; }
        public string SecurityUser { get; set; }
    }
}
