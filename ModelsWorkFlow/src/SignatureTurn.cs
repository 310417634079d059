namespace Models.WorkFlow
{
    /// <summary>
    /// The Turn of a signature, as RequestPermitSignatureTurn: the signer's turn now, already signed, a later step still waiting.
    /// </summary>
    public enum SignatureTurn
    {
        Current = RequestPermitSignatureTurn.CurrentTurn,
        AfterTrack = RequestPermitSignatureTurn.Taken,
        NotTrack = RequestPermitSignatureTurn.AnotherUserTurn
    }
}
