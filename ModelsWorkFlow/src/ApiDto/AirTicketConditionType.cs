namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The air ticket conditions (AirTicketCondition table) the offer screen checks.
    /// </summary>
    public enum AirTicketConditionType
    {
        Advantage = 1 // value not given by the first commit
    }
}
