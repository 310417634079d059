namespace Models.Base
{
    /// <summary>
    /// Privilege ids of the utility actions.
    /// </summary>
    public enum UtilityPagesEnum
    {
        RebootSystem = 9902 // value not given by the first commit
    }
}
