/*
 * Carries an employee code and a bool Status for that employee.
 */
namespace Models.Training
{
    public class SetInternalTrainerModel
    {
        public int EmployeeCode { get; set; }
        public bool Status { get; set; }
    }
}
