namespace Models.WorkFlow.Enums
{
    /// <summary>
    /// The main category of a request as the finger print screen files it: a team request is a new request
    /// of its own (MainType 0).
    /// </summary>
    public enum RequestMainCategory
    {
        Team = 0
    }
}
