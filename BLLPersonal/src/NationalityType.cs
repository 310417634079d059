namespace BLL.Personal
{
    /// <summary>
    /// The NationalityType column of a nationality, as EmployeeRepository.GetNationalityTypeForEmp reads it.
    /// </summary>
    public enum NationalityType
    {
        Saudi = 1 // value not given by the first commit
    }
}
