/*
 * Describes a loan type with its category, band and split flag, along with its detail rows and
 * split rows.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LoanTypeModel
    {
        public LoanTypeDetialsModel LoanTypeDetialNavigation { get; set; }
        public int? LoanTypeCode { get; set; }
        public int LoanCategoryCode { get; set; }
        public List<LoanTypeDetialsModel> LoanTypeDetialsNavigation { get; set; }
        /// <summary>
        /// LoanTypeDetials is a read-only alias that returns the same list as
        /// LoanTypeDetialsNavigation, so setting the navigation also changes what it returns.
        /// </summary>
        public List<LoanTypeDetialsModel> LoanTypeDetials => LoanTypeDetialsNavigation;
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public bool IsSplitLoan { get; set; }
        public int LoanBandCode { get; set; }
        public List<Models.Common.LoanTypeSplitModel> LoanTypeSplitNavigation { get; set; }
    }
}
