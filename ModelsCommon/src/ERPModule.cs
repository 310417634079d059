namespace Models.Common
{
    /// <summary>
    /// The module a sent mail is logged under when it belongs to no licensed module (SystemModules).
    /// </summary>
    public enum ERPModule : byte
    {
        Common = 0 // value not given by the first commit
    }
}
