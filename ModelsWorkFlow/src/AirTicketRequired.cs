namespace Models.WorkFlow
{
    /// <summary>
    /// Whether a vacation request asks for an air ticket (the SrchAirTicketRequired filter).
    /// </summary>
    public enum AirTicketRequired : byte
    {
        YES = 1 // value not given by the first commit
    }
}
