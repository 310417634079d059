namespace Models.Payroll
{
    /// <summary>
    /// A payroll group; a PayrollGroupCode marks an existing record.
    /// </summary>
    public class PayrollGroupModel
    {
        public int? PayrollGroupCode { get; set; }
        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }
    }
}
