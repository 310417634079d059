namespace DAL.WorkFlow
{
    /// <summary>
    /// The collect codes vacation types are filed under (VacationTypes.VacationCollectCode).
    /// </summary>
    public enum VacationTypeEnum
    {
    }
}
