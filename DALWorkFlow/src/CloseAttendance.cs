/*
 * Records that attendance was closed for a section in a period of a year, by whom and when, with
 * the employees it covers as detail rows.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class CloseAttendance
    {
        /// <summary>
        /// The detail collection starts empty rather than null, so rows can be added at once.
        /// </summary>
        public CloseAttendance()
        {
            this.CloseAttendanceDetail = new HashSet<CloseAttendanceDetail>();
        }

        public virtual ICollection<CloseAttendanceDetail> CloseAttendanceDetail { get; set; }
        public int Period { get; set; }
        public int PYear { get; set; }
        public string SectionCode { get; set; }
        public int CloseAttendanceCode { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTime CreationDate { get; set; }
    }
}
