namespace BLL.Personal
{
    /// <summary>
    /// The Turn of a signature row: pending (its turn now), the same step already acted on, or interrupted (returned).
    /// </summary>
    public enum ApprovalTurn
    {
        Pending = 0,
        Same = 1,
        Interrupt = 2,
        Taken = Same,
        NotYourTurn = 3 // value not given by the first commit
    }
}
