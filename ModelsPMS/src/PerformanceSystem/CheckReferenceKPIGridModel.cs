/*
 * Pairs an employee code with a UserImage string, the same shape as EmployeeOpinionIndexModel.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CheckReferenceKPIGridModel
    {
        public string UserImage { get; set; }
        public int EmployeeCode { get; set; }
    }
}
