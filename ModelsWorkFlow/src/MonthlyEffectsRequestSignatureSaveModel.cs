using System;

namespace Models.WorkFlow
{
    /// <summary>
    /// One signature posted from the monthly effects signing screen, with the effect's values the
    /// signer may change (Amount, PYear, Period) and who changed them when.
    /// </summary>
    public class MonthlyEffectsRequestSignatureSaveModel
    {
        public int MasterRequestSignatureCode { get; set; }
        public int MasterRequestCode { get; set; }
        public byte Approved { get; set; }
        public string SignatureComment { get; set; }
        public double? Amount { get; set; }
        public short PYear { get; set; }
        public byte Period { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
