/*
 * Serves the employees-by-qualification page. Index passes the qualification code to the view, and
 * GetEmployeeQualifications_Read queries the repository by that code and returns Kendo grid JSON.
 * Both actions use the same authorization check.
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
  public class EmployeeQualificationController : BaseController
  {
    #region -- Index --
    [Audit]
    public ActionResult Index(int qualificationCode)
    {
      if (!CheckAuthorization(7045))
        return View(UnAuthorized);

      ViewBag.qualificationCode = qualificationCode.ToString();
      if (Request.IsAjaxRequest()) return PartialView();
      return View();
    }

    /// <summary>
    /// Function To Get Employee Count By Qualifications
    /// </summary>
    public ActionResult GetEmployeeQualifications_Read([DataSourceRequest] DataSourceRequest request, int qualificationCode)
    {
      // When this check fails, the action returns the unauthorized view, not JSON, so the grid
      // receives a page instead of data.
      if (!CheckAuthorization(7045))
        return View(UnAuthorized);

      QualificationRepository repo = new QualificationRepository(ConnectionString, CurrentLanguage);
      List<EmployeeDashboardModel> modelLst = repo.GetQualifications(qualificationCode);
      return Json(modelLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
    }
    #endregion
  }
}
