/*
 * Holds a security user code; ReportsModel keeps a list of these.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ReportSecurityUserModel
    {
        public int SecurityUserCode { get; set; }
    }
}
