namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// The level a curve is fitted at (EmployeeEvaluationCurve.CurveStatus and the status of its
    /// details), with the codes of Domain.Appraisal.Services.CurveStatus: by division 1, by
    /// department 2, by the employees of a section 3, and by HR over the whole company 4.
    /// </summary>
    public enum CurveStatus
    {
        ByDivision = 1,
        ByDepartment = 2,
        ByEmployee = 3,
        HrRightManger = 4,
        AllHrRight = 4,
        AnyHrLevel = 4
    }
}
