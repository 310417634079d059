namespace Models.Logging.Entities
{
    /// <summary>
    /// The orders a folder list can be sorted in.
    /// </summary>
    public enum SortFoldersByKey
    {
        NameAscending = 1,
        NameDescending = 2,
        LastModificationAscending = 3,
        LastModificationDescending = 4
    }
}
