using System;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The back-to-work part of a master request: the day the employee returns.
    /// </summary>
    public class BackToWorkRequestModel
    {
        public int? MasterRequestCode { get; set; }
        public DateTime BackToWorkDate { get; set; }
        public string BackToWorkDateHijri { get; set; }
    }
}
