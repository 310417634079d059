namespace BLL.WorkFlow
{
    /// <summary>
    /// The Turn of a signature row: not seen yet (its turn now), seen (acted on) or returned.
    /// </summary>
    public enum RequestTurn
    {
        NotSeen = 0,
        Seen = 1,
        Returned = 2,
        SignatureActionTaken = Seen,
        SignaturePendingNotYourTurn = Returned
    }
}
