namespace Models.WorkFlow.View.Enums
{
    /// <summary>
    /// The MainType of a master request as the request screens check it: new, or cancelling another request.
    /// </summary>
    public enum RequestStatus
    {
        New = 0,
        Cancel = 1
    }
}
