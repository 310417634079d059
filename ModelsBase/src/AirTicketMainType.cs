namespace Models.Base
{
    /// <summary>
    /// Main type of an air ticket request: 1 is a normal request, 2 the cancelling of one.
    /// </summary>
    public enum AirTicketMainType
    {
        Cancel = 2
    }
}
