/*
 * Describes a loan type by LoanTypeCode and its names, and owns two child collections, its detail
 * rules and its split shares, each of which holds its own LoanTypeCode.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_LoanType
    {
        /// <summary>
        /// Both collections start as empty sets, so children can be added to a new instance without
        /// a null check.
        /// </summary>
        public WF_LoanType()
        {
            this.WF_LoanTypeDetials = new HashSet<WF_LoanTypeDetials>();
            this.WF_LoanTypeSplit = new HashSet<WF_LoanTypeSplit>();
        }

        public bool IsVisible { get; set; }
        public int LoanTypeCode { get; set; }
        public virtual ICollection<WF_LoanTypeDetials> WF_LoanTypeDetials { get; set; }
        public virtual ICollection<WF_LoanTypeSplit> WF_LoanTypeSplit { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public bool IsSplitLoan { get; set; }
        public int LoanBandCode { get; set; }
        public int LoanCategoryCode { get; set; }
    }
}
