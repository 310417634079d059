namespace Models.WorkFlow
{
    /// <summary>
    /// The Turn of a signature row: 0 the row's turn, 1 already signed, 2 waiting for an earlier step.
    /// </summary>
    public enum RequestPermitSignatureTurn : byte
    {
        CurrentTurn = 0,
        Taken = 1,
        AnotherUserTurn = 2
    }
}
