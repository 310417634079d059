using Models.Base;

namespace Models.Payroll
{
    /// <summary>
    /// A currency of the payroll and ledger; codes are small numbers (a byte).
    /// </summary>
    public class CurrencyModel : IAuditModel
    {
        public byte? CurrencyCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
