namespace Models.WorkFlow
{
    /// <summary>
    /// The search of the general request and general request signature lists; the fields of any request search.
    /// </summary>
    public class GeneralRequestSearch : RequestSearch
    {
    }
}
