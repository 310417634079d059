namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class PenaltiesList
    {
        public double? Amount1 { get; set; }
        public double? Amount2 { get; set; }
        public double? Amount3 { get; set; }
        public double? Amount4 { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int? PenaltyCategoryCode { get; set; }
        public int? PenaltyCode { get; set; }
        public bool ShowInRequest { get; set; }
        public bool IsAttachmentMandatory { get; set; }
        public double? AmountValue { get; set; }
    }
}
