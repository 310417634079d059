/*
 * Serves the salary-advance signature screens of the workflow area. Index loads the request type's
 * comment-mandatory flags for the list page, and SalaryAdvanceRequestSignature_Read feeds its grid
 * with the current user's signatures. The GET Save decrypts the signature and request ids and
 * builds a form with request, step and employee details. The POST Save submits a batch of
 * decisions one at a time. Every call goes through the shared IApiWorkFlowService, whose
 * integration header the constructor fixes to the salary-advance request type.
 */
namespace ERPWeb.Areas.WorkFlow.Controllers
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Web.Mvc;
	using Kendo.Mvc.UI;
	using Models.Base;
	using Models.Base.Resources;
	using Models.WorkFlow;
	using Models.WorkFlow.ApiDto;
	using DALTATOArchitectureBase.Paging;
	using BLL.Base;
	using DAL.Base45;
	using Helper;
	using DALTATO.Integration.Dto;
	using System.Threading.Tasks;

	public class SalaryAdvanceRequestSignatureController : WorkFlowBaseController
	{
		#region Attributes

		readonly IApiWorkFlowService _apiWorkFlowService;

		/// <summary>
		/// Held in TempData and read with Peek, which does not mark the entry for removal, so the
		/// value survives later requests. It reads as false when absent, and Index resets it to
		/// false on each visit.
		/// </summary>
		bool SalaryAdvanceRequestTrackIsOrdered
		{
			get => (bool?)TempData.Peek(nameof(SalaryAdvanceRequestTrackIsOrdered)) ?? false;
			set => TempData[nameof(SalaryAdvanceRequestTrackIsOrdered)] = value;
		}

		const RequestType RequestTypeEnum = RequestType.Salary_Advance;
		const int RequestTypeInt = (int) RequestTypeEnum;
		#endregion

		#region Constructor
		public SalaryAdvanceRequestSignatureController(IApiWorkFlowService apiWFService)
		{
			_apiWorkFlowService = apiWFService;
			// Later API calls from this controller carry this header, which identifies the
			// salary-advance request type.
			_apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
		}
		#endregion

		#region MainFunctions
		[Audit]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15524 })]
		public async Task<ActionResult> Index(int? requestId)
		{
			var apiResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
			// A null response renders the view with ApiResponseFailure as its model instead of the
			// list page.
			if (apiResponse == null)
				return View(ApiResponseFailure);
			var requestTypeModel = apiResponse.Response;
			ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
			ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
			SalaryAdvanceRequestTrackIsOrdered = false;
			if (requestId.HasValue)
				ViewBag.RequestId = requestId;

			return View();
		}

		[DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15524 })]
		public async Task<ActionResult> SalaryAdvanceRequestSignature_Read([DataSourceRequest] DataSourceRequest request,
			RequestSearch searchModel)
		{
			// User and request type are overwritten server-side, so whatever the client sends, the
			// grid only lists this user's salary-advance signatures.
			searchModel.SrchUserId = CurrentUser.UserCode;
			searchModel.SrchRequestType = RequestTypeInt;
			searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
			var apiResponse = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
			var pagingResult = apiResponse.Response;
			// A null Response becomes an empty paging result, so the grid receives an empty data
			// set.
			pagingResult ??= new PagingResult<ApiMasterRequestsSignatureModel>();
			return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
		}

		[DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15525 })]
		public async Task<ActionResult> Save(string strId, string strRequestId)
		{
			var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
			var requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
			var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

			var apiResponse = await _apiWorkFlowService.GetSalaryAdvanceRequest(requestId);
			var prepareForAbsenceSignatureSaveModel = apiResponse.Response;
			var masterRequestModel = prepareForAbsenceSignatureSaveModel.MasterRequest;
			ViewBag.RequestModel = masterRequestModel;
			ViewBag.SignatureRefusedComentMandatory = prepareForAbsenceSignatureSaveModel.SignatureRefusedCommentMandatory;
			ViewBag.SignatureApprovedCommentMandatory = prepareForAbsenceSignatureSaveModel.SignatureApprovedCommentMandatory;

			ViewBag.FollowRequestSalaryAdvance = prepareForAbsenceSignatureSaveModel.FollowRequestSalaryAdvance;
			ViewBag.PreviousMasterRequestsSignatureFiles = prepareForAbsenceSignatureSaveModel.MasterRequestsSignatureFiles;

			// The step comes from the signature row whose code equals the decrypted id; if no row
			// matches, the step is 0.
			model.StepNumber = masterRequestModel.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id)?.StepNumber ?? 0;
			ViewBag.TrackIsOrdered = masterRequestModel.TrackCodeNavigation.IsOrdered;
			// For example, three signature rows and step 3 give true. An unmatched id (step 0)
			// gives false unless the signature list is empty.
			ViewBag.IsLastStepNumber = masterRequestModel.WfMasterRequestsSignatures.Count == model.StepNumber;

			var employeeInfo = prepareForAbsenceSignatureSaveModel.EmployeeInfoNavigations;
			employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
			ViewBag.EmployeeModel = employeeInfo;
			return View(model);
		}

		[HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15526 })]
		[JsonFilter(Param = nameof(lstRequestSignatureModel), JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
		public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
		{
			var strMessage = string.Empty;
			var anyException = false;
			var anySuccess = false;

			var requestTypeData = DapperDataLayer
				.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}")
				.FirstOrDefault();

			// A single undecided item (Approved == 0) rejects the whole batch before anything is
			// saved.
			if (lstRequestSignatureModel.Any(p => p.Approved == 0))
				return Json(new { IsSucceded = false, Notification = ValidationMessageRes.SelectAnotherOption });
			foreach (var item in lstRequestSignatureModel)
			{
				try
				{
					// The clock is read per item, so each signature is stamped with its own
					// client-local Gregorian date and matching Hijri date.
					var currentClientDateTime = GetClientDateTime(DateTime.UtcNow);
					item.SetFactorBeforeSaveSig(currentClientDateTime, DateUtilities.ConvertDateToHijri(currentClientDateTime), CurrentUser.UserCode, RequestTypeInt);
					var saveResult = await _apiWorkFlowService.SaveSignature(item);
					var masterRequestSignatureCode = saveResult.Response;

					// A failed save only raises a flag; the loop continues with the remaining
					// items.
					if (!saveResult.IsSucceded)
					{
						anyException = true;
					}
					else
					{
						anySuccess = true;
					}
				}
				catch (Exception exception)
				{
					// Exceptions are logged and counted like failed saves, so one bad row does not
					// stop the rest.
					anyException = true;
					LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save Salary Advance  Request Signature Error");
				}
			}

			// The batch fails only when nothing succeeded. Otherwise the hub is started, and
			// partial failure changes only the message. An empty list sets neither flag and so
			// takes the success branch.
			if (anyException && !anySuccess)
			{
				return Json(new { IsSucceded = false, Notification = ValidationMessageRes.SaveFailed });
			}
			else
			{
				StartWorkFlowHub((RequestType)RequestTypeInt);
				if (anyException)
					return Json(new { IsSucceded = true, Notification = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
				else
					return Json(new { IsSucceded = true, Notification = ValidationMessageRes.SaveSuccessWithSendingEmail });
			}
		}

		/// <summary>
		/// The id is passed straight to GetMasterRequestsSignatures, and its Response becomes the
		/// partial view's model.
		/// </summary>
		public async Task<ActionResult> RequestSignaturesStatus(int id)
		{
			var apiResponse = await _apiWorkFlowService.GetMasterRequestsSignatures(id);
			var masterRequestsSignatures = apiResponse.Response;
			return PartialView("_RequestSignaturesStatus", masterRequestsSignatures);
		}
		#endregion
	}
}
