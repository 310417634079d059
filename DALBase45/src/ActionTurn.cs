namespace DAL.Base45
{
    /// <summary>
    /// The Turn of a request signature row beyond 0 (the signer's turn now): a step already acted on, whether its
    /// signer signed it (Complete) or it was filled in the same pass as another step of the same signer (SendOnly);
    /// the signature screens read Turn 1 as already signed.
    /// </summary>
    public enum ActionTurn
    {
        Complete = 1,
        SendOnly = 1
    }
}
