namespace DALTATOArchitectureBase.Sec
{
    /// <summary>
    /// The state of a master record, stored as a byte in its Status column.
    /// </summary>
    public enum CodeMasterStatus : byte
    {
        Active = 1
    }
}
