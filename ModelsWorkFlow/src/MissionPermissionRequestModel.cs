namespace Models.WorkFlow
{
    /// <summary>
    /// A permission request of an employee that was given a mission place (MissionPlaceCode).
    /// </summary>
    public class MissionPermissionRequestModel : PermissionRequestModel
    {
    }
}
