/*
 * Holds a security group code; ReportsModel lists these per report.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ReportSecurityGroupModel
    {
        public int SecurityGroupCode { get; set; }
    }
}
