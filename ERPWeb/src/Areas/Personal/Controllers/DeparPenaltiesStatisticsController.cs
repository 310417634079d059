/*
 * Serves the departmental penalties statistics page. Index checks authorization and renders the
 * page, as a partial for AJAX calls. GetDepartmentByPenalties_Read turns the posted penalty and
 * department selections into comma-separated strings, queries the repository and returns the rows
 * as Kendo grid JSON.
 */
using BLL.Dashboard.Personnel;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Dashboard;
using Models.Dashboard.Personnel;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;


namespace ERPWeb.Areas.Personal.Controllers
{
  public class DeparPenaltiesStatisticsController : BaseController
  {

    #region -- Index - Read --
    /// <summary>
    /// Employee Penalties By depart
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    [Audit]
    public ActionResult Index(DashboardModelSearch model)
    {
      if (!CheckAuthorization(7044))
        return View(UnAuthorized);

      if (Request.IsAjaxRequest()) return PartialView(model);
      return View(model);
    }

    /// <summary>
    /// Function To Get Department Employees By Penalties
    /// </summary>
    /// <returns></returns>
    public ActionResult GetDepartmentByPenalties_Read([DataSourceRequest] DataSourceRequest request, DashboardModelSearch search)
    {
      // With no penalty codes posted, SrcPenaltyCode keeps whatever value model binding gave it.
      if (search.PenaltyCodes != null)
      {
        search.SrcPenaltyCode = string.Join(",", search.PenaltyCodes);
      }

      // Selected departments are joined to text, so ["4","7"] becomes "4,7"; with no selection the
      // value is an empty string.
      search.SrcDepartmentCodes = search.srchDepartments != null ? string.Join(",", search.srchDepartments) : string.Empty;
      DepartmentStatisticsRepository repo = new DepartmentStatisticsRepository(ConnectionString, CurrentLanguage);
      List<EmployeeDashboardModel> modelLst = repo.GetDepartmentByPenalties(search);
      return Json(modelLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
    }
    #endregion
  }
}
