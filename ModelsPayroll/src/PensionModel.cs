namespace Models.Payroll
{
    /// <summary>
    /// A pension scheme; a PensionCode marks an existing record.
    /// </summary>
    public class PensionModel
    {
        public int? PensionCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
