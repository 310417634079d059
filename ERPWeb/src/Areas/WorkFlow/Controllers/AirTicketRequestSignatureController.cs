/*
 * Handles the approval (signature) step of air ticket requests. Every action delegates to
 * IApiWorkFlowService, and the constructor attaches header data for this request type to that
 * service before any action runs. Index renders the page and AirTicketRequest_Read fills its grid.
 * Save (GET) builds the approval form from GetAirTicketRequestCustom, and Save (POST) stores the
 * decision and then starts the workflow hub. The AirTicketOffer actions read, add, edit, delete,
 * recommend, select and show travel offers for one request, and ShowAirTicketOfferFile streams an
 * offer attachment. Views get their extra data through ViewBag, and a TempData flag can persist
 * across requests.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using BLL.WorkFlow;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System;
using System.Linq;
using System.Web.Mvc;
using System.Threading.Tasks;
using Models.WorkFlow.ApiDto;
using ERPWeb.Helper;
using System.IO;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class AirTicketRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// The enum value and its int form identify this request type in every service call and in
        /// the header data.
        /// </summary>
        const Models.Base.RequestType RequestTypeEnum = Models.Base.RequestType.AirTicketRequest;
        const int RequestTypeInt = (int)RequestTypeEnum;
        private bool AirTicketTrackIsOrdered
        {
            // Peek reads the value without marking it for deletion, so it stays available on the
            // next request; when no value is stored the getter returns false.
            get { return (bool?)TempData.Peek("AirTicketTrackIsOrdered") ?? false; }
            set { TempData["AirTicketTrackIsOrdered"] = value; }
        }

        private readonly IApiWorkFlowService _apiWorkFlowService;

        public AirTicketRequestSignatureController( IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Runs once per controller instance, so calls made through the integration manager
            // carry header data built for the air ticket request type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeRes.SignatureAirTicketRequest })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var requestTypeApi = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // A null lookup result means the request type could not be fetched, so the failure
            // view is shown instead of the signature page.
            if (requestTypeApi == null)
                return View(ApiResponseFailure);
            ViewBag.SignatureRefusedComentMandatory = requestTypeApi.Response.SignatureRefusedComentMandatory;

            // RequestId is only put in ViewBag when a value is passed, so the view can tell a
            // direct link to one request from a normal visit.
            if (requestId.HasValue)
                ViewBag.RequestId = requestId;
            return View();
        }

        /// <summary>
        /// دوال الجريد للشاشة الرئيسية
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<ActionResult> AirTicketRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // User and request type are overwritten on the server whatever the client sent, so the
            // grid only lists this user's signatures for air ticket requests.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            // Kendo's paging, sorting and filtering are converted into the API's paging request,
            // so the API pages the data.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var data = (await _apiWorkFlowService.GetAirTicketRequestSignaturesByUser(searchModel)).Response;
            // A null response becomes an empty paging result, so the grid shows no rows instead of
            // failing.
            if (data == null)
                data = new PagingResult<AirTicketRequestSignatureGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {
            3072,
            SecurityPrivilegeRes.SignatureAirTicketRequestApprove
        })]
        public async Task<ActionResult> Save(string strId, string strRequestId, string strAirTicketConditionCode)
        {
            // All three ids arrive encrypted in the URL. Each is decrypted and then converted, and
            // a decrypted value that is not numeric throws FormatException.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            int airTicketConditionCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strAirTicketConditionCode));
            var model = new AirTicketRequestSignatureModel { AirTicketRequestSignatureCode = id, AirTicketRequestCode = requestId, AirTicketConditionCode = airTicketConditionCode };
            
            var airTicketRequestResponse = (await _apiWorkFlowService.GetAirTicketRequestCustom(requestId)).Response;
            var consumedAirTicket = airTicketRequestResponse.ConsumedAirTicket;
            var airTicketRequestModel = airTicketRequestResponse.AirTicketRequestNavigation;

            // The step number comes from the request's signature whose code matches the decrypted
            // id, and is 0 when no signature matches.
            model.StepNumber = airTicketRequestModel.AirTicketRequestSignatures.FirstOrDefault(p => p.AirTicketRequestSignatureCode == id)?.StepNumber ?? 0;
            model.ConsumedAirTicket = consumedAirTicket;

            ViewBag.TrackIsOrdered = airTicketRequestModel.TrackCodeNavigation.IsOrdered;
            var employeeInfo = airTicketRequestResponse.EmployeeInfo;
            var requestTypeModel = airTicketRequestResponse.RequestTypeCodeNavigation;
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            // IsCancle is only set for cancellation requests, so for other main types it stays
            // null in the view.
            if (airTicketRequestModel.MainType == (int)Models.Base.AirTicketMainType.Cancel)
            {
                ViewBag.IsCancle = true;
            }
            ViewBag.RequestModel = airTicketRequestModel;

            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            // Only voucher requests get amounts. The balance is the sum of the three close
            // amounts, for example 500 + 300 + 100 = 900.
            if (airTicketRequestModel.IsVoucher)
            {
                if (model.ConsumedAirTicket != null)
                    model.AmountBalance = (decimal)
                    (model.ConsumedAirTicket.AdultCloseAmount + model.ConsumedAirTicket.ChildCloseAmount + model.ConsumedAirTicket.InfantCloseAmount);

                // With no agreed amount stored on the request, the agreement defaults to the
                // computed balance, such as 900. Otherwise the stored value is kept.
                if (!airTicketRequestModel.AmountAgreement.HasValue)
                    model.AmountAgreement = model.AmountBalance;
                else
                    model.AmountAgreement = airTicketRequestModel.AmountAgreement;
            }

            // Ajax calls get a partial view for use inside a dialog, and other calls get the full
            // page. The offer actions below follow the same pattern.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeRes.SignatureAirTicketRequestApprove })]
        public async Task<ActionResult> Save(AirTicketRequestSignatureModel model)
        {
            string result = string.Empty;
            try
            {
                // Approved equal to 0 means the user picked no decision, so nothing is saved and
                // the user is asked to choose another option.
                if (model.Approved != 0)
                {
                    // Signature timestamps use the client's local time derived from UTC. The time
                    // is stored as a 24-hour string, so 2:05:09 PM becomes "14:05:09", and a Hijri
                    // date is stored alongside.
                    var time = GetClientDateTime(DateTime.UtcNow);
                    model.SignatureDate = time;
                    model.SignatureTime = time.ToString("HH:mm:ss");
                    model.SignatureDateHijri = DateUtilities.ConvertDateToHijri(time, (int)DateTypes.Hijri);
                    model.UserCode = CurrentUser.UserCode;
                    model.Turn = 1;

                    bool successTrans = false;
                    // The API decides whether the signature is accepted. IsSucceded drives the
                    // rest of the branch, and Message carries its reason on failure.
                    var saveResult = await _apiWorkFlowService.SaveAirTicketRequestSignature(model);
                    successTrans = saveResult.IsSucceded;

                    if (successTrans)
                    {
                        // The workflow hub is started only after a successful save, and the
                        // success message tells the user that an email is being sent.
                        StartWorkFlowHub(RequestTypeEnum);
                        successTrans = true;
                        result = ValidationMessageRes.SaveSuccessWithSendingEmail;
                    }
                    else
                    {
                        successTrans = false;
                        result = saveResult.Message;
                    }

                    if (successTrans)
                        return Json(new { Status = successTrans, Message = result });
                }

                return Json(new { Status = false, Message = ValidationMessageRes.SelectAnotherOption });
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the client always gets a JSON status
                // object.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error_Web, "Save Air Ticket Request Signature Error");
            }

            // Returns any message captured before the failure, otherwise the general error text.
            return Json(new { Status = false, Message = !string.IsNullOrEmpty(result) ? result : ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> AirTicketOffer_Read(
            [DataSourceRequest] DataSourceRequest request,
            int airTicketRequestCode)
        {
            var result = await _apiWorkFlowService.GetAirTicketOfferByAirTicketRequestCode(airTicketRequestCode);

            // The API returns every offer for the request, and ToDataSourceResult applies the
            // grid's sort, filter and paging in memory.
            return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeRes.SignatureAirTicketRequestOffer })]
        public async Task<ActionResult> AirTicketOfferSave(int? id, int airTicketRequestCode, int airTicketConditionCode)
        {
            // The client's current time is the default for every offer date the request does not
            // supply.
            var airDateTime = GetClientDateTime(DateTime.UtcNow);
            AirTicketOfferModel model;
            var airTicketRequest = (await _apiWorkFlowService.GetAirTicketRequestDetails(airTicketRequestCode)).Response;

            // Passenger counts and airline names come from the request and are shown next to the
            // offer form.
            ViewBag.AdultsCount = airTicketRequest.AdultsCount;
            ViewBag.ChildrensCount = airTicketRequest.ChildrensCount;
            ViewBag.InfantsCount = airTicketRequest.InfantsCount;
            ViewBag.GoingAirlineName = airTicketRequest.GoingAirlineName;
            ViewBag.BackAirlineName = airTicketRequest.BackAirlineName;
            // With an id the existing offer is loaded. Without one, a new offer is prefilled: the
            // going-from date comes from the request's ticket date, and the other dates default to
            // now.
            if (id.HasValue)
            {
                model = (await _apiWorkFlowService.GetAirTicketOffer(id.Value)).Response;
            }
            else
            {

                model = new AirTicketOfferModel
                {
                    AirTicketRequestCode = airTicketRequestCode,
                    GoingFromDate = airTicketRequest.TicketFromDate,
                    GoingFromDateHijri = airTicketRequest.TicketFromDateHijri,
                    GoingToDate = airDateTime,
                    GoingToDateHijri = DateUtilities.ConvertDateToHijri(airDateTime, (int)DateTypes.Hijri),
                    BackFromDate = airDateTime,
                    BackFromDateHijri = DateUtilities.ConvertDateToHijri(airDateTime, (int)DateTypes.Hijri),
                    BackToDate = airDateTime,
                    BackToDateHijri = DateUtilities.ConvertDateToHijri(airDateTime, (int)DateTypes.Hijri),
                    OfferGoingAirlineCode = airTicketRequest.GoingAirlineCode,

                };
            }
            // The condition code always comes from the caller, even for a loaded offer, because
            // the view and the POST validation depend on it.
            model.AirTicketConditionCode = airTicketConditionCode;
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeRes.SignatureAirTicketRequestOffer })]
        public async Task<ActionResult> AirTicketOfferSave(AirTicketOfferModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { Status = false, Message = GetModelError() });
            // For Advantage offers only, the return departure may not be earlier than the outbound
            // arrival. For example, going-to on the 10th and back-from on the 8th is rejected. A
            // missing back-from date skips the check.
            if (model.AirTicketConditionCode == (int)AirTicketConditionType.Advantage)
            {
                if (model.BackFromDate.HasValue && model.BackFromDate < model.GoingToDate)
                    return Json(new { Status = false, Message = AirTicketRequestRes.BackFromDateGreaterThanGoingToDate });
            }
            string message;
            try
            {
                // Attachments are first uploaded to a temporary location. Each temp file that
                // still exists is read, embedded as base64 so the API receives its content, and
                // then deleted. A file that no longer exists is skipped and its Filebase64 stays
                // unset.
                if (model.WfAirTicketOfferFiles?.Any() == true)
                {
                    LocalStorageManagement _localStorageManagement = new LocalStorageManagement();
                    model.WfAirTicketOfferFiles.ForEach(p =>
                    {
                        var tempPath = GetWorkFlowSourceFileAttachment(p.FilePath);
                        if (System.IO.File.Exists(tempPath))
                        {
                            var data = _localStorageManagement.ReadFile(tempPath);
                            p.Filebase64 = Convert.ToBase64String(data, 0, data.Length);
                            System.IO.File.Delete(tempPath);
                        }
                    });
                }

                bool success = false;
                // An offer that already has a code is edited, otherwise a new one is added.
                if (model.AirTicketOfferCode.HasValue)
                {
                    success = (await _apiWorkFlowService.EditAirTicketOffer(model, model.AirTicketOfferCode)).IsSucceded;
                }
                else
                {
                    success = (await _apiWorkFlowService.AddAirTicketOffer(model)).IsSucceded;
                }

                message = success ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                return Json(new { Status = success, Message = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error_Web, "Save Air Ticket Offer Error");
            }

            return Json(new { Status = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeRes.SignatureAirTicketRequestOffer })]
        public async Task<ActionResult> AirTicketOfferDelete(int id)
        {
            bool suc = false;
            string message;
            try
            {
                // The API's IsSucceded alone decides whether the delete counts as done.
                suc = (await _apiWorkFlowService.RemoveAirTicketOffer(id)).IsSucceded;
                if (suc)
                {
                    suc = true;
                }
                else
                {
                    suc = false;
                }
                message = suc ? ValidationMessageRes.DeleteSuccess : ValidationMessageRes.DeleteFailed;
            }
            catch (Exception ex)
            {
                suc = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error_Web, "Delete Air Ticket Offer Error");
            }

            return Json(new { Status = suc, Message = message });
        }

        public ActionResult ShowAirTicketOfferFile(int code, string filePath)
        {
            try
            {
                // Offer files sit in a per-offer folder named by the code padded to seven digits,
                // so code 42 maps to "AirTicketOffer/0000042".
                var offerFolder = System.IO.Path.Combine(CommonHelper.SelectedBranch.WorkFlowFolder + "/AirTicketOffer", code.ToString("0000000"));
                var fileNameServerAllPath = System.IO.Path.Combine(offerFolder, filePath);
                // The folder's full path gets exactly one trailing separator. Because of that, a
                // sibling folder such as "0000042x" does not pass the prefix test below.
                var offerFolderFullPath = System.IO.Path.GetFullPath(offerFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                // A filePath that resolves outside the offer folder, through ".." segments or a
                // rooted path that Path.Combine returns unchanged, yields empty content instead of
                // a file.
                if (!System.IO.Path.GetFullPath(fileNameServerAllPath).StartsWith(offerFolderFullPath, StringComparison.OrdinalIgnoreCase))
                    return Content(string.Empty);
                // The MIME type is taken from the file extension, and filePath is also used as the
                // download name.
                return File(fileNameServerAllPath, System.Web.MimeMapping.GetMimeMapping(filePath), filePath);
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file or a bad path, is logged and answered with
                // empty content.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error_Web, "Show Air Ticket Offer File Error");
            }
            return Content(string.Empty);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeRes.SignatureAirTicketRequestRecommend })]
        public async Task<ActionResult> AirTicketOfferRecommend(int id, bool isRecommended)
        {
            bool suc = false;

            string message;
            try
            {
                // One call sets or clears the recommendation flag on the offer, depending on
                // isRecommended.
                var result = await _apiWorkFlowService.AddAirTicketRecomment(id, isRecommended);
                if (result.IsSucceded)
                {
                    suc = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    suc = false;
                    message = ValidationMessageRes.SaveFailed;
                }

            }
            catch (Exception ex)
            {
                suc = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error_Web, "Recommend Air Ticket Offer Error");
            }

            return Json(new { Status = suc, Message = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeRes.SignatureAirTicketRequestSelect })]
        public async Task<ActionResult> AirTicketOfferSelect(int id)
        {
            bool suc = false;
            string message;
            try
            {
                // Marks the offer as the selected one for its request. The API's result decides
                // which success or failure message is shown.
                var result = await _apiWorkFlowService.AddAirTicketOfferSelected(id);
                if (result.IsSucceded)
                {
                    suc = true;
                    message = AirTicketRequestRes.MsgSelectOfferSuccess;
                }
                else
                {
                    suc = false;
                    message = AirTicketRequestRes.MsgSelectOfferFailed;
                }


            }
            catch (Exception ex)
            {
                suc = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error_Web, "Select Air Ticket Offer Error");
            }

            return Json(new { Status = suc, Message = message });
        }

        public async Task<ActionResult> AirTicketOfferDetails(int id, int airTicketConditionCode)
        {
            // The condition code is supplied by the caller and is not taken from the stored offer,
            // matching the edit form.
            var model = (await _apiWorkFlowService.GetAirTicketOfferDetails(id)).Response;
            model.AirTicketConditionCode = airTicketConditionCode;
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }
        public async Task<ActionResult> AirTicketOfferSelectedDetails(int airTicketOfferCode)
        {
            // Loads the chosen offer by its own code for a read-only display.
            var model = (await _apiWorkFlowService.GetAirTicketOffer(airTicketOfferCode)).Response;

            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

    }
}
