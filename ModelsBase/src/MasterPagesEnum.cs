namespace Models.Base
{
    /// <summary>
    /// Privilege ids of the master screens.
    /// </summary>
    public enum MasterPagesEnum
    {
        RebootSystem = 9901 // value not given by the first commit
    }
}
