namespace Models.Payroll
{
    /// <summary>
    /// A tax sheet; a TaxSheetCode marks an existing record.
    /// </summary>
    public class TaxSheetModel
    {
        public int? TaxSheetCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
