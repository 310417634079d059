namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// A request type as the smart requests list shows it: its name in Arabic and English and its icon.
    /// </summary>
    public class RequestTypeListModel
    {
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public string Icon { get; set; }
    }
}
