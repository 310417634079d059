namespace Models.Payroll
{
    /// <summary>
    /// An installment type of the payroll; an InstallmentTypeCode marks an existing record.
    /// </summary>
    public class InstallmentTypeModel
    {
        public int? InstallmentTypeCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
