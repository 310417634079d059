/*
 * One query that was run: its text, the code of the user who ran it, and when it ran.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SqlInterfaceHistoryModel
    {
        public string Quary { get; set; }
        public int RunBy { get; set; }
        public DateTime RunDate { get; set; }
    }
}
