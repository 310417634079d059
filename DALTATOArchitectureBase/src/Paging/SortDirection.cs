namespace DALTATOArchitectureBase.Paging
{
    /// <summary>
    /// Direction of one sort column. Descending and DESC are other names of Desc.
    /// </summary>
    public enum SortDirection
    {
        Asc = 0,
        Desc = 1,
        Descending = Desc,
        DESC = Desc
    }
}
