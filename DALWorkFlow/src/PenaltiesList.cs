/*
 * Describes a penalty with nullable category and penalty codes, names, four numbered amounts plus
 * an amount value, all nullable doubles, and flags for showing in requests and requiring an
 * attachment.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class PenaltiesList
    {
        public Nullable<double> Amount1 { get; set; }
        public Nullable<double> Amount2 { get; set; }
        public Nullable<double> Amount3 { get; set; }
        public Nullable<double> Amount4 { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public Nullable<int> PenaltyCategoryCode { get; set; }
        public Nullable<int> PenaltyCode { get; set; }
        public bool ShowInRequest { get; set; }
        public bool IsAttachmentMandatory { get; set; }
        public Nullable<double> AmountValue { get; set; }
    }
}
