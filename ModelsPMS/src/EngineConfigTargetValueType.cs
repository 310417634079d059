namespace Models.PMS
{
    /// <summary>
    /// Target value types of a measure: 1 is a date target (the code compares TargetValueTypeCode with 1 for dates).
    /// </summary>
    public enum EngineConfigTargetValueType
    {
        Date = 1,
        Numeric = 2
    }
}
