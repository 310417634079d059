namespace Models.Base.Resources
{
    /// <summary>
    /// Privilege ids of the user request track screens (from 8101).
    /// </summary>
    public enum WeSecurityPrivilegeRes
    {
        UserRequestTrackAdd = 8101,
        UserRequestTrackRead = 8102,
        UserRequestTrackEdit = 8103,
        UserRequestTrackRemove = 8104
    }
}
