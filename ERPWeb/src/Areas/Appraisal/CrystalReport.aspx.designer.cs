namespace ERPWeb.Areas.Appraisal
{
    public partial class CrystalReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton2;

        protected global::System.Web.UI.HtmlControls.HtmlIframe ifrmPrintReport;
    }
}
