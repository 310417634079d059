namespace ERPWeb.Helper
{
    /// <summary>
    /// Privilege ids checked by the overtime final signature screen.
    /// </summary>
    public enum UserAuthorization
    {
        OverTimeRequestFinalSignature_Add = 41101, // value not given by the first commit
        OverTimeRequestFinalSignature_Edit = 41102, // value not given by the first commit
        OverTimeRequestFinalSignature_Delete = 41103, // value not given by the first commit
        WfReports = 41104 // value not given by the first commit
    }
}
