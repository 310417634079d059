/*
 * Backs the document type screen for a Kendo grid. DocumentType_Read loads every document type
 * from the workflow API and shapes it for the grid, and Save sends the whole edited list back in
 * one call. GetDocumentTypes returns the raw list as JSON for lookups. Every call goes through the
 * injected IApiWorkFlowService.
 */
using BLL.Base;
using BLL.WorkFlow;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{

    public class DocumentTypeController : BaseController
    {
        #region Field
        private readonly IApiWorkFlowService _apiWFService;

        #endregion
        #region Constructor

        public DocumentTypeController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
        }
        #endregion
        #region Document Type
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15476 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> DocumentType_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel search)
        {
            // The full list comes back from the API, and ToDataSourceResult then applies the
            // grid's paging, sorting and filtering in memory on the web server.
            var documentType = (await _apiWFService.GetDocumentType_Read()).Response;
            return Json(documentType.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15477 })]
        [JsonFilter(Param = "documentTypes", JsonDataType = typeof(List<DocumentsTypeModel>))]
        public async Task<ActionResult> Save(List<DocumentsTypeModel> documentTypes)
        {
            try
            {
                bool isSuccess;
                string message;
                // Only the service's IsSucceded flag is read here; any message the API returns is
                // replaced by the local SaveSuccess or SaveFailed resource text.
                if ((await _apiWFService.EditDocumentType(documentTypes)).IsSucceded)
                {
                    isSuccess = true;
                    message = ValidationMessageRes.SaveSuccess;

                }
                else
                {
                    isSuccess = false;
                    message = ValidationMessageRes.SaveFailed;

                }

                return Json(new g<bool, string>(isSuccess, message));
            }
            catch (Exception ex)
            {
                // Exceptions are logged and fall through to the general-error reply below, so the
                // client always gets a flag-and-message JSON reply and never an error page.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Documents Type Error", false);
            }

            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        public async Task<JsonResult> GetDocumentTypes()
        {
            var documentTypes = (await _apiWFService.GetDocumentType()).Response;

            return Json(documentTypes, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
