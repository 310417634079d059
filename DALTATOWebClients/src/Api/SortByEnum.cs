namespace DALTATOWebClients.Api
{
    /// <summary>
    /// The orders a list of folders or units can be sorted in: by name or by last modification.
    /// </summary>
    public enum SortByEnum
    {
        Ascending = 1,
        Descending = 2,
        ModificationAscending = 3,
        ModificationDescending = 4,
    }
}
