/*
 * Holds a server name, database name and password as plain strings.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class BranchViewModel
    {
        public string _password { get; set; }
        public string DatabaseName { get; set; }
        public string ServerName { get; set; }
    }
}
