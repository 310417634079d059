/*
 * Serves the academic requests dashboard and its grid data. Index renders the page after an
 * authorization check. AcademicRequests_Read fills the search with the current user's sections,
 * user code and employees, queries the repository and returns Kendo grid JSON. Excel_Export_Save
 * sends content built on the client back as a download.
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
  public class AcademicRequestsChartController : BaseController
  {
    #region -- Index - Read --  
    [Audit]
    public ActionResult Index(DashboardModelSearch model)
    {
      if (!CheckAuthorization(7038))
        return View(UnAuthorized);

      // The request type is copied to the view bag so the view has it next to the model.
      ViewBag.RequestTypeId = model.RequestTypeId;
      if (Request.IsAjaxRequest()) return PartialView(model);
      return View(model);
    }

    public ActionResult AcademicRequests_Read([DataSourceRequest] DataSourceRequest request, DashboardModelSearch search)
    {
      // An empty section filter widens to every section of the current user; a filter that is
      // supplied passes through as given.
      if (string.IsNullOrEmpty(search.SectionCodes))
        search.SectionCodes = string.Join(",", CurrentUser.UserSections);

      search.UserCode = CurrentUser.UserCode;
      search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);

      SelfServiceRequestsRepository repo = new SelfServiceRequestsRepository(ConnectionString, CurrentLanguage);
      List<EmployeeDashboardModel> modelLst = repo.GetAcademicRequestsEmployees(search);
      return Json(modelLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
    }
    #endregion

    #region -- Excel  --
    [HttpPost]
    public ActionResult Excel_Export_Save(string contentType, string base64, string fileName)
    {
      // Malformed base64 throws a FormatException here, and nothing in this action catches it.
      byte[] fileContents = Convert.FromBase64String(base64);

      return File(fileContents, contentType, fileName);
    }
    #endregion
  }
}
