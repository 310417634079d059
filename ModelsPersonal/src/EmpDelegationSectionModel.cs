namespace Models.Personal
{
    /// <summary>
    /// A section whose requests a delegation covers (table Emp_DelegationSection).
    /// </summary>
    public class EmpDelegationSectionModel
    {
        public int DelegationId { get; set; }
        public string SectionCode { get; set; }
    }
}
