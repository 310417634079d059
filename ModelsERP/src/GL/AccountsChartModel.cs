/*
 * An account of the general ledger chart: its names, serial, category, parent in the tree through
 * ParentId, visibility and tax flags, and its tax type entries.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class AccountsChartModel
    {
        /// <summary>
        /// Null on a new instance. IsRelatedToTaxes is a separate flag and is not derived from this
        /// list.
        /// </summary>
        public List<AccountChartTaxesTypeModel> AccountChartTaxesTypeNavigation { get; set; }
        public int? AccountsChartCode { get; set; }
        public string Arabic_Name { get; set; }
        public int? CategoryCode { get; set; }
        public bool IsClassified { get; set; }
        public bool IsRelatedToTaxes { get; set; }
        public bool IsVisible { get; set; }
        public string Name { get; set; }
        public int? ParentId { get; set; }
        public string SerialNo { get; set; }
        public bool IsMain { get; set; }
        public bool IsAddAllowed { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
