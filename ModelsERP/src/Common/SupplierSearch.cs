namespace Models.ERP.Common
{
    /// <summary>
    /// The supplier grid's search: its quick search and page.
    /// </summary>
    public class SupplierSearch : Base.QuickSearchModel
    {
    }
}
