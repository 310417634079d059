namespace Models.Appraisal
{
    /// <summary>
    /// How a calculated appraisal category gets its result, by the calculation method codes of the
    /// CalculationMethod table (1 attendance, from the attendance point setup table; 2 productivity;
    /// 3 staff incentive).
    /// </summary>
    public enum AppraisalCategoryCalculations
    {
        SetupTable = 1
    }
}
