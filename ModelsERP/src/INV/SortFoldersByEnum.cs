namespace Models.ERP.INV
{
    /// <summary>
    /// The orders an inventory tree (item types, groups) can be sorted in.
    /// </summary>
    public enum SortFoldersByEnum
    {
        NameAscending = 1,
        NameDescending = 2,
        ModificationDateAscending = 3,
        ModificationDateDescending = 4
    }
}
