namespace Models.WorkFlow.AcademicResources
{
    /// <summary>
    /// The values a notification subject may have appended to it.
    /// </summary>
    public enum SubjectAppendCodes
    {
        EmployeeNameAr = 1,
        EmployeeNameEn = 2,
        VacationTypeNameAr = 3,
        VacationTypeNameEn = 4,
        PermissionTypeNameAr = 5,
        PermissionTypeNameEn = 6
    }
}
