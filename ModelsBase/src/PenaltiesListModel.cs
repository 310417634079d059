namespace Models.Base
{
    /// <summary>
    /// A penalty of the penalty list with its amounts for the first to the fourth time it is
    /// applied, its category, and whether it can be requested and needs an attachment.
    /// </summary>
    public class PenaltiesListModel
    {
        public int? PenaltyCode { get; set; }

        public string PenaltiesListSerial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public double? Amount1 { get; set; }

        public double? Amount2 { get; set; }

        public double? Amount3 { get; set; }

        public double? Amount4 { get; set; }

        public int? PenaltyCategoryCode { get; set; }

        public bool ShowInRequest { get; set; }

        public bool IsAttachmentMandatory { get; set; }
    }
}
