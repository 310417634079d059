using System;

namespace BLL.Base
{
    /// <summary>
    /// One entry of the application log (see LogInterface).
    /// </summary>
    public class ExceptionLogModel
    {
        public DateTime LogDate { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string Url { get; set; }
        public string UserCode { get; set; }
        public int? BranchId { get; set; }
        public string DataSource { get; set; }
    }
}
