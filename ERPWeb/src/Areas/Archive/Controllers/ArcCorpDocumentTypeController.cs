/*
 * Manages company archive document types: a paged grid, one form that both creates and edits,
 * deletion, a cached lookup list, and the security privilege groups attached to each type. All
 * data goes through the archive company service. Each form GET renders a partial view for AJAX
 * requests and a full view otherwise. Each POST answers with a JSON success flag and message, or
 * with the service's failure response. A new type gets its next serial number before the form
 * opens, and the POST chooses add or edit by whether DocumentTypeCode is set. Privilege groups are
 * read, added and removed per document type through its entity code.
 */
using BLL.Base;
using ERPWeb.Areas.Archive.Controllers;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Archive;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
namespace ERPWeb.Areas.Archive.Controllers
{
    public class ArcCorpDocumentTypeController : BaseController
    {
        private readonly IApiArchiveCompanyService _apiService;

        public ArcCorpDocumentTypeController(IApiArchiveCompanyService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9064 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9064 })]
        public async Task<ActionResult> ArcCorpDocumentType_Read([DataSourceRequest] DataSourceRequest request, ArchiveCompanyCommonSearchModel search)
        {
            // The grid's Kendo request becomes the service paging request on the search model; the
            // reply is turned back into a grid result below.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var resultAll = await _apiService.GetArcCorpDocumentType_Read(search);
            // Substituting an empty paging result keeps the grid working when the service returns
            // no Response.
            var result = resultAll.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<ArcCorpDocumentTypeGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9065, 9066 })]
        public async Task<ActionResult> Save(int? id)
        {
            ArcCorpDocumentTypeModel model;
            // With an id, the existing type is loaded and a failed lookup returns the service's
            // error; without one, a fresh model is prepared.
            if (id.HasValue)
            {
                var result = await _apiService.GetArcCorpDocumentType(id);
                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                model = new ArcCorpDocumentTypeModel();
                // Only new records ask the service for the next serial number, so the form opens
                // with SerialNo already filled in.
                var serial = await _apiService.GetNextSerialArcCorpDocumentType();
                model.SerialNo = serial.Response;
            }

            // The user-type list is loaded for both new and existing records and handed to the
            // view through ViewBag.GetUserType.
            var result2 = await _apiService.GetUserTypeAll();
            ViewBag.GetUserType = result2.Response;

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);

        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9068, 9066 })]
        public async Task<ActionResult> Save(ArcCorpDocumentTypeModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // A null DocumentTypeCode means the record has no code yet, so it is added; any
                // value sends it to edit instead.
                if (model.DocumentTypeCode != null)
                {
                    var result = await _apiService.EditArcCorpDocumentType(model);
                    return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }
                else
                {
                    var result = await _apiService.AddArcCorpDocumentType(model);
                    return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, and execution continues to the general error reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Arc Corp Document Type Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9067 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiService.RemoveArcCorpDocumentType(id);
                // Success reports DeleteSuccess; a failed removal relays the service's message and
                // status code.
                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Arc Corp Document Type Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so a type added or removed within
        /// that time may not appear in lists that read it.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetArcCorpDocumentTypeList()
        {
            var result = await _apiService.GetArcCorpDocumentTypeList();
            // A null Response becomes an empty list, so the client receives an empty JSON array.
            var model = result.Response ?? new List<ArcCorpDocumentTypeListModel>();
            return Json(model, JsonRequestBehavior.AllowGet);
        }

        #region SecurityGroupAndUser
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9064 })]
        public async Task<ActionResult> DocumentTypePrivilegeGroup_Read([DataSourceRequest] DataSourceRequest request, int entityCode)
        {
            // The rows are the privilege groups of the single document type given by entityCode;
            // the Kendo request is accepted but not passed on.
            var result = await _apiService.GetDocumentTypePrivilegeGroup_Read(entityCode);
            return GetJsonResultFromResponseList(result);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9065, 9066 })]
        public ActionResult SaveDocumentTypePrivilegeGroup(int id)
        {
            // The add form starts with only the owning document type's code, taken from id.
            PrivilegeGroupAddModel model = new PrivilegeGroupAddModel
            {
                EntityCode = id
            };

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);

        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9065, 9066 })]
        public async Task<ActionResult> SaveDocumentTypePrivilegeGroup(PrivilegeGroupAddModel model)  
        {
            try
            {
                // The posted model goes to the service as received, and the service's result
                // decides the reply.
                var result = await _apiService.SaveDocumentTypePrivilegeGroup(model);
                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save  Security Group And User Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9065, 9066 })]
        public async Task<ActionResult> DeletePrivilegeGroup(int id)
        {
            try
            {
                var result = await _apiService.RemoveDocumentTypePrivilegeGroup(id);
                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions are logged, and the method falls through to the general error reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Privilege Group");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        }
        #endregion

    }

    
}
