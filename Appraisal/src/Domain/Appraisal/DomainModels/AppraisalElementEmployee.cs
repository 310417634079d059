namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// An employee an appraisal element is limited to.
    /// </summary>
    public class AppraisalElementEmployee
    {
        public int AppraisalElementEmployeeCode { get; set; }
        public int EmployeeCode { get; set; }
        public int AppraisalElementCode { get; set; }

        public virtual AppraisalElement AppraisalElement { get; set; }
    }
}
