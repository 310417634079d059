namespace Models.PMS
{
    /// <summary>
    /// Privilege ids of the measure category screen by operation, from 43101.
    /// </summary>
    public enum SecurityPrivilegeType
    {
        Create = 43101,
        Read = 43102,
        Update = 43103,
        Delete = 43104,
    }
}
