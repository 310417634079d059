using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LogExceptionFileSearcModel
    {
        public string PagingRequest { get; set; }
    }
}
