/*
 * Serves the signing step of financial payment HR requests. Index passes the request type's
 * mandatory-comment flags to the view, and the Read action pages the current user's signatures
 * into a Kendo grid, keeping the page in TempData. The GET Save loads one request's details into
 * ViewBag for signing, and the POST Save records each submitted signature and then starts the
 * workflow hub. ShowRequstFile streams an attachment from the request's folder. The constructor
 * sets the request type in the service header data, and every call here uses that same type.
 */
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration;
using ERPWeb.Helper;
using BLL.Base;
using DALTATO.Integration.Dto;
using Models.Base;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Web;
using System;
using DALTATOArchitectureBase.Paging;
using Resources = Models.Base.Resources;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class FinancialPaymentHrRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Masterrequests types enum to get require approval and mandatory comment data if existed
        /// </summary>
        private const Models.Base.RequestType RequestTypeEnum = Models.Base.RequestType.FinancialPaymentHRRequest;
        /// <summary>
        /// Integer form of the request type, used in service calls and formatted to three digits in
        /// the attachment folder path.
        /// </summary>
        private const int RequestTypeInt = (int)RequestTypeEnum;

        /// <summary>
        /// Grid rows kept between calls; Peek reads TempData without marking the entry for removal,
        /// so the list survives later requests, and an empty PagingResult is returned when nothing
        /// is stored.
        /// </summary>
        private PagingResult<ApiMasterRequestsSignatureModel> FinancialPaymentHrRequestSignaturesList
        {
            get => (PagingResult<ApiMasterRequestsSignatureModel>)(TempData.Peek("FinancialPaymentHrRequestSignaturesList") ?? new PagingResult<ApiMasterRequestsSignatureModel>());
            set => TempData["FinancialPaymentHrRequestSignaturesList"] = value;
        }

        private readonly IApiWorkFlowService _apiWFServies;
        private readonly IIntegrationManager _integrationManager;

        public FinancialPaymentHrRequestSignatureController(IApiWorkFlowService apiWFServies, IIntegrationManager integrationManager)
        {
            _apiWFServies = apiWFServies;
            // Set once per controller instance so every later service call carries this request
            // type in its header.
            _apiWFServies._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3624 })]
        public async Task<ActionResult> Index(int? requestId)
        {

            var objApiWfMasterRequesttypeModelResponse = await _apiWFServies.GetRequestType(RequestTypeInt);
            // With no response the failure view is returned and the comment flags are never set.
            if (objApiWfMasterRequesttypeModelResponse == null)
            {
                return View(ApiResponseFailure);
            }
            var requestType = objApiWfMasterRequesttypeModelResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;
            if (requestId.HasValue)
            {
                ViewBag.RequestId = requestId;
            }


            return View();
        }

        public async Task<ActionResult> FinancialPaymentHrRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // Data is fetched only for the first page or an explicit search; for any other page
            // the result stored by the last fetch is returned as is.
            if (request.Page == 1 || isSearch is true)
            {

                // These overwrite whatever the client posted, so the search is limited to the
                // current user's signatures of this request type.
                searchModel.SrchUserId = CurrentUser.UserCode;
                searchModel.SrchRequestType = RequestTypeInt;
                searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
                FinancialPaymentHrRequestSignaturesList = (await _apiWFServies.GetRequestSignaturesByUser(searchModel)).Response;
            }
            return Json(ConvertPagingResultToDataSourceResult(FinancialPaymentHrRequestSignaturesList), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3626, 3625 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL; a value that fails decryption or integer
            // conversion throws here, outside the try block below.
            var requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));

            // Built before the try so the view still receives a model when loading details fails.
            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            try
            {
                var objApiMasterRequestDetailsResponseCustomModel = (await _apiWFServies.GetFinancialPaymentHRRequestDetailsForSign(id, requestId)).Response;
                var objFinancialPaymentHRReqtDetailsCustomModel = objApiMasterRequestDetailsResponseCustomModel.RequestDetails;
                ViewBag.FinancialPaymentSignatures = objFinancialPaymentHRReqtDetailsCustomModel.WfMasterRequestsSignatures;
                // The row whose code matches the signature id supplies the step number, which
                // falls back to 0 when no row matches.
                var oldReqSignature = objFinancialPaymentHRReqtDetailsCustomModel.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
                model.StepNumber = oldReqSignature?.StepNumber ?? 0;
                ViewBag.TrackIsOrdered = objFinancialPaymentHRReqtDetailsCustomModel.TrackCodeNavigation.IsOrdered;
                ViewBag.PreviousMasterRequestsSignatureFiles = objApiMasterRequestDetailsResponseCustomModel.PreviousMasterRequestsSignatureFiles;
                // Creator display name is taken from the Arabic or the default name field
                // according to the current language.
                objFinancialPaymentHRReqtDetailsCustomModel.CreatedByUser = CurrentLanguage == Languages.Arabic ? objFinancialPaymentHRReqtDetailsCustomModel.CreatedByNavigation.Arabic_Name : objFinancialPaymentHRReqtDetailsCustomModel.CreatedByNavigation.Name;
                ViewBag.RequestModel = objFinancialPaymentHRReqtDetailsCustomModel;
                ViewBag.SignatureRefusedComentMandatory = objApiMasterRequestDetailsResponseCustomModel.SignatureRefusedComentMandatory;
                ViewBag.SignatureApprovedCommentMandatory = objApiMasterRequestDetailsResponseCustomModel.SignatureApprovedCommentMandatory;
                var apiFinancialPaymentTypeResponse = await _apiWFServies.GetFinancialPaymentType();
                ViewBag.FinancialPaymentTypes = apiFinancialPaymentTypeResponse.Response;

            }
            catch (Exception)
            {

            }
            // Ajax callers get the partial view, other callers the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3626 })]
        [JsonFilter(Param = nameof(lstRequestSignatureModel), JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySaved = false;
            string message = string.Empty;
            // A single row with Approved equal to 0 rejects the whole batch before any row is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { success = false, message = Resources.ValidationMessageRes.SelectAnotherOption });
            }
            // One client-local timestamp is shared by all rows, so they get identical date, time
            // such as "14:05:09", and Hijri date.
            var clientDate = GetClientDateTime(DateTime.UtcNow);
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    model.SignatureDate = clientDate;
                    model.SignatureTime = clientDate.ToString("HH:mm:ss");
                    model.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientDate);
                    model.UserCode = CurrentUser.UserCode;
                    model.Turn = 1; //default value difference if there is more than one reciever
                    model.RequestTypeCode = RequestTypeInt;
                    var apiResponse = await _apiWFServies.SaveSignature(model);
                    // Overwritten on each row, so only the last row's service message can reach
                    // the failure response.
                    message = apiResponse.Message;
                    if (!apiResponse.IsSucceded)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySaved = true;
                    }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWeb, "Save Financial Payment HR Request Signature Error");
                }

            }
            // With one row a failure is reported as failure. With several rows the call still
            // counts as success when some rows failed but at least one was saved, and colleagues
            // are notified.
            if (anyException && (lstRequestSignatureModel.Count == 1 || !anySaved))
            {
                return Json(new { success = false, message = string.IsNullOrEmpty(message) ? Resources.ValidationMessageRes.SaveFailed : message });
            }

            // Reached when every row saved, or when several rows were sent and at least one saved;
            // for example three rows with one failure give anyException true, a count of 3 and
            // anySaved true, so the failure branch is skipped.
            StartWorkFlowHub(RequestTypeEnum);

            if (anyException)
            {
                // Success with partial errors: the hub was started, but some rows did not save.
                return Json(new { success = true, message = Resources.ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }
            return Json(new { success = true, message = Resources.ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        public ActionResult ShowRequstFile(int code, string filePath)
        {
            try
            {
                // The folder is the branch's workflow folder, then the request type as three
                // digits, then the code padded to seven digits, so code 42 becomes "0000042".
                string requestFolder = Path.GetFullPath(Path.Combine(Server.MapPath(string.Format("{0}/{1:000}//", CommonHelper.SelectedBranch.WorkFlowFolder, RequestTypeInt)), code.ToString("0000000")));
                string fileAttachmentPath = Path.GetFullPath(Path.Combine(requestFolder, filePath));
                // A trailing separator is added so a sibling folder whose name merely starts with
                // the same code cannot pass the prefix test.
                string requestFolderPrefix = requestFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // Any filePath that resolves outside the request folder, whether through ".."
                // segments or an absolute path, gets empty content and no file is read.
                if (!fileAttachmentPath.StartsWith(requestFolderPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    return Content(string.Empty);
                }

                // Inline disposition asks the browser to display the file rather than download it,
                // named with the caller's filePath.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);

                // The MIME type comes from the file name's extension, and the whole file is read
                // into memory before it is returned.
                return new FileContentResult(System.IO.File.ReadAllBytes(fileAttachmentPath), MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWeb, "Show Financial Payment Hr Request  File Error");
            }
            // Reached only after an exception has been logged, so the caller gets empty content
            // instead of an error page.
            return Content(string.Empty);
        }

    }
}
