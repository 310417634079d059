/*
 * Renders the report search page as a full view with no model.
 */
using ERPWeb.Controllers;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
  public class ReportSearchController : BaseController
  {
    #region -- Index --  
    [Audit]
    public ActionResult Index()
    {
      return View();
    }



    #endregion



  }
}
