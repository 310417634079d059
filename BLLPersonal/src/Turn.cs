namespace BLL.Personal
{
    /// <summary>
    /// The Turn of a signature row: StartRound is the step whose turn it is now, WaitEmployee a later step that waits for the earlier ones.
    /// </summary>
    public enum Turn
    {
        StartRound = 0,
        WaitEmployee = 4
    }
}
