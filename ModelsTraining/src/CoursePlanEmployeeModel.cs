/*
 * Links an employee, by code and name, to a course plan, with a selection flag.
 */
namespace Models.Training
{
    public class CoursePlanEmployeeModel
    {
        public int CoursePlanCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public bool IsSelected { get; set; }
    }
}
