using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class BranchViewModel
    {
        public string _password { get; set; } //#guess
        public string DatabaseName { get; set; } //#guess
        public string ServerName { get; set; } //#guess?string
    }
}
