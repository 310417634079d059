/*
 * One employee's registration for a course plan, holding the plan's code, a numeric status and,
 * when set, the plan itself.
 */
namespace Models.Training
{
    public class CoursePlanRegistrationModel
    {
        public int? CoursePlanRegistrationCode { get; set; }
        public int EmployeeCode { get; set; }
        public int RegistrationStatus { get; set; }
        public int? CoursePlanCode { get; set; }
        public CoursePlanModel CoursePlan { get; set; }
    }
}
