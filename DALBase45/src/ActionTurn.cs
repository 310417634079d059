namespace DAL.Base45
{
    /// <summary>
    /// The Turn of a request signature row beyond 0 (the signer's turn now): Complete is a step
    /// already acted on, SendOnly a row that is only notified and never signs.
    /// </summary>
    public enum ActionTurn
    {
        Complete = 1,
        SendOnly = 3
    }
}
