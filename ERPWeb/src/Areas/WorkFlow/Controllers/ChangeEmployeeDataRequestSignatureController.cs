/*
 * Serves the signing screens for change-employee-data requests. Index reads the request type's
 * comment-mandatory flags for the list page, and the Read action fills its grid with the signed-in
 * user's signatures. The GET Save builds the signing form for one decrypted signature id, and the
 * POST Save submits a batch of decisions and merges the per-row outcomes into one status and
 * message. Workflow data is fetched through the injected service, whose integration header is set
 * in the constructor so later calls carry this request type.
 */
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using static DALTATOWeb.Helper.SecurityEnum;
using Resources = Models.Base.Resources;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
	/// <summary>
	/// This page represents request signature for Change Employee Data Request 
	/// </summary>
	public class ChangeEmployeeDataRequestSignatureController : WorkFlowBaseController
	{
		/// <summary>
		/// Fixes the request type that every service query in this controller filters on.
		/// </summary>
		private const RequestType RequestTypeEnum = RequestType.ChangeEmployeeDataRequest;
		private const int RequestTypeInt = (int)RequestTypeEnum;
		private readonly IApiWorkFlowService _apiWorkFlowService;
		
		public ChangeEmployeeDataRequestSignatureController(IApiWorkFlowService apiWFService)
		{
			_apiWorkFlowService = apiWFService;
			// Sets the header once per controller instance, before any action runs, so every later
			// call through this service instance is tagged with this request type.
			_apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
		}

		#region Views

		/// <summary>
		/// This view represents Employee Requests List.
		/// </summary>
		[Audit]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15040 })]
		public async Task<ActionResult> Index()
		{
			// The null-conditional means that either a null reply or a reply without a payload
			// falls through to the failure view.
			var apiRequestType = (await _apiWorkFlowService.GetRequestType(RequestTypeInt))?.Response;
			if (apiRequestType == null)
			{
				return View(ApiResponseFailure);
			}

			ViewBag.SignatureRefusedComentMandatory = apiRequestType.SignatureRefusedComentMandatory;
			ViewBag.SignatureApprovedCommentMandatory = apiRequestType.SignatureApprovedCommentMandatory;

			return View();
		}

		/// <summary>
		/// This method use to get all requests to display in grid.
		/// </summary>
		/// <param name="request">Request details like, page size and current page</param>
		/// <param name="searchModel">Selected filters (if any)</param>
		/// <param name="isSearch">This param to if this method call from search or not.</param>
		public async Task<ActionResult> ChangeEmployeeDataRequestSignature_Read([DataSourceRequest] DataSourceRequest request,
			RequestSearch searchModel, bool? isSearch)
		{
			// Both filters are set on the server, overwriting whatever the client posted, so the
			// grid only lists the current user's signatures of this request type.
			searchModel.SrchUserId = CurrentUser.UserCode;
			searchModel.SrchRequestType = RequestTypeInt;

			// Convert to PagingRequest format.
			searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

			var response = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
			var pagingResult = response?.Response;

			// A null reply becomes an empty paging result, so the grid receives an empty page
			// rather than a failed conversion.
			if (response == null)
			{
				pagingResult = new PagingResult<ApiMasterRequestsSignatureModel>();
			}

			var gridModel = ConvertPagingResultToDataSourceResult(pagingResult);
			return Json(gridModel, JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// View represents save signature.
		/// </summary>
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15042, 15041 })]
		public async Task<ActionResult> Save(string strId, string strRequestId)
		{
			// Both ids arrive encrypted in the URL; Convert.ToInt32 throws if the decrypted text
			// is not an integer.
			var egReqSignId = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strId));
			var egReqId = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strRequestId));

			var model = ApiMasterRequestsSignatureModel.CreateFactory(egReqSignId, egReqId);

			var request = (await _apiWorkFlowService.GetChangeEmployeeDataRequest(egReqId))?.Response;

			// Finds the signature row whose code matches the decrypted signature id; if none
			// matches, the step number falls back to 0.
			var stepNumber = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == egReqSignId);

			model.StepNumber = stepNumber?.StepNumber ?? 0;

			// To indicate that we shouldn't display first and next step in grid.
			ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

			ViewBag.RequestModel = request;

			// GetValueOrDefault passes 0 when the request has no employee code.
			var employeeInfo = (await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault()))?.Response;
			employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
			ViewBag.EmployeeModel = employeeInfo;

			// The employee data types are passed to the view alongside the request and the
			// employee.
			var employeeDataType = (await _apiWorkFlowService.GetEmployeeDataType()).Response;
			ViewBag.EmployeeDataType = employeeDataType;

			var requestType = (await _apiWorkFlowService.GetRequestType(RequestTypeInt))
				?.Response;

			// The same mandatory-comment flags as Index are given to the form.
			ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
			ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;

			// Ajax calls get only the partial markup, for example when the form opens in a popup;
			// other calls get the full page.
			if (Request.IsAjaxRequest())
			{
				return PartialView(model);
			}

			return View(model);
		}

		/// <summary>
		/// This method use to save signature before change request status
		/// </summary>
		/// <param name="lstRequestSignatureModel">List of signatures</param>
		/// <returns></returns>
		[HttpPost]
		[JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15042 })]
		public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
		{
			bool anyException = false;
			bool anySuccess = false;
			string message = string.Empty;
			bool status = false;
			var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
			// Approved equal to 0 means no decision was picked. One such row rejects the whole
			// batch before anything is saved, so a batch of three with one undecided row saves
			// nothing.
			if (lstRequestSignatureModel.Any(p => p.Approved == 0))
			{
				return Json(new { Status = false, Message = Resources.ValidationMessageRes.SelectAnotherOption });
			}
			foreach (var item in lstRequestSignatureModel)
			{
				try
				{
					// The client date is taken per item, so each row is stamped when it is saved.
					var cDate = GetClientDateTime(DateTime.UtcNow);

					// Stamps the Gregorian and Hijri client dates, the signer and the request type
					// on the item before it is sent.
					item.SetFactorBeforeSaveSig(cDate, Helper.DateUtilities.ConvertDateToHijri(cDate, 0),
						CurrentUser.UserCode, RequestTypeInt);

					var response = await _apiWorkFlowService.SaveSignature(item);
					int signatureRowsAffected = response.Response;
					status = response.IsSucceded;

					if (status)
					{
						anySuccess = true;
						var request = (await _apiWorkFlowService.GetChangeEmployeeDataRequest(item.MasterRequestCode))
							?.Response;
					}

					if (!status)
					{
						anyException = true;
					}
				}
				catch (Exception ex)
				{
					// A failure is logged and the loop moves on, so the remaining rows are still
					// saved.
					anyException = true;
					BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Change Employee Data Request Signature Error", false);
				}
			}


			// With one row, any failure returns failure. With three rows, where one fails and two
			// succeed, the result is success with the partial-error message. If all three fail,
			// anySuccess stays false and the result is failure.
			if (anyException && (lstRequestSignatureModel.Count == 1 || !anySuccess))
				return Json(new { Status = false, Message = string.IsNullOrEmpty(message) ? Resources.ValidationMessageRes.SaveFailed : message });
			else if (anyException)
				return Json(new { Status = true, Message = Resources.ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
			else
				return Json(new { Status = true, Message = Resources.ValidationMessageRes.SaveSuccessWithSendingEmail });
		}
		#endregion
	}
}
