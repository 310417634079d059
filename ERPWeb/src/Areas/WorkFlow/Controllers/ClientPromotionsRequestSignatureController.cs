/*
 * Serves the screens for signing client promotion requests. The constructor puts request-type
 * header data on the injected service before any action runs. Index loads the comment-mandatory
 * flags of the request type. The Read action lists the signed-in user's signatures for a grid. The
 * GET Save action decrypts the ids from the URL and fills ViewBag with the request, employee,
 * salary range and comment flags. The POST Save action stamps each posted signature with the
 * current time and user, sends it to the API, and combines the results of all rows into one JSON
 * answer.
 */
#region Using
using BLL.Base;
using BLL.WorkFlow;
using Kendo.Mvc.UI;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using System.Threading.Tasks;
using Models.Personal;

#endregion
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ClientPromotionsRequestSignatureController : WorkFlowBaseController
    {
        #region Fields

        private const RequestType RequestTypeEnum = RequestType.PromotionRequest;
        /// <summary>
        /// Request type number used for the request-type lookup, the header data and the search
        /// filters, and cast to RequestType for the hub notification.
        /// </summary>
        private const int RequestTypeInt = 10;

        private readonly IApiWorkFlowService _apiWFService;
        public ClientPromotionsRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Sets state on the service's shared integration manager once per controller instance,
            // so the header is in place before any action calls the service.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        #region Index
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs =
            new[] { (int)SecurityPrivilege.ClientPromotionRequestSignature_Read })]
        public async Task<ActionResult> Index(int? requestId)
        {
            // A null result renders the failure view instead of the index, and ViewBag gets no
            // flags.
            var requestType = await _apiWFService.GetRequestType(RequestTypeInt);
            if (requestType == null)
                return View(ApiResponseFailure);
            
            var wfRequest = requestType.Response;
            // The view reads these two flags from ViewBag to decide whether a refusal or an
            // approval needs a comment.
            ViewBag.SignatureRefusedComentMandatory = wfRequest.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = wfRequest.SignatureApprovedCommentMandatory;

            // When no request id is passed, ViewBag holds no RequestId entry at all.
            if (requestId != null)
            {
                ViewBag.RequestId = requestId;
            }

            return View();
        }

        #endregion

        #region Get

        #region Read
        [DALTATOPermissionAction(SecurityPrivilegeIDs =
            new[] { (int)SecurityPrivilege.ClientPromotionRequestSignature_Read })]
        public async Task<ActionResult> ClientPromotionRequest_Read([DataSourceRequest] DataSourceRequest request,
            RequestSearch searchModel)
        {
            // User, request type and from-date are overwritten whatever the client posted, so the
            // filter is always the signed-in user and this request type; FromRequestDate is copied
            // from SrchFromDate.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            var requests = (await _apiWFService.GetPromotionRequestSignatureByClientUser(searchModel)).Response;
            // The grid's paging, sorting and filtering are applied in memory to the whole list the
            // API returned.
            return Json(requests.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        [DALTATOPermissionAction(SecurityPrivilegeIDs =
            new[] { (int)SecurityPrivilege.ClientPromotionRequestSignature_Save })]
        public async Task<ActionResult> Save(string strId, string strRequestId, string strBranchId)
        {
            // All three ids arrive encrypted in the URL; a decrypted value that is not numeric
            // makes Convert.ToInt32 throw.
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            var branchId = Convert.ToInt32(EncryptionManager.DecryptUrl(strBranchId));

            var model = new ApiPromotionRequestSignatureModel
            {
                PromotionRequestSignatureCode = id,

                PromotionRequestCode = requestId
            };
           
            var requestDetails = (await _apiWFService.PrepareClientPromotionRequestSignature(requestId, branchId)).Response;

            var request = requestDetails.PromotionRequest;
            // Looks for the signature row with the decrypted id; when none matches, StepNumber
            // falls back to 0.
            var signature = request.PromotionRequestSignatureNavigation.FirstOrDefault(p => p.PromotionRequestSignatureCode == id);
            model.StepNumber = signature?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = request.TrackCodeNavgation.IsOrdered;
            var employee= requestDetails.EmployeeInfo;
            // Copies the position and hiring dates from the employee info onto the request, so the
            // view's RequestModel carries them.
            request.PositionName= employee.PositionName;
            request.HiringDate= employee.HiringDate;
            request.HiringDateHijri= employee.HiringDateHijri;
            var employeeInfo = employee;
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            ViewBag.RequestModel = request;
            var position = requestDetails.Position;

            // The position's salary range goes to the view beside the request.
            ViewBag.MinimumSalary = position.MinimumSalary;
            ViewBag.MaximumSalary = position.MaximumSalary;
            var requestType = requestDetails.RequestType;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            // Ajax calls get the partial view and other calls get the full page, both with the
            // same model and ViewBag.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }
        #endregion

        #endregion

        #region Post

        #region Save

        [DALTATOPermissionAction(SecurityPrivilegeIDs =
            new[] { (int)SecurityPrivilege.ClientPromotionRequestSignature_Edit })]
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel",
            JsonDataType = typeof(List<ApiPromotionRequestSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiPromotionRequestSignatureModel> lstRequestSignatureModel)
        {
            // anyException marks a row that failed or threw, and anySuccess a row the API
            // accepted; message keeps only the text of the last row that got an API result.
            var anyException = false;
            var anySuccess = false;
            var message = string.Empty;

            foreach (var requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // Rows whose Approved is 0 are skipped without an API call and count as
                    // neither success nor failure.
                    if (requestSignatureModel.Approved != 0)
                    {
                        // The signature time is the client's local time derived from UtcNow, and
                        // the Hijri date comes from the same value; the time is a 24-hour string
                        // such as 14:05:09.
                        var signatureDate = GetClientDateTime(DateTime.UtcNow);
                        requestSignatureModel.SignatureDate = signatureDate;
                        requestSignatureModel.SignatureTime = signatureDate.ToString("HH:mm:ss");
                        requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(signatureDate, DateSource.ServerFullDate);
                        // UserCode and Turn are set on the server, so any values the client posts
                        // for them are replaced.
                        requestSignatureModel.UserCode = CurrentUser.UserCode;
                        requestSignatureModel.Turn = 1;

                        var apiResult = await _apiWFService.SaveClientPromotionRequestSignature(requestSignatureModel);
                        var isSucceddedSignature = apiResult.IsSucceded;
                        if (apiResult.IsSucceded)
                        {
                            anySuccess = true;
                            // The API's own message is preferred, and the resource text is used
                            // only when it is empty.
                            message = !string.IsNullOrEmpty(apiResult.Message) ?
                                apiResult.Message :
                                ValidationMessageRes.SaveSuccess;
                        }
                        else
                        {
                            message = !string.IsNullOrEmpty(apiResult.Message) ?
                                apiResult.Message :
                                ValidationMessageRes.SaveFailed;
                        }

                        if (!isSucceddedSignature)
                        {
                            anyException = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception in one row is logged, and the loop goes on with the next row.
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Promotion Request Signature Error");
                }
            }

            // Failure is reported only when at least one row failed and none succeeded. For
            // example, two rows that both fail return false with the last row's message.
            if (anyException && !anySuccess)
            {
                return Json(new KeyValuePair<bool, string>(false, message));
            }

            //Signalr
                StartWorkFlowHub((RequestType)RequestTypeInt);
            
            // This point is reached when some row succeeded or no row was attempted, and the hub
            // has already been notified. If every row had Approved 0, the plain success message is
            // returned. A mix of one saved row and one failed row still returns true, with the
            // message about errors in some rows.
            if (anyException)
                return Json(new KeyValuePair<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));
            return Json(new KeyValuePair<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));

        }
        #endregion

        /// <summary>
        /// Returns the signature list for one promotion request and branch; both branches of the
        /// Ajax check return the same partial view.
        /// </summary>
        public async Task<ActionResult> ClientPromotionsRequestSignatures(int id,int branchId)
        {
            var promotionRequestSignatures = (await _apiWFService.GetPromotionRequestSignaturesByBranch(id, branchId)).Response;
            if (Request.IsAjaxRequest())
            {
                return PartialView(promotionRequestSignatures);
            }
            return PartialView(promotionRequestSignatures);
        }
        #endregion
    }

}
