/*
 * Serves the admin screens for transaction types, passing every read, add, edit and delete to the
 * injected admin API service. Each service call returns a wrapper whose IsSucceded, Message,
 * StatusCode and Response drive the reply: failures go to ResponseFailedMessage and successes
 * return JSON or a view. The GET Save loads the form, the POST Save persists it, and the two JSON
 * list actions feed other screens.
 */
using ERPWeb.Areas.AdminComm.IServices;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.Base;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class TransactionTypeController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiAdminCommService _apiService;
        public TransactionTypeController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.Api_Admin_View })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// Feeds a Kendo grid by turning its paging, sorting and filter request into the service's
        /// paging request. Items become the rows of the current page, and Count becomes the total
        /// the pager uses.
        /// </summary>
        public async Task<ActionResult> TransactionType_Read([DataSourceRequest] DataSourceRequest request)
        {

            var response = (await _apiService.GetTransactionTypes(ConvertDataSourceRequestToPagingRequest(request))).Response;
            var result = new DataSourceResult
            {
                Data = response.Items,
                Total = response.Count
            };
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.Api_Admin_Add, (int)SecurityPrivilege.Api_Admin_Edit })]
        public async Task<ActionResult> Save(int? id)
        {
            Models.AdminComm.TransactionTypeModel model;
            // An id means editing an existing record, so it is loaded first; if the lookup fails,
            // the service's message and status code are returned instead of a form. No id gives an
            // empty model for adding.
            if (id.HasValue)
            {
                var task = await _apiService.GetTransactionTypeById(id.Value);
                if (!task.IsSucceded) { return ResponseFailedMessage(task.Message, task.StatusCode); }
                model = task.Response;

            }
            else
            {
                model = new Models.AdminComm.TransactionTypeModel();
            }
            // AJAX callers get the form as a partial view without a layout, while direct
            // navigation gets the full view.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.Api_Admin_Save })]
        public async Task<ActionResult> Save(Models.AdminComm.TransactionTypeModel model)
        {
            // Validation failures return false with the model-error text, and the service is never
            // called.
            if (!ModelState.IsValid)
            {
                return Json(new g<bool, String>(false, GetModelError()));
            }
            try
            {

                // TransactionTypeCode decides the operation: null adds a record, and any value
                // edits that id. For example, a code of 5 calls EditTransactionType(model, 5).
                if (model.TransactionTypeCode != null)
                {
                    var id = model.TransactionTypeCode.Value;
                    var res = await _apiService.EditTransactionType(model, id);
                    return res.IsSucceded ? Json(new g<bool, String>(true, Models.Base.Resources.ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage(res.Message, res.StatusCode);
                }
                else
                {
                    // A null code is replaced with 0 before the add, so the service always
                    // receives a number.
                    model.TransactionTypeCode = 0;
                    var res = await _apiService.AddTransactionType(model);
                    return  res.IsSucceded ? Json(new g<bool, String>(true, Models.Base.Resources.ValidationMessageRes.SaveSuccess)): ResponseFailedMessage(res.Message, res.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Only thrown exceptions reach this point. They are logged, then fall through to
                // the general-error reply below, while failures the service reports without
                // throwing go through ResponseFailedMessage above.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Data, "Save Transaction Type Error");
            }
            return Json(new g<bool, String>(false, Models.Base.Resources.ValidationMessageRes.GeneralError));

        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.Api_Admin_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var res = await _apiService.DeleteTransactionType(id);
                return res.IsSucceded? Json(new g<bool, String>(true, Models.Base.Resources.ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage(res.Message, res.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Data, "Delete  Transaction Type  Error");
            }
            return Json(new g<bool, String>(false, Models.Base.Resources.ValidationMessageRes.GeneralError));
        }
        /// <summary>
        /// Client-side caching lets the browser reuse this list for up to 60 seconds, so a type
        /// saved within that time may not appear yet.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
       public async Task<JsonResult> GetTransactionTypes()
        {
           
                var result = (await _apiService.GetTransactionTypes()).Response;
                return Json(result, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the types for one employee code. It has no cache attribute, so every call
        /// reaches the service.
        /// </summary>
        public async Task<JsonResult> GetTransactionTypesByEmployee(int employeeCode)
        {

            var result = (await _apiService.GetTransactionTypesByEmployee(employeeCode)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

    }
}
