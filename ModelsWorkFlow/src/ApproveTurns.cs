namespace Models.WorkFlow
{
    /// <summary>
    /// The Turn a new signature row gets: Initial the row's turn now, Repetitive waiting for an earlier step
    /// (the values of RequestPermitSignatureTurn).
    /// </summary>
    public enum ApproveTurns
    {
        Initial = (int)RequestPermitSignatureTurn.CurrentTurn,
        Repetitive = (int)RequestPermitSignatureTurn.AnotherUserTurn
    }
}
