namespace Models.AdminComm
{
    /// <summary>
    /// The values an employee transaction mail template can show.
    /// </summary>
    public class EmpTransactionFields
    {
        public string TransactionType { get; set; }
        public string EmployeeName { get; set; }
        public string TransactionDate { get; set; }
        public string PriorityDegree { get; set; }
        public string Subject { get; set; }
    }
}
