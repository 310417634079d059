namespace Models.Training
{
    /// <summary>
    /// A course plan employee at one session of the plan.
    /// </summary>
    public class CoursePlanSessionAttendanceModel
    {
        public int? CoursePlanSessionCode { get; set; }
        public int? CoursePlanCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
    }
}
