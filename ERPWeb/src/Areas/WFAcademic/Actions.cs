namespace ERPWeb.Areas.WFAcademic
{
    /// <summary>
    /// Privilege ids of the academic request screens that check Actions.
    /// </summary>
    public static class Actions
    {
        public enum AcademicResearchProfile
        {
            ResearchProfileRequest_Edit = 46001, // value not given by the first commit
            ResearchProfileRequest_Cancel = 46002 // value not given by the first commit
        }
    }
}
