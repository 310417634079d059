namespace Models.Payroll.BasicData
{
    /// <summary>
    /// One tax sheet of the tax sheet look-up list.
    /// </summary>
    public class TaxSheetListModel
    {
        public int? TaxSheetCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
