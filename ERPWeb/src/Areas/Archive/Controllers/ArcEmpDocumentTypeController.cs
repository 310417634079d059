/*
 * Serves the archive's employee document types as web actions: an index page, a paged grid read, a
 * create or edit form and its post, a delete, and a full list for dropdowns. Every data action
 * forwards to the injected archive API service and checks IsSucceded on the response before it
 * uses Response. A failure becomes either ResponseFailedMessage for the read actions or a JSON
 * object with Result false and the service's Message. Save and delete posts answer with a Result
 * and Message JSON pair. Exceptions in those posts are logged and replaced by the general error
 * message.
 */
namespace ERPWeb.Areas.Archive.Controllers
{
    using BLL.Base;
    using ERPWeb.Controllers;
    using Kendo.Mvc.UI;
    using Models.Archive;
    using Models.Archive.Resources;
    using Models.Base;
    using Models.Base.Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    using ERPWeb.Helper;

    public class ArcEmpDocumentTypeController : BaseController
    {
        private readonly IApiArchiveService _apiArchiveService;

        public ArcEmpDocumentTypeController(IApiArchiveService apiArchiveService)
        {
            _apiArchiveService = apiArchiveService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)ArchivePrivileges.ArcDocumentType })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Feeds the grid: the grid's paging and sort request becomes the search model's
        /// PagingRequest, so the service does the paging, and the paged result is converted back
        /// into the grid's result shape.
        /// </summary>
        public async Task<ActionResult> ArcEmpDocumentType_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiArchiveService.GetArcEmpDocumentType_Read(search);
            if (!response.IsSucceded)
                return ResponseFailedMessage<ArchiveCommonRes>(response.Message, response.StatusCode);
            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)ArchivePrivileges.ArcNewDocType, (int)ArchivePrivileges.ArcEditDocType })]
        public async Task<ActionResult> Save(int? id)
        {
            EmpDocumentTypeModel model;
            // With an id, the form is filled from the service for editing; without one, an empty
            // model drives the add form. A failed lookup answers with JSON instead of a view.
            if (id.HasValue)
            {
                var response = await _apiArchiveService.GetArcEmpDocumentType(id);
                if (!response.IsSucceded)
                {
                    return Json(new { Result = false, Message = response.Message }, JsonRequestBehavior.AllowGet);
                }
                model = response.Response;
            }
            else
                model = new EmpDocumentTypeModel();

            // Ajax callers, such as a popup window, get the partial view, while a direct visit
            // gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)ArchivePrivileges.ArcSaveDocType })]
        public async Task<ActionResult> Save(EmpDocumentTypeModel model)
        {
            if (!ModelState.IsValid) return Json(new { Result = false, Message = GetModelError() });
            try
            {
                // A non-null DocumentTypeCode marks an existing record, which is edited by that
                // code; a null code means the model is new and is added.
                if (model.DocumentTypeCode != null)
                {
                    var response = await _apiArchiveService.EditArcEmpDocumentType(model, model.DocumentTypeCode);
                    if (!response.IsSucceded)
                        return Json(new { Result = false, Message = response.Message });
                    return Json(new { Result = true, Message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    var response = await _apiArchiveService.AddArcEmpDocumentType(model);
                    if (!response.IsSucceded)
                        return Json(new { Result = false, Message = response.Message });
                    return Json(new { Result = true, Message = ValidationMessageRes.SaveSuccess });
                }
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Employee Document Type Error");
            }
            // Reached only after an exception was logged, since both branches of the try return.
            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)ArchivePrivileges.ArcDeleteDocType })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiArchiveService.RemoveArcEmpDocumentType(id);
                if (!response.IsSucceded)
                    return Json(new { Result = false, Message = response.Message });

                return Json(new { Result = true, Message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Employee Document Type Error");
            }
            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may reuse this response for up to 60 seconds, so changes to the list can
        /// take that long to show on the client.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetArcEmpDocumentType()
        {
            var response = await _apiArchiveService.GetArcEmpDocumentType();
            if (!response.IsSucceded)
                return ResponseFailedMessage<ArchiveCommonRes>(response.Message, response.StatusCode);
            // Users without the archive admin privilege see only the types flagged
            // IsAvailableToEmployee, while admins receive the whole list.
            if (!CommonHelper.CheckAuthorization((int)ArchivePrivileges.ArchiveAdmin))
            {
                List<EmpDocumentTypeModel> employeeDocTypes = response.Response.Where(x => x.IsAvailableToEmployee).ToList();
                return Json(employeeDocTypes, JsonRequestBehavior.AllowGet);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
