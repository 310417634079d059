/*
 * One parameter of a report, joined by ReportCode. CommonEntities makes ReportCode the key of the
 * Reports entity.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A parameter a report asks for.
    /// </summary>
    public partial class ParameterReport
    {
        public int ParameterReportCode { get; set; }
        public int ReportCode { get; set; }
        /// <summary>
        /// Each parameter has an English and an Arabic name.
        /// </summary>
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
