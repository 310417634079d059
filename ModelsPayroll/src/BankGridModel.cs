namespace Models.Payroll
{
    /// <summary>
    /// One bank row of the bank grid.
    /// </summary>
    public class BankGridModel
    {
        public byte? BankCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
