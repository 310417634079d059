namespace Models.Recruitment
{
    /// <summary>
    /// The ParameterType of a job offer parameter, by the codes of CommonHelper.GetParameterTypes.
    /// </summary>
    public enum ParametersValueType
    {
        Text = 4,
        SalaryType = 6
    }
}
