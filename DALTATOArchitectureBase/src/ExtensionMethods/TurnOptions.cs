namespace DALTATOArchitectureBase.ExtensionMethods
{
    /// <summary>
    /// The Turn of a new signature row: the signature repositories read Turn 0 as the signature whose
    /// turn it is now (1 is signed, 2 returned); a later step waits with Pending until it is set to 0.
    /// </summary>
    public enum TurnOptions
    {
        OwnTurn = 0,
        Pending = 4 // value not given by the first commit
    }
}
