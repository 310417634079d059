/*
 * Shows and saves the single recruitment terms-and-conditions record, and lists the approvals of
 * those terms in a Kendo grid. Each action reads or writes through the injected recruitment
 * service.
 */
using BLL.Base;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Models.Base.Resources;
using Models.Common;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class RecruitmentTermAndConditionController : BaseController
    {
        private readonly IApiRecruitmentService _recruitmentService;
        public RecruitmentTermAndConditionController(IApiRecruitmentService recruitmentService)
        {
            _recruitmentService = recruitmentService;
        }
        [Audit]
        public async Task<ActionResult> Index()
        {
            var businessLogic = new BLL.Common.TermAndConditionRepository(ConnectionString, CurrentLanguage);
            var response = await _recruitmentService.GetTermAndCondition();
            TermAndConditionModel model = response.Response;
            // When the service returns no record, the view gets an empty model, so the form still
            // opens and a first save creates the record.
            if (model == null) model = new TermAndConditionModel();

            return View(model);
        }
        /// <summary>
        /// Saving requires privilege 5155, and failed model validation returns its errors as JSON
        /// without calling the service.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 5155 })]
        [HttpPost]
        public async Task<ActionResult> Save(TermAndConditionModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { success = false, msg = GetModelError() });
            try
            {
                // The one record is posted to the same resource whether it is added or edited.
                var response = await _recruitmentService.EditRecruitmentTermAndCondition(model);
                return response.IsSucceded ? Json(new { success = true, msg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // An exception is logged and the client then gets the general error JSON below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Recruitment Term And Condition  Error", false);
            }
            return Json(new { success = false, msg = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Reading approvals requires privilege 5154; the service returns every approval, and
        /// ToDataSourceResult pages and sorts them in memory.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 5154 })]
        public async Task<ActionResult> ApproveTermsAndConditions_Read([DataSourceRequest] DataSourceRequest request)
        {

            var response = await _recruitmentService.GetApproveTermsAndConditions();
            var data = response.Response;
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
