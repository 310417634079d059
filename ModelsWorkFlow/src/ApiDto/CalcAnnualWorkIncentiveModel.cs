namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// An employee's annual work incentive as the appraisal calculated it.
    /// </summary>
    public class CalcAnnualWorkIncentiveModel
    {
        public int EmployeeCode { get; set; }
        public decimal NewIncentiveValue { get; set; }
    }
}
