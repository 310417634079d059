/*
 * Backs the close-evaluation screen: a plain index view, a Kendo grid read filtered by appraisal
 * setting, period and sub-evaluation codes, and a POST that sends those three codes to
 * SaveClosedEvaluation. The read needs all three codes. While any is missing it returns an empty
 * grid and makes no service call. Save answers with a JSON success and responseText. It logs a
 * thrown exception and returns the general error text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.PMS.PerformanceSystem;
using DALTATO.Integration.Dto;
using Resources = Models.Base.Resources;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Log = BLL.Base.LogInterface;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class CloseEvaluationController : BaseController
    {

        #region vars and ctor

        /// <summary>
        /// Injected once and used by the read and save actions.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;

        public CloseEvaluationController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }
        #endregion

        #region Index
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26150 })]

        [Audit]
        // GET: Close Evaluation
        public ActionResult Index()
        {
            return View();
        }
        #endregion


        #region open Close Evaluation

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26150 })]

        public async Task<ActionResult> CloseEvaluation_Read([DataSourceRequest] DataSourceRequest request, int? appraisalSettingCode, int? appraisalSettingPeriodCode, int? subEvaluationCode)
        {
            if (!appraisalSettingCode.HasValue || !appraisalSettingPeriodCode.HasValue || !subEvaluationCode.HasValue)
                return Json(new List<CloseEvaluationModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

            // GetValueOrDefault never falls back to 0 here, because the guard above already
            // returned unless all three codes had values.
            var closeEvaluationModelList = (await _apiService.GetCloseEvaluation_Read(appraisalSettingCode.GetValueOrDefault(), appraisalSettingPeriodCode.GetValueOrDefault(), subEvaluationCode.GetValueOrDefault()
                ))
                .Response;

            // A null Response becomes an empty list, so ToDataSourceResult always has a source and
            // the grid shows no rows.
            if (closeEvaluationModelList == null) closeEvaluationModelList = new List<CloseEvaluationModel>();

            // Paging, sorting and filtering from the grid request are applied in memory to the
            // full returned list.
            return Json(closeEvaluationModelList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region save Close Evaluation
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 26151 })]

        public async Task<ActionResult> Save(int appraisalSettingCode, int appraisalSettingPeriodCode, int subEvaluationCode)
        {
            try
            {
                var response = await _apiService.SaveClosedEvaluation(appraisalSettingCode, appraisalSettingPeriodCode, subEvaluationCode);

                return response.IsSucceded ? Json(new { success = true, responseText = Resources.ValidationMessageRes.SaveSuccess })
                            : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (System.Exception ex)
            {
                Log.WriteLog(ex.ToString(), Log.LogCategory.Error, "Save Close Evaluation Error");
            }
            // Reached only when the service call threw; a reported failure already returned above.
            return Json(new { success = false, responseText = Resources.ValidationMessageRes.GeneralError });
        }
        #endregion 
    }
}
