namespace Models.NotificationService
{
    /// <summary>
    /// An employee of a group (or offered to it, IsSelected telling whether they are in).
    /// </summary>
    public class NotifEmployeesGroupDetailsModel
    {
        public int NotifEmployeesGroupDetailId { get; set; }
        public int NotifEmployeeGroupId { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EMail { get; set; }
        public bool IsSelected { get; set; }
    }
}
