/*
 * Holds a user image string and an integer employee code, which defaults to zero.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencySettingShowEmployeeGridModel
    {
        public string UserImage { get; set; }
        public int EmployeeCode { get; set; }
    }
}
