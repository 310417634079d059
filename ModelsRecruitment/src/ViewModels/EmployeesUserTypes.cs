namespace Models.Recruitment.ViewModels
{
    /// <summary>
    /// The staff user types a track's detail rows are offered for: the codes 10-13 that
    /// CommonController.GetUserTypesAvailable offers.
    /// </summary>
    public enum EmployeesUserTypes
    {
        Manager = 10, // value not given by the first commit
        Employee = 11, // value not given by the first commit
        Solider = 12, // value not given by the first commit
        Academic = 13 // value not given by the first commit
    }
}
