/*
 * Base controller for the MVC controllers that turns web API responses into JSON, views and Kendo
 * grid results, and fills audit fields and writes audit logs. Initialize sets the request thread's
 * culture before the action runs. OnActionExecuting then sends anonymous users to login and stores
 * the current menu in Session for full-page requests. Audit logs from ManageLogForSave and
 * LogDataSave are written on a background thread through LogAsync, using request values captured
 * beforehand. Static helpers URL-decode and decrypt route parameters and count whole months
 * between two dates.
 */
using BLL.Base;
using BLL.Common;
using BLL.Logging;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Logging;
using DALTATOArchitectureBase.Paging;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Routing;
using ERPWeb.Helper;
using DALTATO.Integration.Dto;
using Models.Recruitment;
using BLL.Recruitment;

namespace ERPWeb.Controllers
{
    /// <summary>
    /// Applies MVC's HandleError filter to every controller that derives from this one.
    /// </summary>
    [HandleError]
    public class BaseController : DALTATOBaseController
    {
        /// <summary>
        /// Replies {result, message}: on success the message is the resource text for delete or
        /// save, chosen by isDelete; on failure it is the API's own message. No JsonRequestBehavior
        /// is passed, so MVC's default DenyGet applies and a GET request to such an action is
        /// refused.
        /// </summary>
        protected JsonResult GetJsonResultFromResponse<T>(WebApiResponse<T> response, bool isDelete = false)
        {
            return Json(new
            {
                result = response.IsSucceded,
                message = response.IsSucceded ? 
                    (isDelete ? Models.Base.Resources.ValidationMessageRes.DeleteSuccess : Models.Base.Resources.ValidationMessageRes.SaveSuccess) 
                    : response.Message
            });
        }

        /// <summary>
        /// On failure the raw Response is serialized instead of a Kendo DataSourceResult. On
        /// success the page items and the server's total count are wrapped for the grid.
        /// </summary>
        protected JsonResult GetJsonResultFromResponsePagingResult<T>(WebApiResponse<PagingResult<T>> response)
        {
            if (!response.IsSucceded)
            {
                return Json(response.Response, JsonRequestBehavior.AllowGet);
            }
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same as the paging variant, but Total is the list's own count, so the grid sees the
        /// whole list as one page.
        /// </summary>
        protected JsonResult GetJsonResultFromResponseList<T>(WebApiResponse<List<T>> response)
        {
            if (!response.IsSucceded)
            {
                return Json(response.Response, JsonRequestBehavior.AllowGet);
            }
            return Json(ConvertListResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns a plain JSON array, or JSON null when the API call failed.
        /// </summary>
        protected JsonResult GetJsonResultFromResponseForList<T>(WebApiResponse<List<T>> response)
        {
            return Json(response.IsSucceded ? response.Response : null, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The null is cast to string to pick the PartialView(viewName) overload, so a failed call
        /// renders the action's default partial view with no model.
        /// </summary>
        protected PartialViewResult GetPartialViewFromResponse<T>(WebApiResponse<T> response)
        {
            if (!response.IsSucceded)
            {
                return PartialView((string)null);
            }
            return PartialView(response.Response);
        }

        /// <summary>
        /// IsSucceded is not checked; the view gets whatever Response holds.
        /// </summary>
        protected ActionResult GetViewFromResponse<T>(WebApiResponse<T> response)
        {
            return View(response.Response);
        }
        /// <summary>
        /// A null location code becomes 0, so the file looked for is "0_logo.png".
        /// </summary>
        public DataTable GetLogo(byte? locationCode)
        {
            return GetLogo((int)locationCode.GetValueOrDefault());
        }

        /// <summary>
        /// Builds a one-row "Logo" table with an ID column set to 1 and a byte[] Logo column
        /// holding the PNG image. The location's own logo is used when it exists, otherwise the
        /// branch logo. Location 12, for example, looks for "12_logo.png" in the location logo
        /// folder.
        /// </summary>
        public DataTable GetLogo(int locationCode)
        {
            DataTable dt = new DataTable("Logo");
            try
            {
                DataColumn dc = new DataColumn("ID");
                dt.Columns.Add(dc);
                dc = new DataColumn("Logo");
                // The column is typed as a byte array so the encoded image bytes can be stored in
                // the row.
                dc.DataType = Type.GetType("System.Byte[]");
                dc.AllowDBNull = true;
                dt.Columns.Add(dc);
                DataRow dr = dt.Rows.Add();
                dr.SetField("ID", 1);
                string LogoFileName = locationCode + "_logo.png";
                string physicLogoPath = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.LocationLogoFolder), LogoFileName);
                // Falls back to the branch logo when no location-specific file exists.
                if (!System.IO.File.Exists(physicLogoPath))
                    physicLogoPath = Server.MapPath(CommonHelper.SelectedBranch.BranchLogo);
                byte[] bytes = null;
                // The image is decoded and saved again as PNG, so the Logo column holds PNG data
                // whatever format the source file has.
                using (System.Drawing.Image image = Image.FromFile(physicLogoPath))
                using (var ms = new MemoryStream())
                {
                    image.Save(ms, ImageFormat.Png);
                    bytes = ms.GetBuffer();
                }
                dr.SetField("Logo", bytes);
                return dt;
            }
            catch (Exception)
            {
                // Any failure (missing file, unreadable image, no selected branch) still returns
                // the table, with the row's ID set and Logo left empty.
                return dt;
            }
        }

        /// <summary>
        /// Returns either a base64 data URI or an app-relative URL for the employee's picture. The
        /// EmployeeGuide value names the picture folder and falls back to the employee code. It is
        /// used only in the file-system branch; the blob branch always uses the code. Only the blob
        /// branch awaits anything.
        /// </summary>
        protected async System.Threading.Tasks.Task<string> GetEmployeeImage(int employeeCode)
        {
            string picture = DALTATO.Dapper.DapperDataLayer.Query<string>(ConnectionString, String.Format(" select EmployeeGuide from Employees  where EmployeeCode={0}", employeeCode),null).FirstOrDefault();
            if (string.IsNullOrEmpty(picture))
                picture = employeeCode.ToString();
            // The WFWorkedAzure config parameter decides between blob storage and the branch's
            // folder on disk.
            if (Convert.ToBoolean(CommonHelper.GetConfigParameter("WFWorkedAzure").ConfigValue))
            {
                string blobName = employeeCode.ToString();
                string container = "EmployeesImage";

                AzureStorageManagement azure = new AzureStorageManagement(AzureServicePlanEnum.Plan1, container, blobName);
                // Reads "0.Png" from the EmployeesImage container under the employee code. When
                // nothing is returned, the fixed image under Content is used instead.
                var azureFile = await azure.ReadFile("", "0.Png");
                if (azureFile != null)
                    return "data:image/png;base64," + Convert.ToBase64String(azureFile, 0, azureFile.Length);

                return Url.Content("~/Content/anymnousImage.png");
            }
            else
            {
                var folder = CommonHelper.SelectedBranch.BranchFolder + "/EmployeesImage/" + picture;
                // A missing picture folder is created as a side effect, so looking up an employee
                // with no images leaves an empty folder behind.
                if (!Directory.Exists(Server.MapPath(folder)))
                    Directory.CreateDirectory(Server.MapPath(folder));
                // "1.Png" is preferred over "0.Png"; if neither exists, the fixed image under
                // Content is returned.
                var serverPath = folder + "/1.Png";
                if (System.IO.File.Exists(Server.MapPath(serverPath)))
                {
                    return Url.Content(serverPath);
                }
                serverPath = folder + "/0.Png";
                if (System.IO.File.Exists(Server.MapPath(serverPath)))
                    return Url.Content(serverPath);
                return Url.Content("~/Content/anymnousImage.png");
            }

        }
        /// <summary>
        /// Only the first Kendo sort is passed on, and filters and groups are dropped. Sorts [Name
        /// desc, Date asc] become a single SortObject for Name with Desc. Page and PageSize are
        /// copied unchanged.
        /// </summary>
        public PagingRequest ConvertDataSourceRequestToPagingRequest(DataSourceRequest dataSourceRequest)
        {

            SortObject[] sorts = null;

            if (dataSourceRequest.Sorts.Count > 0)
                sorts = new SortObject[] { new SortObject() { ColumnName = dataSourceRequest.Sorts[0].Member, SortDirection = dataSourceRequest.Sorts[0].SortDirection == ListSortDirection.Descending ? SortDirection.Desc : SortDirection.Asc } };

            return PagingRequest.CreateFactory(dataSourceRequest.PageSize, dataSourceRequest.Page, sorts);

        }
        /// <summary>
        /// Items is the current page and Count is the total across all pages, which the grid needs
        /// for its pager.
        /// </summary>
        public DataSourceResult ConvertPagingResultToDataSourceResult<T>(PagingResult<T> result)
        {

            return new DataSourceResult { Data = result.Items, Total = result.Count };
        }
        /// <summary>
        /// The server has already cut out the page. Page is reset to 1 so ToDataSourceResult does
        /// not skip again: with page 3 of size 10 it would skip 20 of the 10 returned items and
        /// show nothing. Sorting and filtering still apply within the page. Total is replaced by
        /// the server count. The caller's request object is changed.
        /// </summary>
        public DataSourceResult ConvertPagingResultToDataSourceResult<T>(PagingResult<T> pagingResult, DataSourceRequest request)
        {
            // A null result or null Items gives an empty DataSourceResult instead of an exception.
            if (pagingResult?.Items == null)
            {
                return new DataSourceResult();
            }
            var data = pagingResult.Items.ToList();
            request.Page = 1;
            DataSourceResult dataSourceResult = data.ToDataSourceResult(request);
            dataSourceResult.Total = pagingResult.Count;

            return dataSourceResult;
        }
        /// <summary>
        /// result must not be null, because Count is read from it.
        /// </summary>
        public DataSourceResult ConvertListResultToDataSourceResult<T>(List<T> result)
        {

            return new DataSourceResult { Data = result, Total = result.Count };
        }

        /// <summary>
        /// Treats message as a key in T's resources. An empty message gives the general error. A
        /// key with no resource entry comes back unchanged, since GetString returns null for
        /// missing keys.
        /// </summary>
        protected string ResourceMessage<T>(string message)
        {

            string msg = string.IsNullOrEmpty(message) ? ValidationMessageRes.GeneralError : new ResourceManager(typeof(T)).GetString(message);
            if (string.IsNullOrEmpty(msg))
                msg = message;
            return msg;

        }

        /// <summary>
        /// Casts the number to the enum, so 409 becomes HttpStatusCode.Conflict.
        /// </summary>
        protected ActionResult ResponseFailedMessage<T>(string message, int statusCode)
        {
            return ResponseFailedMessage<T>(message, (HttpStatusCode)statusCode);
        }

        /// <summary>
        /// The status code only chooses the message; the response itself is a normal JSON {result:
        /// false} without that HTTP status. For Conflict, an empty message or the exact generic
        /// update text becomes the delete-conflict message.
        /// </summary>
        protected ActionResult ResponseFailedMessage<T>(string message, HttpStatusCode statusCode)
        {

            string msg = string.IsNullOrEmpty(message) ? ValidationMessageRes.GeneralError : new ResourceManager(typeof(T)).GetString(message);
            if (string.IsNullOrEmpty(msg))
                msg = message;
            // Matched verbatim; any other wording, even for the same kind of failure, keeps its
            // resolved text.
            string constrainMessage = "An error occurred while updating the entries. See the inner exception for details.";
            if (statusCode == HttpStatusCode.Conflict)
            {
                // The test uses the caller's original message, not the resolved msg, so a resource
                // key is never compared with this text.
                if (string.IsNullOrEmpty(message) || message == constrainMessage)
                {
                    msg = ValidationMessageRes.MsgDeleteConfilct;
                }
            }

            return Json(new
            {
                result = false,
                message = msg
            });
        }
        /// <summary>
        /// Same as the generic overload, but message is shown as given, with no resource lookup.
        /// </summary>
        protected ActionResult ResponseFailedMessage(string message, HttpStatusCode statusCode)
        {

            string msg = string.IsNullOrEmpty(message) ? ValidationMessageRes.GeneralError : message;
            if (string.IsNullOrEmpty(msg))
                msg = message;
            string constrainMessage = "An error occurred while updating the entries. See the inner exception for details.";
            if (statusCode == HttpStatusCode.Conflict)
            {
                if (string.IsNullOrEmpty(message) || message == constrainMessage)
                {
                    msg = ValidationMessageRes.MsgDeleteConfilct;
                }
            }

            return Json(new
            {
                result = false,
                message = msg
            });
        }

        /// <summary>
        /// Returns a new model whose create and/or modify fields share one client-local timestamp
        /// taken from the current UTC time. Modify is the default. CreateModify fills both groups
        /// with the same instant.
        /// </summary>
        protected CreateModifyModel FillAuditProperty(CreateModifyModel.FillOptions fillOptions = CreateModifyModel.FillOptions.Modify)
        {
            CreateModifyModel model = new CreateModifyModel();
            DateTime clientDate = GetClientDateTime(DateTime.UtcNow);
            switch (fillOptions)
            {
                case CreateModifyModel.FillOptions.Create:
                    FillCreateProperties(model, clientDate);
                    break;

                case CreateModifyModel.FillOptions.Modify:
                    FillModifyProperties(model, clientDate);
                    break;
                case CreateModifyModel.FillOptions.CreateModify:
                    FillCreateProperties(model, clientDate);
                    FillModifyProperties(model, clientDate);
                    break;
            }

            return model;
        }

        /// <summary>
        /// Stores the Gregorian date, its Hijri conversion and the current user's code.
        /// </summary>
        private void FillModifyProperties(CreateModifyModel createModifyModel, DateTime clientDateTime)
        {
            createModifyModel.ModificationDate = clientDateTime;
            createModifyModel.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
            createModifyModel.ModifiedBy = CurrentUser.UserCode;
        }

        private void FillCreateProperties(CreateModifyModel createModifyModel, DateTime clientDateTime)
        {
            createModifyModel.CreationDate = clientDateTime;
            createModifyModel.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
            createModifyModel.CreatedBy = CurrentUser.UserCode;
        }

        /// <summary>
        /// The request, user code and connection strings are read on the request thread and
        /// captured, so the thread that runs later uses this request's values. The thread is a
        /// background thread, so it does not keep the process alive. LogAsync swallows its errors.
        /// </summary>
        protected void LogDataSave(IAuditModel newEntity, IAuditModel oldEntity, SystemMenus menu, AuditTypes auditType)
        {
            HttpRequestBase _httpRequest = HttpContext.Request;
            int _userCode = CurrentUser.UserCode;
            var connString = ConnectionString;
            var loggConnString = LoggingConnectionString;
            new Thread(delegate (object t)
            {
                var log = new LoggingModel { OldEntity = oldEntity, NewEntity = newEntity, AuditType = auditType };
                List<LoggingModel> logs = new List<LoggingModel>() { log };
                LogAsync(_httpRequest, _userCode, menu, logs, connString, loggConnString);
            })
            {
                IsBackground = true
            }.Start();
        }
        /// <summary>
        /// Reads the old record only when there is a key and auditing is on. It then saves and
        /// treats OperationResult &gt; 0 as success, and logs Insert when no old record was found,
        /// otherwise Update. For a non-nullable TK such as int, key != null is always true, so key
        /// 0 still triggers GetById. Exceptions are logged under logTitle and answered with the
        /// general error.
        /// </summary>
        protected ActionResult ManageLogForSave<TService, TModel, TK>(TService service, TModel model, TK key, SystemMenus systemMenus, string logTitle) where TService : IRecruitmentService<TModel, TK> where TModel : class
        {
            bool hasKey = key != null;
            TModel oldModelObject = default(TModel);
            if (hasKey && AppSettings.AuditingDataEnabled)
            {
                oldModelObject = service.GetById(key, CurrentLanguage);
            }
            try
            {

                service.Save(model);
                // An OperationResult of zero or below counts as a failed save, and no audit entry
                // is written.
                var res = service.OperationResult > 0;
                string message = res ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                if (AppSettings.AuditingDataEnabled && res)
                {
                    // The saved record is read back by the same key; a new record whose key is
                    // assigned during Save is not found by it, so the saved model is logged instead.
                    var newEntity = service.GetById(key, CurrentLanguage) ?? model;
                    // `as` yields null for models that do not implement IAuditModel, so such
                    // entries carry null entities.
                    LogDataSave(newEntity as IAuditModel, oldModelObject as IAuditModel, systemMenus, oldModelObject == null ? AuditTypes.Insert : AuditTypes.Update);
                }
                return Json(new { result = res, message = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, logTitle, false);
            }
            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// MVC's other Json overloads route through this virtual one, so every Json call in derived
        /// controllers gets an unlimited MaxJsonLength instead of the serializer's default limit.
        /// </summary>
        protected override JsonResult Json(object data, string contentType, System.Text.Encoding contentEncoding, JsonRequestBehavior behavior)
        {
            return new JsonResult
            {
                Data = data,
                ContentType = contentType,
                ContentEncoding = contentEncoding,
                JsonRequestBehavior = behavior,
                MaxJsonLength = Int32.MaxValue
            };
        }
        /// <summary>
        /// A call with only four arguments binds to the override above, so this overload is reached
        /// only when a length is passed explicitly.
        /// </summary>
        protected JsonResult Json(object data, string contentType, System.Text.Encoding contentEncoding, JsonRequestBehavior behavior, int maxJsonLength = Int32.MaxValue)
        {
            return new JsonResult
            {
                Data = data,
                ContentType = contentType,
                ContentEncoding = contentEncoding,
                JsonRequestBehavior = behavior,
                MaxJsonLength = maxJsonLength
            };
        }
        /// <summary>
        /// The user code formatted with UserCodeStringFormat, used as the per-user subfolder name
        /// under the temp archive folder.
        /// </summary>
        protected string CurrentUserFolderName
        {
            get
            {
                return CurrentUser.UserCode.ToString(CommonHelper.UserCodeStringFormat);
            }
        }
        protected string CurrentCountry
        {
            get
            {
                return CommonHelper.BranchCountryCode;
            }
        }

        /// <summary>
        /// False when nobody is logged in; otherwise the privilege code must appear exactly in the
        /// user's privilege list.
        /// </summary>
        protected bool CheckAuthorization(int privilegeCode)
        {
            return CurrentUser != null && CurrentUser.UserPrivileges.Any(p => p == privilegeCode);
        }
        protected bool CheckAuthorization(Models.Base.SecurityPrivilege privilegeCode)
        {
            return CheckAuthorization((int)privilegeCode);
        }
        protected bool IsAjaxRequest()
        {
            return IsAjaxRequest(Request);
        }
        /// <summary>
        /// Relies on MVC's IsAjaxRequest extension, which checks the X-Requested-With header.
        /// </summary>
        protected bool IsAjaxRequest(HttpRequestBase request)
        {
            return request.IsAjaxRequest();
        }
        protected void WriteErrorLog(string message, string subject)
        {
            LogInterface.WriteLog(message, LogInterface.LogCategory.Error, subject);
        }

        /// <summary>
        /// With no logged-in user, the browser is redirected to login with the encoded current URL.
        /// Response.Redirect with one argument ends the response, so the action does not run and
        /// base is not called.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (CurrentUser == null)
            {
                var url = Server.UrlEncode(Request.Url.AbsoluteUri);
                Response.Redirect(CommonHelper.LoginUrl + "?redirectURL=" + url);
                return;
            }
            // check for culture         
            string culture = CultureHelper.GetCurrentCulture();
            // Views read IsRTL for right-to-left layout; only the "ar" culture sets it.
            filterContext.Controller.ViewBag.IsRTL = culture == "ar" ? true : false;
            // DisplaySecondLang is true for any system language id other than 2.
            filterContext.Controller.ViewBag.DisplaySecondLang = CommonHelper.CurentSysLanguageId != 2 ? true : false;
            filterContext.Controller.ViewBag.AppConnection = ConnectionString;
            filterContext.Controller.ViewBag.UserCode = CurrentUser.UserCode;
            // Menu lookup runs only for full-page requests, so AJAX calls keep the Session menu
            // set by the last page load.
            if (!filterContext.HttpContext.Request.IsAjaxRequest())
            {
                var actionDescriptor = filterContext.ActionDescriptor;
                string controllerName = GetControllerName(filterContext);
                var rep = new SystemMenuRepository(ConnectionString, CurrentLanguage);
                // Tries controller plus lowercase action first, then the controller alone, then
                // the "home" menu. If even that is missing, MenuCode is 0.
                var menu = rep.GetSystemMenu(controllerName, actionDescriptor.ActionName.ToLower());
                if (menu == null)
                    menu = rep.GetSystemMenu(controllerName);
                if (menu != null)
                {
                    Session["menu"] = menu;
                    Session["MenuCode"] = menu.SystemMenuCode;
                }

                else
                {
                    Session["menu"] = rep.GetSystemMenu("home");
                    Session["MenuCode"] = rep.GetSystemMenu("home")?.SystemMenuCode ?? 0;
                }
            }
            base.OnActionExecuting(filterContext);
        }
        /// <summary>
        /// Builds the lowercase menu key from area and controller names.
        /// </summary>
        private string GetControllerName(ActionExecutingContext filterContext)
        {
            var controllerName = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName.ToLower();
            string areaName;
            object area;
            if (filterContext.RouteData.DataTokens.TryGetValue("area", out area))
            {
                // First try to find area defined for current controller
                areaName = area as string;
            }
            else
            {
                // Else try to get area defined for current route
                areaName = GetAreaName(filterContext.RouteData.Route);
            }

            // Area "HR" with controller "Employees" gives "/hr/employees"; without an area it is
            // "/employees".
            if (!string.IsNullOrEmpty(areaName))
                return $"/{areaName.ToLower()}/{controllerName}";
            else
                return $"/{controllerName}";
        }
        /// <summary>
        /// IRouteWithArea supplies Area directly; a plain Route uses its "area" data token; any
        /// other route type yields null.
        /// </summary>
        private string GetAreaName(RouteBase route)
        {
            if (route is IRouteWithArea)
            {
                return ((IRouteWithArea)route).Area;
            }
            else if (route is Route)
            {
                var r = route as Route;
                return r.DataTokens != null ? r.DataTokens["area"] as string : null;
            }
            return null;
        }
        /// <summary>
        /// The culture comes from the logged user's Lang in Session, and "ar" is used when nobody
        /// is logged in. The calendar is forced to Gregorian with dd/MM/yyyy, AM/PM and "/"
        /// separators. Day 5 of month 3 therefore formats as "05/03/" plus the four-digit year in
        /// every culture. This is set on the thread before base.Initialize, so binding and
        /// rendering in this request use it.
        /// </summary>
        protected override void Initialize(System.Web.Routing.RequestContext requestContext)
        {
            // Change current culture in a code
            var dateFormat = requestContext.HttpContext.Session["LoggedUser"] != null ? ((LoggedUser)requestContext.HttpContext.Session["LoggedUser"])?.Lang : "ar";
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(CultureHelper.GetImplementedCulture(dateFormat));
            ci.DateTimeFormat.Calendar = new System.Globalization.GregorianCalendar();
            ci.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            ci.DateTimeFormat.AMDesignator = "AM";
            ci.DateTimeFormat.PMDesignator = "PM";
            ci.DateTimeFormat.DateSeparator = "/";

            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            App_Start.HttpContextSynchronizationContext.KeepCulture();
            base.Initialize(requestContext);
        }
        /// <summary>
        /// Sets the controller's ViewData.Model as a side effect and renders the named partial view
        /// into a string. It returns null when the view is not found, there is no controller
        /// context, or rendering throws.
        /// </summary>
        public string RenderRazorViewToString(string viewName, object model)
        {
            this.ViewData.Model = model;

            using (var sw = new System.IO.StringWriter())
            {
                try
                {
                    var viewResult = System.Web.Mvc.ViewEngines.Engines.FindPartialView(this.ControllerContext,
                                                                             viewName);
                    var viewCtx = new ViewContext(this.ControllerContext, viewResult.View, this.ViewData,
                                                  this.TempData, sw);
                    if (viewResult.View == null) { return null; }
                    if (this.ControllerContext == null) { return null; }
                    viewResult.View.Render(viewCtx, sw);
                    viewResult.ViewEngine.ReleaseView(this.ControllerContext, viewResult.View);
                }
                catch
                {
                    return null;
                }

                return sw.GetStringBuilder().ToString();
            }
        }
        /// <summary>
        /// Runs synchronously despite its name. The user and menu are loaded once, then one audit
        /// row is written per entry. Any exception is swallowed, so a failure midway silently drops
        /// the remaining entries while earlier rows stay written.
        /// </summary>
        protected void LogAsync(HttpRequestBase request, int userCode, SystemMenus menuCode, List<LoggingModel> logs, string connectionString, string loggingConnectionString, DateTime? accessTime = null)
        {
            try
            {
                var user = new SecurityUserRepository(connectionString, CurrentLanguage).GetById(userCode);
                var menu = new SystemMenuRepository(connectionString, CurrentLanguage).GetById((int)menuCode);
                // Takes the module of the menu's first entry; a menu without modules is logged
                // with module 0 (no module).
                var moduleCode = menu.SystemMenuModules.FirstOrDefault()?.AppModuleCode ?? 0;
                // The remote_addr server variable is preferred, and UserHostAddress is used when
                // it is absent.
                var ip = request.ServerVariables["remote_addr"] ?? request.UserHostAddress;
                // Dns.GetHostName returns the web server's own machine name, not the client's;
                // mobile browsers are recorded as "Mobile" instead.
                var hostName = request.Browser.IsMobileDevice ? "Mobile" : Dns.GetHostName();
                foreach (var log in logs)
                {
                    var item = new AuditDataModel
                    {
                        AuditType = log.AuditType,
                        Remarks = log.Remarks,
                        RemarksAr = log.RemarksAr,
                        OldEntity = log.OldEntity,
                        NewEntity = log.NewEntity,
                        LogDate = accessTime ?? GetClientDateTime(DateTime.UtcNow),
                        UserCode = userCode,
                        MenuCode = (int)menuCode,
                        UserDescription = user.Name,
                        UserDescriptionAr = user.Arabic_Name,
                        MenuDescription = menu.Name,
                        MenuDescriptionAr = menu.Arabic_Name,
                        IPAddress = ip,
                        UserNameWin = hostName
                    };

                    // Each entry gets a new repository on the logging connection, with English as
                    // the language.
                    new AuditingDataRepository(loggingConnectionString, Languages.English).Log(item,moduleCode);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Same as LogAsync, with the access time placed before the log list.
        /// </summary>
        protected void LogAsync(HttpRequestBase request, int userCode, SystemMenus menuCode, DateTime? datetimemodel, List<LoggingModel> loggings, string connectionString, string loggingConnectionString)
            => LogAsync(request, userCode, menuCode, loggings, connectionString, loggingConnectionString, datetimemodel);
        /// <summary>
        /// Same flow as LogAsync, but a failure is written to the error log with the menu code in
        /// the subject. That error log uses the given app connection string, branch and user, so it
        /// needs nothing from the current request's context.
        /// </summary>
        protected void LogAsyncThread(HttpRequestBase request, int userCode, SystemMenus menuCode, 
            List<LoggingModel> logs, string connectionString, string loggingConnectionString,
            string appConnectionString, int branchId, DateTime? accessTime = null)
        {
            try
            {
                var user = new SecurityUserRepository(connectionString, CurrentLanguage).GetById(userCode);
                var menu = new SystemMenuRepository(connectionString, CurrentLanguage).GetById((int)menuCode);
                var moduleCode = menu.SystemMenuModules.FirstOrDefault()?.AppModuleCode ?? 0;
                var ip = request.ServerVariables["remote_addr"] ?? request.UserHostAddress;
                var hostName = request.Browser.IsMobileDevice ? "Mobile" : Dns.GetHostName();
                foreach (var log in logs)
                {
                    var item = new AuditDataModel
                    {
                        AuditType = log.AuditType,
                        Remarks = log.Remarks,
                        RemarksAr = log.RemarksAr,
                        OldEntity = log.OldEntity,
                        NewEntity = log.NewEntity,
                        LogDate = accessTime ?? GetClientDateTime(DateTime.UtcNow),
                        UserCode = userCode,
                        MenuCode = (int)menuCode,
                        UserDescription = user.Name,
                        UserDescriptionAr = user.Arabic_Name,
                        MenuDescription = menu.Name,
                        MenuDescriptionAr = menu.Arabic_Name,
                        IPAddress = ip,
                        UserNameWin = hostName
                    };

                    new AuditingDataRepository(loggingConnectionString, Languages.English).Log(item,moduleCode);
                }
            }
            catch (Exception exp)
            {
                LogInterface.WriteLogThread(exp.ToString(), LogInterface.LogCategory.Error, string.Format("Save Auditing Data Error From Menu Code : {0}", menuCode),appConnectionString,branchId,userCode);
            }
        }

        /// <summary>
        /// Counts whole months between two dates in either order. Day 15 of month 1 to day 15 of
        /// month 4 gives 3. Day 31 of month 1 to day 1 of month 3 gives 2 calendar steps, but
        /// AddMonths(2) lands after the end date, so the result is 1. A shorter end day also drops
        /// a month, so day 31 to day 29 of the next month gives 0.
        /// </summary>
        public static int GetMonthsBetween(DateTime from, DateTime to)
        {
            if (from > to)
            {
                return GetMonthsBetween(to, from);
            }

            var aMonth = Math.Abs(to.Year * 12 + (to.Month - 1) - (from.Year * 12 + (from.Month - 1)));

            if (from.AddMonths(aMonth) > to || to.Day < from.Day)
            {
                return aMonth - 1;
            }
            else
            {
                return aMonth;
            }
        }
        /// <summary>
        /// URL-decodes, then decrypts, then converts. Decrypted text that is not a number throws,
        /// and the exception reaches the caller.
        /// </summary>
        public static int GetDecryptedParam(string strId)
        {
            return Convert.ToInt32(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strId)));
        }
        /// <summary>
        /// Instance twin of GetDecryptedParamstring; both return the decrypted text unchanged.
        /// </summary>
        public string GetDecryptedParamString(string strId)
        {
            return EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strId));
        }
        /// <summary>
        /// Decrypted values outside 0 to 255, or text that is not a number, throw.
        /// </summary>
        public static byte GetToByteDecryptedParam(string strId)
        {
            return Convert.ToByte(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strId)));
        }
        /// <summary>
        /// Writes the parsed value into the ref argument and also returns it. Any failure in
        /// decoding, decrypting or parsing ("True"/"False", case-insensitive) gives false in both.
        /// </summary>
        public static bool GetDecryptedBoolParam(string strId, ref bool decryptedValue)
        {
            try
            {
                var strVal = EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strId));
                decryptedValue = Convert.ToBoolean(strVal);
                return decryptedValue;
            }
            catch
            {
                decryptedValue = false;
                return decryptedValue;
            }

        }
        public static string GetDecryptedParamstring(string strId)
        {
            return Convert.ToString(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(strId)));
        }

        /// <summary>
        /// The temp archive folder and the user folder name are joined by plain string
        /// concatenation before MapPath, then the file name is appended as a path segment.
        /// </summary>
        protected string GetgenerlledgerSourceFileAttachment(string fileName)
        {
            return Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), fileName);
        }
        /// <summary>
        /// Re-encodes any readable image as JPEG at quality 50 on the encoder's 0 to 100 scale.
        /// JPEG has no alpha channel, so transparency is lost.
        /// </summary>
        private byte[] CompressImage(byte[] imageBytes)
        {
            using (var stream = new MemoryStream(imageBytes))
            {
                using (var image = System.Drawing.Image.FromStream(stream))
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        var encoder = new EncoderParameters(1);
                        encoder.Param[0] =
                            new EncoderParameter(Encoder.Quality, 50L);
                        var codec = ImageCodecInfo.GetImageEncoders()
                            .FirstOrDefault(c => c.FormatID == ImageFormat.Jpeg.Guid);
                        image.Save(ms, codec, encoder);
                        return ms.ToArray();
                    }
                }
            }
        }
        /// <summary>
        /// Copies user, branch and configuration values into a plain object that work off the
        /// request thread can use. A null employee code becomes 0. HasWhatsAppService is stored
        /// encrypted: empty means false, otherwise the decrypted text is parsed as a bool. A
        /// missing WFVacationRequestAttachment parameter yields false.
        /// </summary>
        public SendEmailDataThread GetSendEmailDataThread()
        {
            return new SendEmailDataThread()
            {
                UserCode = CurrentUser.UserCode,
                CurrEmployeeCode = CurrentUser.EmployeeCode ?? 0,
                ConnectionString = ConnectionString,
                LoggingConnectionString = LoggingConnectionString,
                AppConnectionString = AppConnectionString,
                BranchId = CurrentUser.SelectedBranchId,
                CurrentLanguage = CurrentLanguage,
                LocationCode = CurrentUser.LocationCode,
                IsGeneralPassword = CurrentUser.IsGeneralPassword,
                IsSendMail = CurrentUser.IsSendMail,
                ClientCode = CurrentUser.SelectedBranch.ClientCode,
                EmailFilesFolder = CommonHelper.SelectedBranch.EmailFilesFolder,
                ApplicationPath = CommonHelper.ApplicationPath,
                CanWorkBy465 = Convert.ToBoolean(CommonHelper.GetConfigParameter("WorkByPort465").ConfigValue),
                HasWhatsAppService = !string.IsNullOrEmpty(CurrentUser.Client?.HasWhatsAppService) && Convert.ToBoolean(EncryptionManager.Decrypt(CurrentUser.Client.HasWhatsAppService)),
                VacationRequestAttachment = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFVacationRequestAttachment")?.ConfigValue)
            };
        }
        /// <summary>
        /// Packs the current request with the user code, connection strings and branch for logging
        /// off the request thread.
        /// </summary>
        public LogDataThread GetLogDataThread()
        {
            return new LogDataThread()
            {
                HttpContext = Request,
                UserCode = CurrentUser.UserCode,
                ConnectionString = ConnectionString,
                LoggingConnectionString = LoggingConnectionString,
                AppConnectionString = AppConnectionString,
                BranchId = CurrentUser.SelectedBranchId
            };
        }
        /// <summary>
        /// Pushes workflow notifications of the type mapped from the request type through the
        /// workflow hub.
        /// </summary>
        protected void StartWorkFlowHub(RequestType requestType)
        {
            Hubs.WorkFlowHub.GetWorkFlowNotifications(CommonHelper.GeHubtWorkFlowNotificationType(requestType));
        }
    }
}
