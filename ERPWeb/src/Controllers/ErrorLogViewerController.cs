/*
 * Serves the error log viewer page. Index gives the view every security user, and ErrorLog_Read
 * sends the exception log to a Kendo grid, with the grid's paging, sorting and filtering applied
 * on the server.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Common;

namespace ERPWeb.Controllers
{
    public class ErrorLogViewerController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            var repository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            ViewBag.SecurityUsers = repository.GetAll();
            return View();
        }
        
        public ActionResult ErrorLog_Read([DataSourceRequest] DataSourceRequest request )
        {
            // Only users flagged IsDALTATO may read the log; anyone else gets the UnAuthorized
            // view instead of JSON.
            if (!CurrentUser.IsDALTATO)
                return View(UnAuthorized);
            List<ExceptionLogModel> exceptionLogModels = LogInterface.GetExceptionLog();
            return Json(exceptionLogModels.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
