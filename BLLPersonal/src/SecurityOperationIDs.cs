namespace BLL.Personal
{
    /// <summary>
    /// Privilege ids of the finger area region screen (from 42301).
    /// </summary>
    public enum SecurityOperationIDs
    {
        FingerAreaRegion = 42301,
        AddFingerAreaRegion = 42302,
        EditFingerAreaRegion = 42303,
        DeleteFingerAreaRegion = 42304
    }
}
