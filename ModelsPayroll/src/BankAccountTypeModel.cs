namespace Models.Payroll
{
    /// <summary>
    /// A bank account type of the payroll; new records take the next serial from the back end.
    /// </summary>
    public class BankAccountTypeModel
    {
        public int? BankAccountTypeCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
