namespace Models.Payroll
{
    /// <summary>
    /// One bank of the bank look-up list.
    /// </summary>
    public class BankListModel
    {
        public byte? BankCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
