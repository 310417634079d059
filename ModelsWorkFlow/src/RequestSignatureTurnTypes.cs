namespace Models.WorkFlow
{
    /// <summary>
    /// The Turn of a signature row: Actual is the step whose turn it is, Additional a later step.
    /// </summary>
    public enum RequestSignatureTurnTypes : byte
    {
        Actual = 0,
        Additional = 1
    }
}
