namespace ERPWeb.Areas.CommWorkFlow
{
    /// <summary>
    /// User types that GetEmployeeByUserType looks an employee up by: ERP is the signed-in user's own
    /// employee, as Models.WorkFlow.UserTypes.Employee.
    /// </summary>
    public enum UserTypeEnum
    {
        ERP = Models.WorkFlow.UserTypes.Employee
    }
}
