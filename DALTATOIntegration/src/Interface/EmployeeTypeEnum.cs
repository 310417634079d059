namespace DALTATO.Integration.Interface
{
    /// <summary>
    /// User type asked of GetEmployeeByUserType: the employee of the user himself.
    /// </summary>
    public enum EmployeeTypeEnum
    {
        EmployeeOnly = 15
    }
}
