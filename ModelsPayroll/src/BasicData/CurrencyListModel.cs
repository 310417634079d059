namespace Models.Payroll.BasicData
{
    /// <summary>
    /// One currency of the currency look-up list.
    /// </summary>
    public class CurrencyListModel
    {
        public byte? CurrencyCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
