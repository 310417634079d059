/*
 * Serves as the cache-aware factory for Crystal_Report1450. A caching report host asks it whether
 * the report may be cached, for how long and under which key, and calls CreateReport when it needs
 * a fresh report instance.
 */
#pragma warning disable 1591

namespace ERPWeb.Areas.NotificationService.Reports.MELVIVEX_Dev {
    
    
    [global::System.Drawing.ToolboxBitmapAttribute(typeof(global::CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedCrystal_Report1450 : global::System.ComponentModel.Component, global::CrystalDecisions.ReportSource.ICachedReport {
        

public CachedCrystal_Report1450() : 
                base()
        {
        }

/// <summary>
/// Always reports the report as cacheable. The empty setter discards any assigned value, so setting
/// false leaves caching on.
/// </summary>
[global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

/// <summary>
/// Always false. Writes are ignored, so this cannot be switched on from outside.
/// </summary>
[global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

/// <summary>
/// Uses the library's default cache timeout. Assigning another TimeSpan has no effect.
/// </summary>
[global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual System.TimeSpan CacheTimeOut
        {
            get
            {
                return CrystalDecisions.ReportSource.CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
            }
        }
        
        /// <summary>
        /// Builds a new report on each call and hands it this component's Site, so the report joins
        /// the same container as this factory.
        /// </summary>
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
        {
            Crystal_Report1450 rpt = new Crystal_Report1450();
            rpt.Site = this.Site;
            return rpt;
        }
        
        /// <summary>
        /// Returns null for every request, so no custom cache key is supplied.
        /// </summary>
        public virtual string GetCustomizedCacheKey(CrystalDecisions.Shared.RequestContext request)
        {
            return null;
        }
    }
}
#pragma warning restore 1591
