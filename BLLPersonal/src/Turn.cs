namespace BLL.Personal
{
    /// <summary>
    /// The Turn of a signature row: StartRound is the step whose turn it is now, Signature a signed step, PendingSignature
    /// (and WaitEmployee) a later step that waits for the earlier ones.
    /// </summary>
    public enum Turn
    {
        StartRound = 0,
        Signature = 1,
        PendingSignature = 2,
        WaitEmployee = 4,
        Taken = Signature,
        Later = PendingSignature
    }
}
