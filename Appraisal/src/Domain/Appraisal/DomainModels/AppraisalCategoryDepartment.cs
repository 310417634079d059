namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A department that an appraisal category applies to.
    /// </summary>
    public class AppraisalCategoryDepartment
    {
        public int AppraisalCategoryDepartmentCode { get; set; }
        public string DepartmentCode { get; set; }
        public int AppraisalCategoryCode { get; set; }

        public virtual AppraisalCategory AppraisalCategory { get; set; }
    }
}
