namespace Models.Base.SignalR
{
    /// <summary>
    /// Grid search of the personal basic-data screens (paging and quick search only).
    /// </summary>
    public class PersonalSearchModel : QuickSearchModel
    {
    }
}
