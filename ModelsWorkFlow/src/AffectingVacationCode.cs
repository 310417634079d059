namespace Models.WorkFlow
{
    /// <summary>
    /// The vacation a permission type takes from (its VacationAffectionCode): the annual vacation balance.
    /// </summary>
    public enum AffectingVacationCode
    {
        Balance = (int)VacationCollectCodes.Annual
    }
}
