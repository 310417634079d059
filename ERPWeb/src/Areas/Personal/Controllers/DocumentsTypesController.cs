/*
 * Runs the admin screens for document types. A Kendo grid reads paged rows, a partial form opens
 * for a new or existing record, and posts add, update or delete a record. Every action goes
 * through the injected personal API service and turns its WebApiResponse into JSON or a view. Save
 * (GET) asks the service for the next serial so a new form opens prefilled. Save (POST) chooses
 * add or edit by whether the posted record has a DocumentTypeCode. Service failures become JSON
 * error messages, and thrown exceptions are logged and answered with a general error.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Personal;

namespace ERPWeb.Areas.Personal.Controllers
{
    #region DocumentsTypes

    public class DocumentsTypesController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and used by every data action, so this controller reads and
        /// writes records only through the service.
        /// </summary>
        readonly IApiPersonalService _apiPersonlaService;
        public DocumentsTypesController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        #region Config

        /// <summary>
        /// Audited and gated by the DocumentsTypes privilege; returns the default view with no
        /// model.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.DocumentsTypes })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion
        #region DocumentsTypes_Read

        /// <summary>
        /// Puts the grid's paging state into the search model before the call, so the quick-search
        /// text and the page settings reach the service as one object.
        /// </summary>
        public async Task<ActionResult> DocumentsTypes_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResult = await _apiPersonlaService.DocumentsTypes_Read(searchModel);

            var result = apiResult.Response;

            // A null response becomes an empty page, so the grid gets an empty result rather than
            // null.
            if (result == null)
                result = new DALTATOArchitectureBase.Paging.PagingResult<DocumentsTypesModel>();

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        #endregion
        #region Save

        /// <summary>
        /// Either the edit or the new privilege admits this action, because it serves both the edit
        /// form and the new form.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.DocumentsTypes_Edit, (int)Privileges.DocumentsTypes_New })]
        public async Task<ActionResult> Save(int? id)
        {
            // No id means a new record, so the form is seeded with the service's next serial,
            // converted to a string for the Serial field.
            if (id == null)
            {
                var apiResultnew = await _apiPersonlaService.GetDocumentsTypesNextSerial();
                var mod = new DocumentsTypesModel();
                mod.Serial = apiResultnew.Response.ToString();
                return PartialView(mod);
            }
            var apiResult = await _apiPersonlaService.GetDocumentsTypes(id);
            // A failed lookup returns the service's message and status code through
            // ResponseFailedMessage instead of opening the form.
            if (!apiResult.IsSucceded)
                return ResponseFailedMessage<CommonRes>(apiResult.Message, apiResult.StatusCode);

            return PartialView(apiResult.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.DocumentsTypes_Add, (int)Privileges.DocumentsTypes_Edit, (int)Privileges.DocumentsTypes_New })]
        public async Task<ActionResult> Save(DocumentsTypesModel model)
        {
            try
            {
                // Validation errors return before any service call, so nothing is written for an
                // invalid model.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                DateTime? clientDateTime = GetClientDateTime(DateTime.UtcNow);

                DALTATO.Integration.Dto.WebApiResponse<DocumentsTypesModel> apiResult;
                // DocumentTypeCode picks the operation: a posted code of 5 calls
                // EditDocumentsType(model, 5), and no code calls AddDocumentsType(model).
                if (model.DocumentTypeCode != null)
                {
                    apiResult = await _apiPersonlaService.EditDocumentsType(model, model.DocumentTypeCode);
                }
                else
                {
                    apiResult = await _apiPersonlaService.AddDocumentsType(model);
                }
                // The "priorityExist" failure is checked before the general failure branch and is
                // looked up as a CommonRes resource key, then returned as success false.
                if (!apiResult.IsSucceded && apiResult.Message == "priorityExist")
                {
                    return Json(new { success = false, message = ResourceMessage<CommonRes>(apiResult.Message) }, JsonRequestBehavior.AllowGet);
                }
                if (!apiResult.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(apiResult.Message, apiResult.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception ex)
            {
                // Every path in the try returns on its own, so this line is reached only after an
                // exception; it logs the exception as an error, and control falls to the
                // general-error reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Log_Error, $"Save Documnents Type Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion
        #region Delete

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.DocumentsTypes_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id goes to the service unchanged; on failure the service message is resolved
                // through OrganizationCategoryRes resources.
                var apiResult = await _apiPersonlaService.RemoveDocumentsType(id);
                if (!apiResult.IsSucceded)
                    return ResponseFailedMessage<OrganizationCategoryRes>(apiResult.Message, apiResult.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Log_Error, $"Delete Documents Type Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        }

        #endregion

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so a record saved or deleted in that
        /// time may not show up in the list until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetDocuments()
        {
            // Returns the service's Response as a JSON list without paging.
            var apiResult = await _apiPersonlaService.GetDocumentsTypesList();
            IList<DocumentsTypesModel> lst = apiResult.Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }


    }
    #endregion


}
