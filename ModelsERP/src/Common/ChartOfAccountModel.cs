namespace Models.ERP.Common
{
    /// <summary>
    /// An account of the inventory's chart of accounts (table ChartOfAccount): its code, its parent
    /// and its level (4 is the last, the accounts entries go to).
    /// </summary>
    public class ChartOfAccountModel
    {
        public int IntAccountCode { get; set; }
        public int? IntMyFather { get; set; }
        public int Level { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
