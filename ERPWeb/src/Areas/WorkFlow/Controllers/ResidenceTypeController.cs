/*
 * Maintains the residence type lookup list: an admin page with a grid, an add/edit form and
 * delete, plus JSON list endpoints filtered by editability or track. Every action calls the
 * workflow API service and turns its wrapped reply into a view or {success, message} JSON. An
 * empty service message is replaced with a resource text. Whether a post adds or edits depends on
 * whether the model carries a ResidenceTypeCode.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ResidenceTypeController : BaseController
    {
        private readonly IApiWorkFlowService _apiWFService;

        public ResidenceTypeController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
        }

        #region Actions
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> ResidenceType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The search model goes to the API; Kendo paging and sorting are then applied in
            // memory to the full returned list.
            var residenceTypes = (await _apiWFService.GetResidenceType_Read(search)).Response;
            return Json(residenceTypes.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            // Audit fields use the client's time derived from UTC.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ResidenceTypeModel residenceType;
            // With an id the stored record is loaded and stamped as modified by the current user.
            // Without one, a new model is stamped as created by the current user.
            if (id != null)
            {
                //In Edit Mode Case 
                residenceType = (await _apiWFService.GetResidenceType((int)id)).Response;
                residenceType.ModifiedBy = CurrentUser.UserCode;
                residenceType.ModificationDate = clientDateTime;
            }
            else
            {
                //In Add Mode Case 
                residenceType = new ResidenceTypeModel();
                residenceType.CreationDate = clientDateTime;
                residenceType.CreatedBy = CurrentUser.UserCode;
            }
            // Ajax calls get the form as a partial for a popup; normal navigation gets the full
            // view.
            if (Request.IsAjaxRequest())
                return PartialView(residenceType);
            else
                return View(residenceType);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ResidenceTypeModel residenceType)
        {
            // Model binding validation errors go back as one message before any service call.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                bool savedSuccessfuly;
                string message;
                // A present code marks an existing record and is sent to edit with that code; a
                // null code means add.
                if (residenceType.ResidenceTypeCode != null)
                {
                    var result = await _apiWFService.EditResidenceType(residenceType, (int)residenceType.ResidenceTypeCode);
                    savedSuccessfuly = result.IsSucceded;
                    message = result.Message;
                }
                else
                {
                    // Records added through this form are marked editable.
                    residenceType.IsEditable = true;
                    var result = await _apiWFService.AddResidenceType(residenceType);
                    savedSuccessfuly = result.IsSucceded;
                    message = result.Message;
                }
                // A non-empty service message is kept; only a null or empty one is replaced by the
                // generic text. For example, success with "" gives SaveSuccess, and failure with
                // "" gives SaveFailed.
                if (savedSuccessfuly)
                {
                    savedSuccessfuly = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : message;
                }
                else
                {
                    savedSuccessfuly = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message;
                }
                return Json(new
                {
                    success = savedSuccessfuly,
                    message
                });
            }
            catch (System.Exception exp)
            {
                // The exception is logged, and the client gets the general error below.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Trace, "Save residence Type Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Applies the same message fallback as Save, using the delete texts.
                var result = await _apiWFService.RemoveResidenceType(id);
                bool processedSuccessfuly = result.IsSucceded;
                string message = result.Message;
                if (processedSuccessfuly)
                {
                    processedSuccessfuly = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteSuccess : message;
                }
                else
                {
                    processedSuccessfuly = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteFailed : message;
                }
                return Json(new
                {
                    success = processedSuccessfuly,
                    message
                });
            }
            catch (System.Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Trace, "Delete Residence Type Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The isEditable flag, false by default, is passed to the API as the filter.
        /// </summary>
        public async Task<JsonResult> GetResidenceTypes(bool isEditable = false)
        {
            var result = await _apiWFService.GetResidenceTypeIsEditable(isEditable);
            IList<ResidenceTypeModel> residenceTypes = result.Response;
            return Json(residenceTypes, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The flag defaults to true and is passed to the API unchanged.
        /// </summary>
        public async Task<JsonResult> GetResidenceTypesThatHaveDifferentTrack(bool haveDifferentTrack = true)
        {
            var result = await _apiWFService.GetResidenceTypesThatHaveDifferentTrack(haveDifferentTrack);
            IList<ResidenceTypeModel> residenceTypes = result.Response;
            return Json(residenceTypes, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Always requests types that have a different track and reshapes them into lookup items of
        /// code, Arabic name and name. The code is cast from its nullable type.
        /// </summary>
        public async Task<JsonResult> GetResidenceTypesForTrack()
        {
            var result = await _apiWFService.GetResidenceTypesThatHaveDifferentTrack(true);
            var residenceTypes = result.Response;

            List<LookUpModel> selectList = residenceTypes.Select(x => new LookUpModel()
            {
                LookUpCode = (int)x.ResidenceTypeCode,
                Arabic_Name = x.Arabic_Name,
                Name = x.Name
            }).ToList();
            return Json(selectList, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
