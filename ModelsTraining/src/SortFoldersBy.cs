namespace Models.Training
{
    /// <summary>
    /// The orders an outline tree can be sorted in.
    /// </summary>
    public enum SortFoldersBy
    {
        Name = 1,
        ReverseName = 2,
        NewestFirst = 3,
        OldestFirst = 4
    }
}
