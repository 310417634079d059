namespace Models.Payroll.BasicData
{
    /// <summary>
    /// One export file design of the bank look-up.
    /// </summary>
    public class BankFileDesignListModel
    {
        public int? BankFileDesignCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
