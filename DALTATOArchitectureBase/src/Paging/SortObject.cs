namespace DALTATOArchitectureBase.Paging
{
    /// <summary>
    /// One sort column of a paged request: the property name (a dotted path for a nested property)
    /// and its direction.
    /// </summary>
    public class SortObject
    {
        public string ColumnName { get; set; }

        public SortDirection SortDirection { get; set; }
    }
}
