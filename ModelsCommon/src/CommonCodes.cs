namespace Models.Common
{
    /// <summary>
    /// Yes/no flags as stored in columns such as Active (0 inactive).
    /// </summary>
    public enum CommonCodes
    {
        No = 0
    }
}
