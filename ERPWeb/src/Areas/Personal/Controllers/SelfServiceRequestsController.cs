/*
 * Shows self-service requests on a dashboard screen. Index checks the screen right and passes the
 * requested type to the view. SelfServices_Read fills the search with the signed-in user's scope
 * before querying SelfServiceRequestsRepository. Excel_Export_Save sends content built on the
 * client back as a download.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Dashboard;
using BLL.Dashboard.Personnel;
using Models.Recruitment;
using Models.Dashboard.Personnel;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class SelfServiceRequestsController : BaseController
    {
        // GET: Personal/SelfServiceRequests
        [Audit]
        public ActionResult Index(DashboardModelSearch model)
        {
            //Screen Number : 7006 
            if (!CheckAuthorization((int)Enums.Screen.SelfServiceRequests)) { return View(UnAuthorized); }

            ViewBag.RequestTypeId = model.RequestTypeId;

            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }
        public ActionResult SelfServices_Read([DataSourceRequest] DataSourceRequest request, DashboardModelSearch search)
        {
            // Empty SectionCodes defaults to all of the user's sections, joined with commas;
            // UserCode and EmployeeCodes are always overwritten with the user's own values.
            if (string.IsNullOrEmpty((search.SectionCodes)))
            {
                search.SectionCodes = string.Join(",", CurrentUser.UserSections);
            }
            search.UserCode = CurrentUser.UserCode;
            search.EmployeeCodes = string.Join(",", CurrentUser.UserEmployees);
            var lstDatas = new SelfServiceRequestsRepository(ConnectionString, CurrentLanguage).GetSelfServiceRequestsEmployees(search);
            // ToDataSourceResult applies the grid's paging, sorting and filtering to the returned
            // list.
            return Json(lstDatas.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult Excel_Export_Save(string contentType, string base64, string fileName)
        {
            // Invalid base64 throws FormatException; the decoded bytes are returned unchanged,
            // with the content type and file name the client gave.
            var fileContents = Convert.FromBase64String(base64);

            return File(fileContents, contentType, fileName);
        }
    }
}
