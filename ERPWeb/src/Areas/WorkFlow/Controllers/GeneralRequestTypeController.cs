/*
 * Manages general request types through the workflow API service: an index page, a Kendo grid
 * read, a create/edit form with its post, a delete, and several JSON lookups used by other
 * screens. Save and delete answer with JSON built from a success flag and a message, resolving API
 * failure keys through resource lookups and turning exceptions into a logged general error. The
 * lookup actions return all types, active types, types with a track or types in one category,
 * depending on the arguments.
 */
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.WorkFlow;
using Models.Common;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.WorkFlow.ApiDto;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class GeneralRequestTypeController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiWorkFlowService _apiWfService;

        public GeneralRequestTypeController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }

        [Models.Common.Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3336 })]
        public ActionResult Index()
        {
            return View();
        }

        #region---Grid Actions---
        //Read Data
        public async Task<ActionResult> GeneralRequestType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The API applies the quick search; ToDataSourceResult then applies the grid's paging,
            // sorting and filtering to the returned list in memory.
            var response = await _apiWfService.GetGeneralRequestType_Read(search);
            var generalRequestTypeList = response.Response;
            return Json(generalRequestTypeList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }


        #endregion

        #region---Form Actions---
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3337, 3338 })]
        public async Task<ActionResult> Save(int? id)
        {
            GeneralRequestTypeModel generalRequestType;

            // An id loads the stored type for editing; no id gives an empty model for creation.
            if (id.HasValue)
            {
                var response = await _apiWfService.GetGeneralRequestType(id.Value);

                generalRequestType = response.Response;

            }
            else
            {
                generalRequestType = new GeneralRequestTypeModel();
            }

            // Ajax requests get the partial for a popup form; direct navigation gets the full
            // view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(generalRequestType);
            }
            return View(generalRequestType);

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3340 })]
        public async Task<ActionResult> Save(GeneralRequestTypeModel generalRequestType)
        {
            try
            {

                if (!ModelState.IsValid)
                {
                    return Json(new g<bool, string>(false, GetModelError()));
                }

                WebApiResponse<GeneralRequestTypeModel> result;

                // A GeneralRequestTypeCode selects edit of that type; none selects add.
                if (generalRequestType.GeneralRequestTypeCode.HasValue)
                {
                    result = await _apiWfService.EditGeneralRequestType(generalRequestType,
                        generalRequestType.GeneralRequestTypeCode.GetValueOrDefault());
                }
                else
                {
                    result = await _apiWfService.AddGeneralRequestType(generalRequestType);

                }

                // The API reports this case with the literal key "priorityExist", which is looked
                // up in CommonRes for display; other failures go through ResponseFailedMessage
                // with the API's status code.
                if (!result.IsSucceded && result.Message == "priorityExist")
                    return Json(new g<bool, string>(false, ResourceMessage<CommonRes>(result.Message)),
                        JsonRequestBehavior.AllowGet);

                return result.IsSucceded
                    ? Json(new g<bool, string>(true, ValidationMessageRes.SaveSuccess))
                    : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);


            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception,
                    "Save  General Request Type Error", false);
            }
            // Reached only after an exception was caught and logged, since every path inside the
            // try returns.
            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3339 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {

                var result = await _apiWfService.RemoveGeneralRequestType(id);

                // Failure keys here are resolved against OrganizationCategoryRes, not CommonRes as
                // in Save.
                return result.IsSucceded
                    ? Json(new g<bool, string>(true, ValidationMessageRes.DeleteSuccess))
                    : ResponseFailedMessage<OrganizationCategoryRes>(result.Message, result.StatusCode);

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception,
                    "Delete General Request Type  Error", false);
            }
            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));

        }



        #endregion

        public async Task<JsonResult> GetGeneralRequestTypeTrack()
        {
            // Projects each type with a track into a LookUpModel for dropdowns; a null
            // GeneralRequestTypeCode becomes 0.
            var requestType = (await _apiWfService.GetRequestTypeTrack()).Response.Select(s => new LookUpModel()
            {
                LookUpCode = s.GeneralRequestTypeCode.GetValueOrDefault(),
                Name = s.Name,
                Arabic_Name = s.Arabic_Name,
            }).ToList();
            return Json(requestType, JsonRequestBehavior.AllowGet);
        }
        public async Task<JsonResult> GetGeneralRequestType(int? requestId)
        {
            var result = new WebApiResponse<IList<GeneralRequestTypeModel>>();
            // Only whether requestId has a value matters: with one, all types are loaded; without
            // one, only active types.
            if (requestId.HasValue)
            {
                result = await _apiWfService.GetGeneralRequestType();
            }
            else
            {
                result = await _apiWfService.GetGeneralRequestTypeActive();
            }


            IList<GeneralRequestTypeModel> listGeneralRequestType = result.Response;

            return Json(listGeneralRequestType, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetGeneralRequestTypeActive()
        {
            IList<GeneralRequestTypeModel> listGeneralRequestTypeActive = (await _apiWfService.GetGeneralRequestTypeActive()).Response;

            return Json(listGeneralRequestTypeActive, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetGeneralRequestTypeByCategory(int? generalRequestTypeCategoryCode)
        {

            // With no category the active list is returned, the same list
            // GetGeneralRequestTypeActive gives.
            if (!generalRequestTypeCategoryCode.HasValue)
            {
                IList<GeneralRequestTypeModel> generalRequestTypeModels1 = (await _apiWfService.GetGeneralRequestTypeActive()).Response;

                return Json(generalRequestTypeModels1, JsonRequestBehavior.AllowGet);
            }

            IList<GeneralRequestTypeModel> generalRequestTypeModels = (await _apiWfService.GetGeneralRequestTypeByCategory(generalRequestTypeCategoryCode.GetValueOrDefault())).Response;

            return Json(generalRequestTypeModels, JsonRequestBehavior.AllowGet);
        }
    }
}
