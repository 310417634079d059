namespace Models.Personal
{
    /// <summary>
    /// An employee of an employee group, as the group's employees screen posts them; IsSelected false takes the employee out.
    /// </summary>
    public class Employee_EmployeeGroupModel
    {
        public int EmployeeGroupCode { get; set; }
        public int EmployeeCode { get; set; }
        public bool IsSelected { get; set; }
    }
}
