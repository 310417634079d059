/*
 * Serves the keeping-type screen through the workflow API service: a grid read, an add/edit form,
 * JSON save and delete, and a client-cached list. The form GET loads a model when an id is given,
 * otherwise it starts an empty one. The POST validates, then edits when KeepingTypeCode has a
 * value and adds otherwise. Exceptions from save and delete are logged and turned into a
 * general-error reply.
 */
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.Common;
using Models.BasicData.Resources;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class KeepingTypeController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;

        public KeepingTypeController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3354 })]
        [Audit]
        public ActionResult Index()
        {
          
            return View();
        }

        #region---Grid Actions---
        //Read Data
        public async Task<ActionResult> KeepingType_Read([DataSourceRequest] DataSourceRequest request,
            QuickSearchModel search)
        {     
            var result = await _apiWorkFlowService.KeepingType_Read(search);

            // A null Response is replaced by an empty list, so the grid shows no rows.
            var keepingTypes = result.Response ?? new System.Collections.Generic.List<KeepingTypesModel>();
            
                 return Json(keepingTypes.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region---Form Actions---

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3355, 3356 })]
        public async Task<ActionResult> Save(int? id)
        {
            KeepingTypesModel model;

            // Only a supplied id loads a stored record. Otherwise an empty model is shown, and its
            // save becomes an add.
            if (id.HasValue)
            {
                var ApiResult = await _apiWorkFlowService.GetKeepingType(id.Value);
                model = ApiResult.Response;
            }
            else
            {
                model = new KeepingTypesModel();
            }

            // AJAX requests get a partial view for embedding, and others get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3358 })]
        public async Task<ActionResult> Save(KeepingTypesModel model)
        {
            // Validation runs before the try, so invalid input returns its errors without any API
            // call.
            if (!ModelState.IsValid)
            {
                return Json(new g<bool, string>(false, GetModelError()));
            }

            try
            {
                DALTATO.Integration.Dto.WebApiResponse<KeepingTypesModel> result;
                if (model.KeepingTypeCode.HasValue)
                {
                    // The code has been checked for a value, so GetValueOrDefault yields the real
                    // key here.
                    result = await _apiWorkFlowService.EditKeepingType(model, model.KeepingTypeCode.GetValueOrDefault());
                }
                else
                {
                    result = await _apiWorkFlowService.AddKeepingType(model);
                }

                // The "priorityExist" message is treated as a resource key and translated through
                // CommonRes.
                if (!result.IsSucceded && result.Message == "priorityExist")
                    return Json(new g<bool, string>(false, ResourceMessage<CommonRes>(result.Message)),
                        JsonRequestBehavior.AllowGet);

                // Other failures go to ResponseFailedMessage with the API message and status code.
                return result.IsSucceded
                    ? Json(new g<bool, string>(true, ValidationMessageRes.SaveSuccess))
                    : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);


            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Save Keeping Types  Error", false);
            }

            // This is reached only when an exception was caught and logged, since the try returns
            // on every path.
            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3357 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiWorkFlowService.RemoveKeepingType(id);

                // Failure text for delete is resolved against OrganizationCategoryRes.
                return result.IsSucceded
                    ? Json(new g<bool, string>(true, ValidationMessageRes.DeleteSuccess))
                    : ResponseFailedMessage<OrganizationCategoryRes>(result.Message, result.StatusCode);

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Remove Keeping Type  Error", false);
            }

            return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
        }
        #endregion

        /// <summary>
        /// The browser caches this list for 60 seconds, so changes may not appear there until the
        /// cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetKeepingTypes()
        {
            var ApiResult = (await _apiWorkFlowService.GetKeepingTypeList()).Response;

            return Json(ApiResult, JsonRequestBehavior.AllowGet);
        }
    }
}
