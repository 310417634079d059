using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class SyncLogExceptionSearchModel
    {
        public string PagingRequest { get; set; }
    }
}
