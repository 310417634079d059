/*
 * Manages fingerprint types: a paged grid, an add/edit form, save and delete, and JSON lookups for
 * employees, tracks and section relation types. Every call goes through the workflow API service.
 * The edit form flattens a type's linked sections into a list and a comma-separated string for the
 * view. Save turns the API's "priorityExist" failure into a localized common message; other
 * failures go through ResponseFailedMessage with the API status code.
 */
using BLL.Base;
using BLL.Logging;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Interface;
using DALTATO.Integration.Dto;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class FingerPrintTypeController : BaseController
    {
        /// <summary>
        /// Workflow API service used by every action; this controller sets no integration header on
        /// it.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;

        public FingerPrintTypeController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.ViewFingerPrintType })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Grid read. Kendo paging is converted to the API paging request, and a null response
        /// becomes an empty paging result so the grid still gets valid JSON.
        /// </summary>
        public async Task<ActionResult> FingerPrintType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var model = (await _apiWorkFlowService.FingerPrintType_Read(search)).Response;
            if (model == null)
            {
                model = new DALTATOArchitectureBase.Paging.PagingResult<FingerPrintTypeModel>();
            }

            return Json(ConvertPagingResultToDataSourceResult(model), JsonRequestBehavior.AllowGet);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.AddFingerPrintType, (int)PrivilegeIDs.EditFingerPrintType })]
        public async Task<ActionResult> Save(int? id)
        {
            FingerPrintTypeModel model;
            if (id.HasValue)
            {
                model = (await _apiWorkFlowService.GetFingerPrintType(id)).Response;
                if (model == null)
                    return View(ApiResponseFailure);
            }
            else
            {
                model = new FingerPrintTypeModel();
            }


            // Linked section codes are exposed twice, as a list and as a comma-joined string. For
            // example, sections 3 and 7 give RelatedSections [3, 7] and SectionCodes "3,7".
            if (model.FingerPrintTypeSectionNavigation.Count >= 0)
            {
                model.RelatedSections = model.FingerPrintTypeSectionNavigation
                                         .Select(p => p.SectionCode)
                                         .ToList();
                model.SectionCodes = string.Join(",", model.RelatedSections);
            }

            // Ajax callers, such as a popup, get the partial view; direct navigation gets the full
            // page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.SaveFingerPrintType })]
        public async Task<ActionResult> Save(FingerPrintTypeModel model)
        {
            try
            {
                // Model-state errors are returned as JSON before any API call is made.
                if (!ModelState.IsValid)
                    return Json(new { status = false, message = GetModelError() });

                WebApiResponse<FingerPrintTypeModel> result;
                // A missing FingerPrintTypeCode means a new type; a present code edits that
                // record.
                if (!model.FingerPrintTypeCode.HasValue)
                    result = await _apiWorkFlowService.AddFingerPrintType(model);
                else
                    result = await _apiWorkFlowService.EditFingerPrintType(model, model.FingerPrintTypeCode);

                // The "priorityExist" failure is looked up as a key in CommonRes and returned as a
                // plain status-false JSON.
                if (!result.IsSucceded && result.Message == "priorityExist") {
                    return Json(new { status = false, message = this.ResourceMessage<Models.Base.Resources.CommonRes>(result.Message) }, JsonRequestBehavior.AllowGet);
                }
                return result.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.SaveSuccess, }) : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);

            }
            catch (Exception e)
            {
                // Any exception, including one from the API call, is logged and reported as a
                // general error instead of propagating.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Controller, "Save Finger Print Type   Error", false);
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.DeleteFingerPrintType })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiWorkFlowService.RemoveFingerPrintType(id);
                // Delete failures are resolved against OrganizationCategoryRes, not the CommonRes
                // used by Save.
                return result.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<OrganizationCategoryRes>(result.Message, result.StatusCode);

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Controller, "Delete Finger Print Type    Error", false);
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });

            }
        }


        /// <summary>
        /// Returns the fingerprint-type list for the given employee code, which may be null, as GET
        /// JSON.
        /// </summary>
        public async Task<JsonResult> GetFingerPrintType(int? employeeCode)
        {
            var result = (await _apiWorkFlowService.GetFingerPrintTypeList(employeeCode)).Response.ToList();

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Cached on the client for 60 seconds, so repeat calls within a minute may not reach the
        /// server. Only types with FingerPrintByProject set are mapped to lookups keyed by
        /// FingerPrintTypeCode.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetFingerPrintTypeForTrack()
        {
            var result = (await _apiWorkFlowService.GetFingerPrintTypeList()).Response
                .Where(x => x.FingerPrintByProject)
                          .Select(x => new LookUpModel()
                          {
                              Arabic_Name = x.Arabic_Name,
                              Name = x.Name,
                              LookUpCode = x.FingerPrintTypeCode.Value,
                          })
                          .ToList();

            return Json(result, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// On success the relation types are returned as JSON; on failure the message is resolved
        /// against WFCommonRes.
        /// </summary>
        public async Task<ActionResult> GetFingerPrintTypeSectionRelationTypes()
        {
            var result = await _apiWorkFlowService.GetFingerPrintTypeSectionRelationTypes();

            return result.IsSucceded ? Json(result.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<WFCommonRes>(result.Message, result.StatusCode);
        }

        /// <summary>
        /// Returns the API's boolean for this fingerprint type id as JSON, or a WFCommonRes failure
        /// message.
        /// </summary>
        public async Task<ActionResult> CheckIsAttendanceLinkedToProjectAndTasks(int id)
        {
            WebApiResponse<bool> result = await _apiWorkFlowService.CheckIsAttendanceLinkedToProjectAndTasks(id);
            return result.IsSucceded ? Json(result.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<WFCommonRes>(result.Message, result.StatusCode);
        }

    }
}
