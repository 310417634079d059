/*
 * Holds in and out times as strings next to a worked-minute count.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class EmployeeWorkMinuteDto
    {
        /// <summary>
        /// Nothing here parses these strings or derives WorkMinutes from them; the two are set
        /// independently.
        /// </summary>
        public string AcTimeIn { get; set; }
        public string AcTimeOut { get; set; }
        public double WorkMinutes { get; set; }
    }
}
