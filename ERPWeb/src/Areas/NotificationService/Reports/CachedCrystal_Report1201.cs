/*
 * Supplies report instances to a caching report source. CreateReport builds a new
 * Crystal_Report1201 and hands it this component's Site. The cache settings are fixed: caching is
 * on, database logon sharing is off, and the timeout comes from
 * CachedReportConstants.DEFAULT_TIMEOUT.
 */
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System;
using System.ComponentModel;
using System.Drawing;

namespace ERPWeb.Areas.NotificationService.Reports
{
    [ToolboxBitmapAttribute(typeof(ExportOptions), "report.bmp")]
    public class CachedCrystal_Report1201 : Component, ICachedReport
    {
        public CachedCrystal_Report1201()
        {
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            // The setter discards its value, so the getter's fixed answer holds whatever a caller
            // assigns; the same applies to the two properties below.
            set
			{ }
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            set
			{ }
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            set
			{ }
            get
            {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
        }

        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
        {
            Crystal_Report1201 rpt = new Crystal_Report1201();
            // Each call returns a separate report object, and only Site is carried over to it.
            rpt.Site = this.Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // The key stays null and is returned unchanged, so nothing from the request affects
            // it.
            string key = null;

			return key;
        }
    }
}
