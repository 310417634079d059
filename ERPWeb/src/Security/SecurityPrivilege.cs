namespace ERPWeb.Security
{
    /// <summary>
    /// Privilege ids of the orientation screens (from 45041).
    /// </summary>
    public enum SecurityPrivilege
    {
        Orientation_Search = 45041,
        Orientation_Add = 45042,
        Orientation_Edit = 45043,
        Orientation_Save = 45044,
        Orientation_Delete = 45045,
        Orientation_SaveQuestions = 45046
    }
}
