namespace Models.Payroll
{
    /// <summary>
    /// A marital status; a MaritalCode marks an existing record.
    /// </summary>
    public class MaritalStatusModel
    {
        public byte? MaritalCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
