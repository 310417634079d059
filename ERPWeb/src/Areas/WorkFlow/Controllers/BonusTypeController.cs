/*
 * Serves the bonus-type screen: a Kendo grid read, an add/edit form, JSON save and delete actions,
 * and a short-cached list for other screens. Every action hands its work to the workflow API
 * service held in the single field. The form GET loads a model by id or makes an empty one. The
 * form POST validates, then picks edit or add by whether BonusTypeCode is set. Save and Delete log
 * any exception and answer with a general-error JSON, while the read actions let exceptions
 * propagate.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using DALTATO.Integration.Dto;
using BLL.Base;
using Models.WorkFlow;
using Models.Base.Resources;
using Models.Base;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class BonusTypeController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;

        public BonusTypeController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeId.BonusType })]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> BonusType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            var bonusType = (await _apiWorkFlowService.BonusType_Read(search)).Response;
            // A null Response becomes an empty list, so the grid gets zero rows instead of failing
            // on the null.
            if (bonusType == null)
                bonusType = new List<BonusTypeModel>();
            // ToDataSourceResult applies the grid's paging, sorting and filtering in memory over
            // the whole list returned for the quick search.
            return Json(bonusType.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeId.BonusTypeAdd, (int)SecurityPrivilegeId.BonusTypeEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            BonusTypeModel model;
            // Without an id an empty model is shown, which the POST then sends to Add because its
            // BonusTypeCode is not set.
            if (id != null)
            {
                model = (await _apiWorkFlowService.GetBonusType(id)).Response;
            }
            else
            {
                model = new BonusTypeModel();

            }

            // AJAX callers such as a popup form get the view without the layout, and direct
            // navigation gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);

        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3490 })]
        public async Task<ActionResult> Save(BonusTypeModel model)
        {
            try
            {
                // Invalid input returns the model errors without calling the API.
                if (!ModelState.IsValid)
                {
                    return Json(new RetJson(false, GetModelError()));
                }
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<BonusTypeModel> result;
                // A set BonusTypeCode means an existing record, and the same code is passed as the
                // key to edit.
                if (model.BonusTypeCode != null)
                {
                    result = await _apiWorkFlowService.EditBonusType(model, model.BonusTypeCode);
                }
                else
                {
                    result = await _apiWorkFlowService.AddBonusType(model);
                }

                // The "priorityExist" message is a resource key, translated through CommonRes
                // instead of the generic failure handling.
                if (!result.IsSucceded && result.Message== "priorityExist")
                {
                    return Json(new RetJson(false, this.ResourceMessage<CommonRes>(result.Message)), JsonRequestBehavior.AllowGet);

                }

                // Other failures pass the API message and status code to ResponseFailedMessage.
                return result.IsSucceded ? Json(new RetJson(true, ValidationMessageRes.SaveSuccess)) : this.ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception EX)
            {
                LogInterface.WriteLog(EX.ToString(), LogInterface.LogCategory.DB, "Save Bonus Type  Error");
            }
            // This is reached only after a caught exception, because every path inside the try
            // returns.
            return Json(new RetJson(false, ValidationMessageRes.GeneralError));

        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeId.BonusTypeDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiWorkFlowService.RemoveBonusType(id);
                // Failure messages here are looked up in OrganizationCategoryRes.
                return result.IsSucceded ? Json(new RetJson(true, ValidationMessageRes.DeleteSuccess)) : this.ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(result.Message, result.StatusCode);
            }
            catch (Exception EX)
            {
                LogInterface.WriteLog(EX.ToString(), LogInterface.LogCategory.DB, "Delete Bonus Type   Error");
            }
            return Json(new RetJson(false, ValidationMessageRes.GeneralError));

        }
        /// <summary>
        /// The list is cached in the browser for 60 seconds, so a newly saved bonus type can take
        /// up to a minute to appear there.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetBonusTypes()
        {

            var Models = (await _apiWorkFlowService.GetBonusTypeList()).Response;

            return Json(Models, JsonRequestBehavior.AllowGet);


        }

        public async Task<ActionResult> gridPenaltyCategory_Read([DataSourceRequest] DataSourceRequest request, int? bonusTypeCode)
        {
            var bonusTypes = (await _apiWorkFlowService.GetBonusTypePenalty(bonusTypeCode)).Response;
            // The code is passed on as given, null included, to fetch the penalty rows for that
            // bonus type.
            return Json(bonusTypes.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
