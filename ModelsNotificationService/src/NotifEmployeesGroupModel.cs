using System.Collections.Generic;

namespace Models.NotificationService
{
    /// <summary>
    /// A named group of employees that shares one mailbox: group mailings go to that address.
    /// </summary>
    public class NotifEmployeesGroupModel
    {
        public int? NotifEmployeesGroupId { get; set; }
        public string GroupName { get; set; }
        public string GroupArabic_Name { get; set; }
        public string EMail { get; set; }
        public byte? EmployeeType { get; set; }
        public List<string> ListSectionCode { get; set; } = new List<string>();
        public List<NotifEmployeesGroupDetailsModel> NotifEmployeesGroupDetails { get; set; } = new List<NotifEmployeesGroupDetailsModel>();
    }
}
