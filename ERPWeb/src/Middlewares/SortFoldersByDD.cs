namespace ERPWeb.Middlewares
{
    /// <summary>
    /// The orders a tree's folders can be sorted in (the sort drop-down of a tree).
    /// </summary>
    public enum SortFoldersByDD
    {
        Name = 1,
        NameDescending = 2,
        CreationDate = 3,
        CreationDateDescending = 4
    }
}
