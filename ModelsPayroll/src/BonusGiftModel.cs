namespace Models.Payroll
{
    /// <summary>
    /// A bonus or gift kind of the payroll; a BonusGiftCode marks an existing record.
    /// </summary>
    public class BonusGiftModel
    {
        public int? BonusGiftCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
