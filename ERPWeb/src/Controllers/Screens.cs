namespace ERPWeb.Controllers
{
    /// <summary>
    /// Privilege ids of the root set-up screens that check a whole screen (from 45001).
    /// </summary>
    public enum Screens
    {
        ConfigParameters = 45001,
        ConfigParameterRequestType = 45002,
        EmailTemplateLevels = 45003
    }
}
