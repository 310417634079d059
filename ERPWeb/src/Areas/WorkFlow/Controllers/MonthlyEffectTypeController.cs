/*
 * Manages monthly effect types: an index page preloaded with salary bands and factor types, a
 * grid, an add/edit form, save and delete, and JSON lookups filtered by request type. Every call
 * goes through the workflow API service. Unlike the other grids, the read here fetches the full
 * list and lets Kendo page, sort and filter it in memory. Save replaces the API's message with
 * generic text, while Delete passes the API message through when there is one.
 */
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Common;
using Models.Personal;
using Models.Recruitment.Resources;
using Models.WorkFlow;
using DALTATO.Integration.Interface;
using DALTATOArchitectureBase.Paging;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MonthlyEffectTypeController : BaseController
    {
        /// <summary>
        /// Workflow API service shared by every action.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;

        public MonthlyEffectTypeController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.ViewMonthlyEffectType })]
        public async Task<ActionResult> Index()
        {
            // Factor types and salary bands come from one call. Each band becomes a lookup labeled
            // "code - name" in the current language; for example, band B2 on an Arabic page shows
            // "B2 - " followed by its Arabic name.
            var jobGrades = (await _apiWfService.GetFactorTypeAndBandSalary()).Response;
            ViewBag.AllBandSalary = jobGrades.BandSalary.Select(p => new LookupModel()
            {
                LookupCode = p.BandCode,
                LookupName = p.BandCode + " - " + (CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name)
            });

            ViewBag.FactorTypes = jobGrades.FactorType;
            return View();
        }


        /// <summary>
        /// Only the quick search reaches the API. ToDataSourceResult then applies the grid's
        /// paging, sorting and filtering to the returned list in memory.
        /// </summary>
        public async Task<ActionResult> MonthlyEffectType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            var result = (await _apiWfService.GetMonthlyEffectType_Read(search))
                                              .Response;
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.AddMonthlyEffectType, (int)PrivilegeIDs.EditMonthlyEffectType })]
        public async Task<ActionResult> Save(int? id)
        {
            Models.WorkFlow.MonthlyEffectTypeApiModel model;
            if (id != null)
            {
                model = (await _apiWfService.GetMonthlyEffectType(id ?? 0)).Response;
            }
            else
            {
                model = new Models.WorkFlow.MonthlyEffectTypeApiModel();
            }

            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.SaveMonthlyEffectType })]
        public async Task<ActionResult> Save(MonthlyEffectTypeApiModel model)
        {
            // Validation runs before the try block, so invalid input returns without any API call.
            if (!ModelState.IsValid)
                return Json(new { status = false, message = GetModelError() });

            try
            {
                bool isSuccessed;
                string message;
                // A non-null MonthlyEffectTypeCode edits that record; null adds a new one.
                if (model.MonthlyEffectTypeCode != null)
                {
                    var result = await _apiWfService.EditMonthlyEffectType(model, model.MonthlyEffectTypeCode);
                    isSuccessed = result.IsSucceded;
                    message = result.Message;
                }
                else
                {
                    var result = await _apiWfService.AddMonthlyEffectType(model);
                    isSuccessed = result.IsSucceded;
                    message = result.Message;
                }
                // Whatever the API said, the client only receives the generic SaveSuccess or
                // SaveFailed text.
                if (isSuccessed)
                {
                    isSuccessed = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    isSuccessed = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { status = isSuccessed, message = message });

            }
            catch (Exception e)
            {
                // Exceptions from either API call are logged and answered with the general error
                // message.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Controller, "Save Monthly Effect  Type Error", false);
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.DeleteMonthlyEffectType })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiWfService.RemoveMonthlyEffectType(id);
                bool isSuccessed = result.IsSucceded;
                string message = result.Message;

                // Unlike Save, the API message is kept when present. The generic DeleteSuccess or
                // DeleteFailed text is used only when it is null or empty.
                if (isSuccessed)
                {
                    isSuccessed = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteSuccess : message;
                }
                else
                {
                    isSuccessed = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteFailed : message;
                }

                return Json(new { status = isSuccessed, message = message });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Controller, "Delete Monthly Effect Type  Error", false);
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }

        }


        /// <summary>
        /// The full list is returned as-is; a null response is serialized as JSON null.
        /// </summary>
        public async Task<JsonResult> GetMonthlyEffectType()
        {
            var result = (await _apiWfService.GetMonthlyEffectType()).Response;

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetMonthlyEffectTypeByRequestType(int requestTypeId)
        {
            var result = (await _apiWfService.GetMonthlyEffectTypeByRequestType(requestTypeId)).Response;
            // A null response becomes an empty list, so callers always receive a JSON array for a
            // request type.
            if(result == null)
                result = new List<Models.WorkFlow.MonthlyEffectTypeApiModel>();

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Each of these lookups passes its API list straight to the client without a null
        /// fallback.
        /// </summary>
        public async Task<JsonResult> GetMonthlyEffectTypeRequest()
        {
            var result = (await _apiWfService.GetMonthlyEffectTypeRequest()).Response;

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetMonthlyEffectTypeRequestWithOutClosing()
        {
            var result = (await _apiWfService.GetMonthlyEffectTypeRequestWithOutClosing()).Response;

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same lookup as GetMonthlyEffectTypeByRequestType with the request type fixed to
        /// WorkingHoursRequest, but without the empty-list fallback.
        /// </summary>
        public async Task<JsonResult> GetMonthlyEffectTypeRequestWorkingHours()
        {
            var result = (await _apiWfService.GetMonthlyEffectTypeByRequestType((int)RequestType.WorkingHoursRequest)).Response;

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the whole factor-type and band payload unchanged, without the band lookup labels
        /// that Index builds.
        /// </summary>
        public async Task<JsonResult> GetAllBandSalaryWithoutFilter()
        {
            var jobGrades = (await _apiWfService.GetFactorTypeAndBandSalary()).Response;

            return Json(jobGrades, JsonRequestBehavior.AllowGet);
        }
    }
}
