/*
 * Serves the employees-by-city page. Index passes the city code to the view as a string.
 * EmployeesCities_Read queries the employees in that city, limited to the current user's
 * employees, country and location, and returns Kendo grid JSON.
 */
using BLL.Dashboard.Personnel;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Dashboard;
using Models.Dashboard.Personnel;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
  public class EmployeesCitiesController : BaseController
  {
    #region -- Index - Read --
    /// <summary>
    /// Employees By Cities
    /// </summary>
    /// <param name="cityCode"></param>
    /// <returns></returns>
    [Audit]
    public ActionResult Index(int cityCode)
    {
      if (!CheckAuthorization(7040))
        return View(UnAuthorized);

      ViewBag.CityCode = cityCode.ToString();

      if (Request.IsAjaxRequest()) return PartialView();
      return View();
    }

    /// <summary>
    /// EmployeesCities_Read
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    public ActionResult EmployeesCities_Read([DataSourceRequest] DataSourceRequest request, int cityCode)
    {
      // The user's employee codes are joined into one comma-separated string, so 12, 15 and 40
      // become "12,15,40".
      var EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
      EmployeeStatisticsRepository repo = new EmployeeStatisticsRepository(ConnectionString, CurrentLanguage);
      // A user with no location code passes 0 to the repository.
      List<EmployeeDashboardModel> modelLst = repo.GetEmployeesByCityCode(cityCode, EmployeeCodes, CurrentCountry, CurrentUser.LocationCode.GetValueOrDefault());
      return Json(modelLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
    }
    #endregion


  }
}
