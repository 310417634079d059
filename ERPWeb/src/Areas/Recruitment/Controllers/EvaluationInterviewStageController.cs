/*
 * Manages the evaluation entries attached to a personal interview stage, all through the
 * recruitment API service. Index decrypts the stage code and loads the stage name and parameter
 * types. Two read actions feed Kendo grids with the stage's saved entries and its evaluation
 * parameters. Save (GET) prepares a model for one stage, Save (POST) submits a whole list, and
 * Delete removes one entry; the write actions reply with JSON carrying Success and Message.
 */
using AutoMapper;
using BLL.Base;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Areas.Services;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Recruitment;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers {

	public class EvaluationInterviewStageController : BaseController {
		private readonly ERPWeb.Areas.Recruitment.IServices.IApiRecruitmentService _apiRecruitmentService;
		public EvaluationInterviewStageController(ERPWeb.Areas.Recruitment.IServices.IApiRecruitmentService apiRecruitmentService, BLL.Recruitment.Services.IPersonalInterviewStagesService jobApplyStepsService) {
			_apiRecruitmentService = apiRecruitmentService;
		}

		#region Methods

		[Audit]
		public async Task<ActionResult> Index(string strId) {
			if(!CheckAuthorization(5113))
				return View(UnAuthorized);

			// Starting at 0 makes an empty strId behave like a decrypted 0. The next step turns 0
			// into null, so the view sees null whenever no real stage was given.
			int? PersonalInterviewStageCode = 0;
			if(!string.IsNullOrEmpty(strId))
				PersonalInterviewStageCode = GetDecryptedParam(strId);
			
			PersonalInterviewStageCode =(PersonalInterviewStageCode== 0) ?null:PersonalInterviewStageCode;

			ViewBag.PersonalInterviewStageCode = PersonalInterviewStageCode;
			// GetValueOrDefault turns a null code back into 0, so with no strId the name lookup is
			// asked for stage 0.
			var returnPersonalInterviewStageName = await _apiRecruitmentService.GetPersonalInterviewStageName(PersonalInterviewStageCode.GetValueOrDefault());
			ViewBag.personalInterviewStageName= returnPersonalInterviewStageName.Response;
			var returnParameterTypes = await _apiRecruitmentService.GetParameterTypes();
			ViewBag.ParameterTypes = returnParameterTypes.Response;
			
			return View();

		}
		/// <summary>
		/// The parameter type filter is optional and passed on as null, while the stage code is
		/// required. Kendo then pages, sorts and filters the returned list per the grid's request.
		/// </summary>
		public async Task<ActionResult> EvaluationInterview_Read([DataSourceRequest]DataSourceRequest request,int? parameterTypeCode, int personalInterviewStageCode) {
			var response =(await _apiRecruitmentService.GetEvaluationInterviewStage(parameterTypeCode,personalInterviewStageCode));
			var evaluationInterview =response.Response;
			
			return Json(evaluationInterview.ToDataSourceResult(request),JsonRequestBehavior.AllowGet);
		}
		/// <summary>
		/// Same shape as EvaluationInterview_Read, but calls
		/// GetEvaluationParameterForInterviewStage with the same optional type filter.
		/// </summary>
		public async Task<ActionResult> EvaluationInterviewTemplate_Read([DataSourceRequest]DataSourceRequest request,int? parameterTypeCode, int personalInterviewStageCode) {
			var response = await _apiRecruitmentService.GetEvaluationParameterForInterviewStage(parameterTypeCode, personalInterviewStageCode);
			var evaluationInterview = response.Response;

			return Json(evaluationInterview.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
		}
		
		#endregion

		#region Methods

		[DALTATOPermissionAction(SecurityPrivilegeIDs =new int[]{5114 })]
		public async Task<ActionResult> Save(int id) {
			// The new model carries only the stage code taken from id.
			var model = new EvaluationInterviewStageModel();
			model.PersonalInterviewStageCode = id;

			var returnParameterTypes = await _apiRecruitmentService.GetParameterTypes();
			ViewBag.ParameterTypes = returnParameterTypes.Response;

			if(Request.IsAjaxRequest())
				return PartialView(model);
		
			return View(model);
		}
		[HttpPost]
		[DALTATOPermissionAction(SecurityPrivilegeIDs =new int[]{5115 })]
		[JsonFilter(Param ="lstEvaluationInterviewStage", JsonDataType = typeof(List<EvaluationInterviewStageModel>))]
		public async Task<ActionResult> Save(List<EvaluationInterviewStageModel> lstEvaluationInterviewStage) {

			try {
				var returnValue =(await _apiRecruitmentService.SaveEvaluationInterview(lstEvaluationInterviewStage));
				// A failed API call passes its own message and status code on, instead of the
				// generic error.
				return returnValue.IsSucceded ?
				Json(new {Success = true, Message = ValidationMessageRes.SaveSuccess}): //Success
				ResponseFailedMessage<OrganizationCategoryRes>(returnValue.Message,returnValue.StatusCode); //WebApiResponse Error
			}
			catch(Exception e) {
				// The exception is logged and swallowed; control falls through to the JSON below,
				// so the client still gets Success false.
				LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Evaluation Interview Stage Error", false);
			}
			return Json(new {Success = false,  Message = ValidationMessageRes.GeneralError});//Error
		}
		
		[HttpPost]
		[DALTATOPermissionAction(SecurityPrivilegeIDs =new int[]{5116 })]
		public async Task<ActionResult> Delete(int id) {
			try {
				// Follows the same success, API-failure and exception paths as the batch Save,
				// keyed only by the entry id.
				var returnValue =(await _apiRecruitmentService.RemoveEvaluationInterviewStage(id));
				return returnValue.IsSucceded ?
				Json(new {Success = true, Message = ValidationMessageRes.DeleteSuccess}): //Success
				ResponseFailedMessage<OrganizationCategoryRes>(returnValue.Message,returnValue.StatusCode); //WebApiResponse Error
			}
			catch(Exception e) {
				LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Evaluation Interview Error", false);
			}
			return Json(new {Success = false, Message = ValidationMessageRes.GeneralError});//Error
		}
		
		#endregion
	}
}
