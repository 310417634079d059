namespace Models.Payroll
{
    /// <summary>
    /// A bank the payroll pays through; a BankCode marks an existing bank.
    /// </summary>
    public class BankModel
    {
        public byte? BankCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
