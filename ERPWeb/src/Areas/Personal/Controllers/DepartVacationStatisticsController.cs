/*
 * Serves the departmental vacation statistics page. Index checks authorization and renders the
 * page, as a partial for AJAX calls. GetEmployeesVactions_Read turns the posted vacation and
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
  public class DepartVacationStatisticsController : BaseController
  {
    #region -- Index - Read Qualifcation --
    /// <summary>
    /// Vacation employee
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    [Audit]
    public ActionResult Index(DashboardModelSearch model)
    {
      if (!CheckAuthorization(7043))
        return View(UnAuthorized);

      if (Request.IsAjaxRequest()) return PartialView(model);
      return View(model);
    }

    /// <summary>
    /// Function To Get EmployeesVactions
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    public ActionResult GetEmployeesVactions_Read([DataSourceRequest] DataSourceRequest request, DashboardModelSearch search)
    {
      // With no vacation codes posted, SrcVacationCode keeps whatever value model binding gave it.
      if (search.VacationCodes != null)
      {
        search.SrcVacationCode = string.Join(",", search.VacationCodes);
      }

      // Selected departments are joined to text, so ["2","9"] becomes "2,9"; with no selection the
      // value is an empty string.
      search.SrcDepartmentCodes = search.srchDepartments != null ? string.Join(",", search.srchDepartments) : string.Empty;
      DepartmentStatisticsRepository repo = new DepartmentStatisticsRepository(ConnectionString, CurrentLanguage);
      List<EmployeeDashboardModel> modelLst = repo.GetEmployeesVactions(search);
      return Json(modelLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
    }
    #endregion
  }

 }
