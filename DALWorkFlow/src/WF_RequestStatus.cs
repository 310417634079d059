namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_RequestStatus
    {
        public string RequestStatusName { get; set; }
        public string RequestStatusNameEn { get; set; }
    }
}
