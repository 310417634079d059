/*
 * Serves the daily attendance dashboard. Index checks authorization and renders the page.
 * DailyAttandance_Read checks authorization again and keeps only the requested sections that the
 * current user holds. It then fills in the user's employee lists and returns the repository rows
 * as Kendo grid JSON.
 */
using BLL.Dashboard.Personnel;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Dashboard.Personnel;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
  public class EmployeeDailyAttandanceController : BaseController
  {
    #region -- Index - Read --
    /// <summary>
    /// Employee Daily Attandance
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    [Audit]
    public ActionResult Index(DailyAttandanceSearch model)
    {
      if (!CheckAuthorization(7003))
        return View(UnAuthorized);

      if (Request.IsAjaxRequest()) return PartialView(model);
      return View(model);
    }

    /// <summary>
    /// Employee Daily Attandance
    /// </summary>
    /// <param name="request"></param>
    /// <param name="search"></param>
    /// <returns></returns>
    public ActionResult DailyAttandance_Read([DataSourceRequest] DataSourceRequest request, DailyAttandanceSearch search)
    {
      // Unlike Index, a failed check here answers 403, so the grid's AJAX call gets a status code
      // instead of a page.
      if (!CheckAuthorization(7003))
        return new HttpStatusCodeResult(403);

      List<string> allowedSections = CurrentUser.UserSections.Select(s => s.ToString()).ToList();
      if (!string.IsNullOrEmpty(search.SectionCodes))
      {
        // Each requested code is trimmed and kept only if it is one of the user's sections. With
        // sections 3 and 5, "5, 9" becomes "5".
        search.SectionCodes = string.Join(",", search.SectionCodes.Split(',').Select(s => s.Trim()).Where(s => allowedSections.Contains(s)));
        // If no code is left, an empty result returns at once. Without this return, the empty
        // string would reach the default below and widen the query to all of the user's sections.
        if (string.IsNullOrEmpty(search.SectionCodes))
          return Json(new List<EmployeeDashboardModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
      }
      if (string.IsNullOrEmpty(search.SectionCodes))
        search.SectionCodes = string.Join(",", CurrentUser.UserSections);
      search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
      search.EmployeeCodesFullOption = string.Join(",", CurrentUser.UserEmployeesFullOption);

      DailyAttandanceRepository repo = new DailyAttandanceRepository(ConnectionString, CurrentLanguage);
      List<EmployeeDashboardModel> modelLst = repo.GetDailyAttandanceEmployees(search);
      return Json(modelLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
    }
    #endregion
  }
}
