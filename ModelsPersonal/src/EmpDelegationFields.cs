namespace Models.Personal
{
    /// <summary>
    /// The fields the delegation e-mail template is filled with.
    /// </summary>
    public class EmpDelegationFields
    {
        public string EmployeeName { get; set; }
        public string DelegationName { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }
}
