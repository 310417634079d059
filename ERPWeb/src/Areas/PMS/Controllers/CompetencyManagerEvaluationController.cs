/*
 * Backs the screens where competency manager evaluators are set up: each action calls
 * IApiPerformanceSystemService and turns the reply into a view, a Kendo grid result or a JSON
 * tuple. GetCompetencyManagerEvaluation saves the caller's canEdit flag in TempData through
 * CanEdit. GetListCompetencyManagerUsers_Read and GetCompetencyManagerUserEmployees_Read later
 * read that flag back, so the partial must be loaded first or their rows come back read-only. Save
 * and delete actions reply with a (success, message) tuple, or with ResponseFailedMessage when the
 * API reports failure. The actions in the New region are keyed by appraisal setting detail code
 * and mark employee rows editable without reading the stored flag.
 */
using BLL.Base;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR.Json;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.PMS.PerformanceSystem;
using Newtonsoft.Json;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using static Models.PMS.PerformanceSystem.AppraisalSettingMasterModel;
using static Models.PMS.PerformanceSystem.CompetencyTypeSettingModel;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class CompetencyManagerEvaluationController : BaseController
    {
        private readonly IApiPerformanceSystemService _apiService;
        /// <summary>
        /// Peek reads the TempData entry without marking it for removal, so the flag outlives the
        /// request that set it and persists until overwritten; when it was never set, the null
        /// falls back to false.
        /// </summary>
        private bool CanEdit
        {
            get { return (bool)(TempData.Peek("CanEdit") ?? false); }
            set { TempData["CanEdit"] = value; }
        }
        public CompetencyManagerEvaluationController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityIdsEnum.PMS_CompetencySettings_CompetencyManagerEvaluation })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }


        #region Evaluator Setting
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityIdsEnum.PMS_CompetencySettings_CompetencyManagerEvaluation })]
        public async Task<ActionResult> GetCompetencyManagerEvaluation(int competencyTypeSettingDetailCode, bool canEdit)
        {
            var res = await _apiService.GetCompetencyManagerEvaluation(competencyTypeSettingDetailCode);
            var model = res.Response;

            if (model != null)
            {

                // The flag is stored before the children are stamped, so the later grid reads that
                // Peek it see the same value as this partial.
                CanEdit = canEdit;
                model.CanEdit = CanEdit;

                // Each child list and the single user get the same flag, so the view can enable or
                // disable editing row by row; null lists are simply skipped.
                if (model.CompetencyManagerHierarchies != null)
                {
                    model.CompetencyManagerHierarchies.ForEach(item =>
                    {
                        item.CanEdit = CanEdit;
                    });

                }

                if (model.CompetencyManagerUsers != null)
                {
                    model.CompetencyManagerUsers.ForEach(item =>
                    {
                        item.CanEdit = CanEdit;
                    });
                }

                if (model.CompetencyManagerUser != null)
                {
                    model.CompetencyManagerUser.CanEdit = CanEdit;
                }
                ViewBag.CanEdit = CanEdit;
                // The requested code is written onto the returned model so later posts from the
                // partial carry it.
                model.CompetencyTypeSettingDetailCode = competencyTypeSettingDetailCode;
            }

            // The user list is loaded even when the API returned no model; in that case the
            // partial gets a null model, and neither CanEdit nor ViewBag.CanEdit is set.
            var resUsers = await _apiService.GetSecurityUserList();
            ViewBag.Users = resUsers.Response;
            return PartialView("~/Areas/PMS/Views/CompetencySetting/_CompetencyIndicatorsManagerEvaluatorType.cshtml", model);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityIdsEnum.PMS_CompetencySettings_SaveCompetencyManagerEvaluation })]
        public async Task<ActionResult> SaveCompetencyManagerEvaluation(CompetencyManagerEvaluationAddModel competencyManagerEvaluation)
        {

            try
            {
                var res = await _apiService.SaveCompetencyManagerEvaluation(competencyManagerEvaluation);

                // Success returns Tuple(true, save message), which serializes as Item1/Item2; API
                // failure passes the API's own message and status code to ResponseFailedMessage.
                return res.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess))
                         : ResponseFailedMessage(res.Message, res.StatusCode);

            }
            catch (Exception ex)
            {
                // logging
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Goal Type Error");

            }

            // Reached only after a caught exception, because the try block returns on both success
            // and failure.
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));



        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityIdsEnum.PMS_CompetencySettings_SaveCompetencyManagerEvaluation })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // CompetencyManagerUsers
                var res = await _apiService.RemoveCompetencyManagerUser(id);

                // Same reply shape as the save action, with the delete message on success.
                return res.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.DeleteSuccess))
                         : ResponseFailedMessage(res.Message, res.StatusCode);

            }
            catch (Exception ex)
            {
                // logging
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete  Competency Manager User Error");

            }

            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));



        }

        #endregion

        #region Manager Users
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityIdsEnum.PMS_CompetencySettings_CompetencyManagerEvaluation })]
        public async Task<ActionResult> GetListCompetencyManagerUsers_Read([DataSourceRequest] DataSourceRequest request, int competencyTypeSettingDetailCode)
        {
            var res = await _apiService.GetListCompetencyManagerUsers(competencyTypeSettingDetailCode);
            var items = res.Response;
            // A null API reply becomes an empty list, so ToDataSourceResult always has a list to
            // page; the null check that follows therefore always passes.
            if (items == null)
            {
                items = new List<CompetencyManagerUserListModel>();
            }

            if (items != null)
            {
                items.ForEach(item =>
                {
                    // CanEdit comes from TempData, that is, from the last
                    // GetCompetencyManagerEvaluation call; if that call never ran, every row is
                    // false.
                    item.CanEdit = CanEdit;
                });
            }
            // ToDataSourceResult applies the grid's paging, sorting and filtering from the
            // request; AllowGet lets the grid read with GET.
            return Json(items.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityIdsEnum.PMS_CompetencySettings_CompetencyManagerEvaluation })]
        public async Task<ActionResult> GetCompetencyManagerUserEmployees_Read([DataSourceRequest] DataSourceRequest request, int competencyTypeSettingDetailCode, int? competencyManagerUserCode)
        {
            // A null competencyManagerUserCode is passed on unchanged to the API.
            var res = await _apiService.GetCompetencyManagerUserEmployees(competencyTypeSettingDetailCode, competencyManagerUserCode);
            var items = res.Response;
            if (items == null)
            {
                items = new List<CompetencyManagerUserEmployeeListModel>();
            }

            if (items != null)
            {
                items.ForEach(item =>
                {
                    item.CanEdit = CanEdit;
                });
            }

            return Json(items.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region New

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityIdsEnum.PMS_CompetencySettings_CompetencyManagerEvaluation })]
        public async Task<ActionResult> EvaluatorSetting(string strAppraisalSettingDetailCode)
        {
            // The code arrives as a string and is converted by GetDecryptedParam before it is used
            // for the model and the API call.
            var appraisalSettingDetailCode = GetDecryptedParam(strAppraisalSettingDetailCode);

            var model = new AppraisalSettingManagerEvaluationModel();
            model.AppraisalSettingDetailCode = appraisalSettingDetailCode;
            var competencySetting = await _apiService.GetCompetencySetting(appraisalSettingDetailCode);

            // SubEvaluationName and ViewBag.Users are filled only when the competency setting
            // exists; otherwise the view gets a model holding just the code and no user list.
            if (competencySetting.Response != null)
            {
                model.SubEvaluationName = competencySetting.Response.SubEvaluationName;

                var res = await _apiService.GetSecurityUserList();
                ViewBag.Users = res.Response;
                return View(model);
            }





            return View(model);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityIdsEnum.PMS_CompetencySettings_CompetencyManagerEvaluation })]
        public async Task<ActionResult> GetAppraisalSettingManagerUserEmployees_Read([DataSourceRequest] DataSourceRequest request, int appraisalSettingDetailCode, int? competencyManagerUserCode)
        {
            var res = await _apiService.GetAppraisalSettingManagerUserEmployees(appraisalSettingDetailCode, competencyManagerUserCode);
            var items = res.Response;
            if (items == null)
            {
                items = new List<CompetencyManagerUserEmployeeListModel>();
            }

            if (items != null)
            {
                items.ForEach(item =>
                {
                    // Unlike GetCompetencyManagerUserEmployees_Read, this read ignores the
                    // TempData flag and makes every row editable.
                    item.CanEdit = true;
                });
            }
            return Json(items.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }



        [HttpPost]

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityIdsEnum.PMS_CompetencySettings_SaveCompetencyManagerEvaluation })]
        public async Task<ActionResult> SaveEvaluatorSetting(AppraisalSettingManagerEvaluationModel model)
        {

            try
            {
                // The whole model is sent in one call; the reply follows the same tuple pattern as
                // the other saves.
                var res = await _apiService.SaveAllCompetencyManagerEvaluation(model);

                return res.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess))
                         : ResponseFailedMessage(res.Message, res.StatusCode);

            }
            catch (Exception ex)
            {
                // logging
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Goal Type Error");

            }

            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));



        }

        #endregion

        #region IndicatorsEvaluationType
        /// <summary>
        /// The appraisal setting detail code reaches the partial only through ViewBag, along with
        /// the evaluation type and degree lists the partial's inputs use.
        /// </summary>
        public async Task<ActionResult> IndexCompetencyManagerIndicatorsEvaluationType(int appraisalSettingDetailCode)
        {
            ViewBag.appraisalSettingDetailCode = appraisalSettingDetailCode;

            var evaluationTypesResp = await _apiService.GetEvaluationTypes();
            ViewBag.EvaluationTypes = evaluationTypesResp.Response;

            var degressRes = await _apiService.GetDegrees();
            ViewBag.Degrees = degressRes.Response;

            return PartialView("_IndexCompetencyManagerIndicatorsEvaluationType");


        }



        /// <summary>
        /// The JsonFilter attribute names the parameter and the list type that the posted JSON is
        /// bound to, so its Param must match the method parameter's name.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityIdsEnum.PMS_CompetencySettings_SaveCompetencyManagerEvaluation })]
        [JsonFilter(Param = "CompetencyManagerEvaluationSettingDetailList", JsonDataType = typeof(List<CompetencyTypeSettingManagerDetailModel>))]
        [HttpPost]

        public async Task<ActionResult> SaveCompetencyManagerEvaluationSettingDetail(List<CompetencyTypeSettingManagerDetailModel> CompetencyManagerEvaluationSettingDetailList)
        {

            try
            {

                var res = await _apiService.SaveCompetencyManagerEvaluationSettingDetail(CompetencyManagerEvaluationSettingDetailList);

                return res.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess))
                         : ResponseFailedMessage(res.Message, res.StatusCode);

            }
            catch (Exception ex)
            {
                // logging
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Competency Type Setting Detail Error");

            }

            // Reached only when the API call threw; the exception is logged and a general error
            // tuple is returned.
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        #endregion
    }
}
