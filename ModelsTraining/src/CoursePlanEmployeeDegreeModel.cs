/*
 * Records one employee's degree in a course plan, with an optional maximum, a percentage, a grade
 * and the plan itself.
 */
namespace Models.Training
{
    public class CoursePlanEmployeeDegreeModel
    {
        public int? CoursePlanEmployeeDegreeCode { get; set; }
        public int EmployeeCode { get; set; }
        public double Degree { get; set; }
        public double? MaxDegree { get; set; }
        /// <summary>
        /// Stored as given, since nothing here derives it from Degree and MaxDegree.
        /// </summary>
        public double Percentage { get; set; }
        public string Grade { get; set; }
        public CoursePlanModel CoursePlan { get; set; }
    }
}
