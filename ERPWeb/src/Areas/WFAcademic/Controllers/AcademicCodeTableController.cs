/*
 * Five MVC controllers serve the same create, read, update and delete screens for five academic
 * lookup tables, and each hands every operation to the injected IApiWFAcademicService and turns
 * its response into a view or JSON. The Index page hosts a grid that reads through the _Read
 * action, which pages and filters the service's list with Kendo. The Save GET builds the edit
 * form, blank or loaded by id, and the Save POST picks the service's Add or Edit call by whether
 * the posted code field is null. Delete removes a row by id, and the Get* action returns the whole
 * list as JSON that the browser may cache for sixty seconds. Each service response's IsSucceded
 * flag decides between the success payload and ResponseFailedMessage, and the only field each
 * controller declares is the service reference set in its constructor.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Log = BLL.Base.LogInterface;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    /// <summary>
    /// Manages the NURole table; the other four controllers below repeat this same action layout
    /// for their own table, so a change to one flow usually needs the same change in all five.
    /// </summary>
    public class NURoleController : ERPWeb.Controllers.BaseController
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards; every action goes through it for
        /// data, so the controller keeps no records of its own between requests.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        /// <summary>
        /// There is no parameterless constructor, so the default MVC controller factory cannot
        /// build this class by itself; whatever creates controllers must supply the service
        /// instance.
        /// </summary>
        public NURoleController(
            IApiWFAcademicService apiWorkFlowAcademicService)
        {
            this._apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        #region Index
        /// <summary>
        /// Renders the page shell only, with no model; the rows arrive later through
        /// AcademicNURole_Read. Index is the only action here that carries the Audit attribute.
        /// </summary>
        [Audit]
        [DALTATOAuthorizationActionFilterBefore()]
        public ActionResult Index()
        {
            return View();
        }
        #endregion

        #region Read
        /// <summary>
        /// Kendo binds paging, sorting, filtering and grouping from the grid's query into request.
        /// ToDataSourceResult applies them to the full list in memory, so the service always
        /// returns every row. For example, with 25 rows, page 2 and page size 10, the result holds
        /// rows 11 to 20 with Total set to 25.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> AcademicNURole_Read([DataSourceRequest] DataSourceRequest request)
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicNURole();

            // Returning early here means response.Response is read only after the service reported
            // success.
            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);

            DataSourceResult result = response.Response.ToDataSourceResult(request);
            // Without AllowGet, MVC's JsonResult refuses to answer an HTTP GET, so a grid that
            // reads by GET would get an error instead of data.
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Save(int? id)
        {
            // A null id means a new record, so the form is built from an empty model; with an id
            // the model is replaced by the one the service returns.
            var model = new AcademicNURoleModel();

            if (id.HasValue)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicNURole(id);

                if (!response.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                else
                    model = response.Response;
            }

            // Ajax calls, recognised by the X-Requested-With header, get the form without the
            // layout so it can be shown inside the current page; a normal browser request gets the
            // full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Save(AcademicNURoleModel model)
        {
            // The validation check sits outside the try block, so invalid input gets its own error
            // text and never reaches the service or the log.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                // The posted code decides the operation: a model that comes back with its code set
                // is treated as an existing row and edited under that code, while a null code
                // means a new row and goes to Add. The id used by the Save GET plays no part in
                // this choice.
                if (model.NURoleCode != null)
                {
                    var response = await _apiWorkFlowAcademicService.EditAcademicNURole(model, model.NURoleCode);

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                        ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicNURole(model);

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                         ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception, stack included, and then falls through to the general
                // error reply below.
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Save NU Role Error");
            }
            // Every path inside the try returns, so this line runs only after an exception; the
            // client still gets success = false with a generic message, and the details stay in
            // the log.
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Exceptions thrown by the service call or by building the failure reply are
                // caught below rather than escaping to the client.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicNURole(id);

                return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Delete NU Role Error");
            }
            // As in Save, reached only when the try block threw.
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Common Method
        /// <summary>
        /// The browser may keep this JSON for 60 seconds and reuse it without calling the action
        /// again. A row saved or deleted within that minute can therefore be missing from lists
        /// this browser reads through this action, while the grid's _Read action is not cached.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicNURole()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicNURole();

            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);

            // Returns the whole list without Kendo paging, unlike the grid read above.
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
    /// <summary>
    /// Same flow as the NURole controller, but for outcome types; the code field OutcomeTypeCode
    /// chooses between add and edit.
    /// </summary>
    public class OutcomeTypeController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public OutcomeTypeController(
            IApiWFAcademicService apiWorkFlowAcademicService)
        {
            this._apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        #region Index
        [Audit]
        [DALTATOAuthorizationActionFilterBefore()]
        public ActionResult Index()
        {
            return View();
        }
        #endregion

        #region Read
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> AcademicOutcomeType_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The grid's read; any failure from the service goes back through
            // ResponseFailedMessage with the service's own message and status code.
            var response = await _apiWorkFlowAcademicService.GetAcademicOutcomeType();

            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);

            // No try block surrounds this action, so an exception here is not logged by this
            // controller and propagates to whatever handles unhandled errors.
            DataSourceResult result = response.Response.ToDataSourceResult(request);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Save(int? id)
        {
            var model = new AcademicOutcomeTypeModel();

            // A missing id skips the service call entirely and keeps the blank model.
            if (id.HasValue)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicOutcomeType(id);

                if (!response.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                else
                    model = response.Response;
            }

            // Same model in both branches; only the view wrapper differs.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Save(AcademicOutcomeTypeModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                // A non-null OutcomeTypeCode marks an existing record; that code is passed on as
                // the key for the edit.
                if (model.OutcomeTypeCode != null)
                {
                    var response = await _apiWorkFlowAcademicService.EditAcademicOutcomeType(model, model.OutcomeTypeCode);

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                         ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicOutcomeType(model);

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                        ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // The log label names the table, which is the only way to tell these five
                // controllers' save errors apart in the log.
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Save Outcome Type Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id comes straight from the posted form value; the service's reply alone
                // decides whether the deletion counts as successful.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicOutcomeType(id);

                return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Delete Outcome Type Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Common Method
        /// <summary>
        /// Cached on the client for 60 seconds, so repeated drop-down loads in that window do not
        /// reach the server.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicOutcomeType()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicOutcomeType();

            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
    /// <summary>
    /// Handles the publication status table with the same actions and the same response handling as
    /// the controllers above.
    /// </summary>
    public class PublicationStatusController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public PublicationStatusController(
            IApiWFAcademicService apiWorkFlowAcademicService)
        {
            this._apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        #region Index
        [Audit]
        [DALTATOAuthorizationActionFilterBefore()]
        public ActionResult Index()
        {
            return View();
        }
        #endregion

        #region Read
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> AcademicPublicationStatus_Read([DataSourceRequest] DataSourceRequest request)
        {
            // One call returns the full list; paging and filtering happen afterwards on that list.
            var response = await _apiWorkFlowAcademicService.GetAcademicPublicationStatus();

            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);

            DataSourceResult result = response.Response.ToDataSourceResult(request);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Save(int? id)
        {
            var model = new AcademicPublicationStatusModel();

            // Passing the nullable id keeps the same service method for both the list and the
            // single-record lookup.
            if (id.HasValue)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicPublicationStatus(id);

                if (!response.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                else
                    model = response.Response;
            }

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Save(AcademicPublicationStatusModel model)
        {
            // GetModelError supplies the text for the failed validation, and the reply uses the
            // same success and message shape as the service outcomes.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                // Choosing the branch by PublicationStatusCode means a form that drops the code
                // field on an existing row would post a new row instead of an edit.
                if (model.PublicationStatusCode != null)
                {
                    var response = await _apiWorkFlowAcademicService.EditAcademicPublicationStatus(model, model.PublicationStatusCode);

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                         ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicPublicationStatus(model);

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                        ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Caught here as well are failures from ResponseFailedMessage, since it runs
                // inside the try.
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Save Publication Status Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Deletion is by integer id, while editing uses the code field of the model.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicPublicationStatus(id);

                return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Delete Publication Status Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Common Method
        /// <summary>
        /// Responses may be reused by the browser for up to a minute after a change.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicPublicationStatus()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicPublicationStatus();

            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
    /// <summary>
    /// Handles the fund status table; same read, save, delete and list actions as the other
    /// controllers in this namespace.
    /// </summary>
    public class FundStatusController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public FundStatusController(
            IApiWFAcademicService apiWorkFlowAcademicService)
        {
            this._apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        #region Index
        [Audit]
        [DALTATOAuthorizationActionFilterBefore()]
        public ActionResult Index()
        {
            return View();
        }
        #endregion

        #region Read
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> AcademicFundStatus_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Any non-success response stops the action before the list is used.
            var response = await _apiWorkFlowAcademicService.GetAcademicFundStatus();

            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);

            DataSourceResult result = response.Response.ToDataSourceResult(request);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Save(int? id)
        {
            var model = new AcademicFundStatusModel();

            if (id.HasValue)
            {
                // A failed lookup for an existing id returns the failure reply instead of showing
                // an empty form that would save as a new row.
                var response = await _apiWorkFlowAcademicService.GetAcademicFundStatus(id);

                if (!response.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                else
                    model = response.Response;
            }

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Save(AcademicFundStatusModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                // A null FundStatusCode sends the model to AddAcademicFundStatus; any other value
                // edits the row with that code.
                if (model.FundStatusCode != null)
                {
                    var response = await _apiWorkFlowAcademicService.EditAcademicFundStatus(model, model.FundStatusCode);

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                        ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicFundStatus(model);

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                        ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Save Fund Status Error");
            }
            // Only an exception leads here; a failed service response was already returned inside
            // the try.
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A successful removal replies with the delete success message rather than the
                // save one.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicFundStatus(id);

                return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) :
                     ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Delete Fund Status Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Common Method
        /// <summary>
        /// Whole-list JSON for other screens, cached in the browser for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicFundStatus()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicFundStatus();

            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
    /// <summary>
    /// Handles the committee authorization table with the same pattern; CommitteeAuthorizationCode
    /// decides between add and edit.
    /// </summary>
    public class CommitteeAuthorizationController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public CommitteeAuthorizationController(
            IApiWFAcademicService apiWorkFlowAcademicService)
        {
            this._apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        #region Index
        [Audit]
        [DALTATOAuthorizationActionFilterBefore()]
        public ActionResult Index()
        {
            return View();
        }
        #endregion

        #region Read
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> AcademicCommitteeAuthorization_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Like the other _Read actions, this has no exception handling of its own.
            var response = await _apiWorkFlowAcademicService.GetAcademicCommitteeAuthorization();

            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);

            DataSourceResult result = response.Response.ToDataSourceResult(request);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Save(int? id)
        {
            var model = new AcademicCommitteeAuthorizationModel();

            if (id.HasValue)
            {
                // The returned record replaces the blank model, so the form opens filled in for
                // editing.
                var response = await _apiWorkFlowAcademicService.GetAcademicCommitteeAuthorization(id);

                if (!response.IsSucceded)
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                else
                    model = response.Response;
            }

            // Ajax callers get the partial form; direct navigation gets the full page built around
            // the same model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Save(AcademicCommitteeAuthorizationModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                // The code check decides the operation, so the form must post the existing code
                // back for an edit to happen.
                if (model.CommitteeAuthorizationCode != null)
                {
                    var response = await _apiWorkFlowAcademicService.EditAcademicCommitteeAuthorization(model, model.CommitteeAuthorizationCode);

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                         ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicCommitteeAuthorization(model);

                    return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                         ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged under the committee authorization label before the
                // general error reply.
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Save Committee Authorization Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore()]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Success and failure replies keep the same shape as the other controllers'
                // deletes.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicCommitteeAuthorization(id);

                return response.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Delete Committee Authorization Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Common Method
        /// <summary>
        /// The list is cached in the browser for 60 seconds; a fresh read needs the grid's _Read
        /// action.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicCommitteeAuthorization()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicCommitteeAuthorization();

            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
