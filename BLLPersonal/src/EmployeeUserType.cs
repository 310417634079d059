using Models.WorkFlow;

namespace BLL.Personal
{
    /// <summary>
    /// The user types of a track step that GetEmployeeByUserType looks the employee up by, as
    /// Models.WorkFlow.UserTypes.
    /// </summary>
    public enum EmployeeUserType
    {
        UserEmployee = UserTypes.Employee,
        Direct = UserTypes.EmployeeManager,
        HRUser = UserTypes.HREmployee,
        Approver = 6 // value not given by the first commit
    }
}
