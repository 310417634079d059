using System;

namespace BLL.AdminComm
{
    /// <summary>
    /// An authority given to a user that the user has not been told about yet.
    /// </summary>
    public class NewUserAuthority
    {
        public int SecurityUserAuthorityCode { get; set; }
        public int SecurityUserCode { get; set; }
        public string UserName { get; set; }
        public string AuthorityName { get; set; }
        public string AuthorityNameAr { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
