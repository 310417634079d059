/*
 * Serves the employees-by-sex page. Index hands the sex and location code to the view as strings.
 * EmployeesSex_Read builds a new search from the posted sex and location list plus the current
 * user's employees, then returns the repository rows as Kendo grid JSON.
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
  public class EmployeesSexController : BaseController
  {
    #region -- Index - Read --
    /// <summary>
    /// To get EmployeesSex
    /// </summary>
    /// <param name="sex"></param>
    /// <param name="LocationCode"></param>
    /// <returns></returns>
    [Audit]
    public ActionResult Index(byte sex,  int LocationCode)
    {
      if (!CheckAuthorization(7041))
        return View(UnAuthorized);
      
      ViewBag.Sex = sex.ToString();
      ViewBag.LocationCode =  LocationCode.ToString();


      if (Request.IsAjaxRequest()) return PartialView();
      return View();
    }

    /// <summary>
    /// Function To Get Employees By Sex
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    public ActionResult EmployeesSex_Read([DataSourceRequest] DataSourceRequest request, List<string> srchLocations, byte sex)
    {



      // A new search object is built here, so only the fields set below, plus its defaults, reach
      // the repository.
      DashboardModelSearch search = new DashboardModelSearch();

      search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
      // With no locations posted, SrchLocations keeps the search object's default value.
      if (srchLocations != null)
      {
        search.SrchLocations = string.Join(",", srchLocations);
      }

      search.Sex = sex;




      EmployeeStatisticsRepository repo = new EmployeeStatisticsRepository(ConnectionString, CurrentLanguage);
      List<EmployeeDashboardModel> modelLst = repo.GetEmployeesSex(search);
      return Json(modelLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
    }
    #endregion
  }
}
