namespace BLL.Base
{
    /// <summary>
    /// A currency of the branch (table Currency); code 0 is the branch's own (default) currency.
    /// </summary>
    public class CurrencyModel : Models.Base.IAuditModel
    {
        public byte? CurrencyCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
