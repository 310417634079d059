namespace Models.WorkFlow
{
    /// <summary>
    /// The salary band a promotion request detail changes: Old is the band the promotion screens write with code 1.
    /// </summary>
    public enum SalaryBandClassification
    {
        Old = 1
    }
}
