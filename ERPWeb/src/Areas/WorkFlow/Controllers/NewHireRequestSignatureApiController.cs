/*
 * Serves the signature screens for new-hire workflow requests. It loads request-type settings for
 * the page, feeds a paged grid of the current user's signatures, shows one signature form, saves a
 * batch of approve or refuse decisions, and returns attached employee images and documents from
 * the workflow folder. All data comes through the injected workflow API service, whose integration
 * header is set in the constructor. Saving stamps each item with the current user and time, counts
 * successes and failures, and notifies the workflow hub when at least one item saved. File actions
 * build a path from the branch folder, the request type and a zero-padded request code, and read
 * the file only when it resolves inside that folder.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BServices = BLL.Base.LogInterface;
using RequestType = Models.Base.RequestType;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class NewHireRequestSignatureApiController : WorkFlowBaseController
    {
        const RequestType RequestTypeEnum = RequestType.NewHireRequest;
        /// <summary>
        /// The integer form is used for service calls and in folder names, where the format 000
        /// pads it to three digits, so a value of 7 would give 007.
        /// </summary>
        const int RequestTypeInt = (int)RequestTypeEnum;

        readonly IApiWorkFlowService _apiWorkFlowService;

        public NewHireRequestSignatureApiController(IApiWorkFlowService appWfService)
        {
            this._apiWorkFlowService = appWfService;
            // Runs once per controller instance, so the header is already on the service's
            // integration manager before any action calls the service.
            this._apiWorkFlowService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(5);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3097 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var res = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // A null reply stops here, so the comment-mandatory flags below are read only from a
            // real reply.
            if (res == null) return View(ApiResponseFailure);

            var requestType = res.Response;

            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;

            if (requestId.HasValue)
                ViewBag.RequestId = requestId;

            return View();
        }

        public async Task<ActionResult> NewHireRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // User and request type are overwritten on the incoming search model, so whatever the
            // client sent for them is ignored.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiWorkFlowService.GetNewHireRequestSignaturesByUser(searchModel);

            var pagingResult = response.Response;
            // A null result is replaced by an empty paging result, so the grid gets an empty set
            // rather than a null.
            if (pagingResult == null)
                pagingResult = new PagingResult<ApiNewHireRequestModel>();

            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3099, 3098 })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            var model = new ApiNewHireRequestSignatureModel { NewHireRequestSignatureCode = id, NewHireRequestCode = requestId };
            // Loads the step number and the track and comment settings for this signature of this
            // request, which the form needs before it is shown.
            var responseSignature = await _apiWorkFlowService.GetNewHireRequestForSaveSignature(requestId, id);
            var signatureDetail = responseSignature.Response;
            model.StepNumber = signatureDetail.StepNumber;

            ViewBag.TrackIsOrdered = signatureDetail.TrackIsOrdered;
            ViewBag.SignatureRefusedComentMandatory = signatureDetail.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentmandatory = signatureDetail.SignatureApprovedCommentMandatory;

            // Ajax callers get only the partial form, for example inside a popup; direct
            // navigation gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3099 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiNewHireRequestSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiNewHireRequestSignatureModel> lstRequestSignatureModel)
        {
            var anyException = false;
            var anySucceeded = false;
            // A single item with Approved equal to 0 rejects the whole batch before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.SelectAnotherOption });

            var message = string.Empty;

            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // One timestamp feeds the date, the HH:mm:ss time text and the Hijri date, so
                    // the three fields always agree; for example 14:05:09 is stored as the text
                    // "14:05:09".
                    var serverDateTime = GetClientDateTime(DateTime.UtcNow);
                    model.SignatureDate = serverDateTime;
                    model.SignatureTime = serverDateTime.ToString("HH:mm:ss");
                    model.SignatureDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(serverDateTime);
                    model.UserCode = CurrentUser.UserCode;
                    model.Turn = 1;

                    var res = await _apiWorkFlowService.SaveNewHireRequestSignature(model);

                    var requestId = res.Response;
                    var isSucceed = res.IsSucceded;

                    // Only the last failing item's message is kept, because each failure
                    // overwrites the one before.
                    if (!isSucceed)
                        message = res.Message;

                    if (!isSucceed)
                        anyException = true;
                    else
                        anySucceeded = true;
                }
                catch (Exception e)
                {
                    // An exception counts as a failure like a refused save, is logged, and the
                    // loop goes on with the next item.
                    anyException = true;
                    BServices.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save New Hire Signature Error");
                }
            }

            // Failure is reported only when nothing saved; an empty list has no failures, so it
            // falls through to the success message.
            if (anyException && !anySucceeded)
            {
                return Json(new { Success = false, Message = string.IsNullOrEmpty(message) ? Models.Base.Resources.ValidationMessageRes.SaveFailed : message });
            }

            // Reached only when at least one item saved or the list was empty, so the hub is never
            // notified when every item failed.
            StartWorkFlowHub(RequestTypeEnum);

            if (anyException)
            {
                // Partial success still reports Success as true, with a message saying some rows
                // failed.
                return Json(new { Success = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }
            return Json(new { Success = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        public ActionResult ShowEmployeeImage(int code, string filePath)
        {
            try
            {
                // The folder is {WorkFlowFolder}/{type:000}/{code:0000000}, so code 42 becomes
                // 0000042, and images sit in its EmployeeImage subfolder.
                var employeeDirPath = Server.MapPath((string.Format("{0}/{1:000}/{2}", CommonHelper.SelectedBranch.WorkFlowFolder, RequestTypeInt, code.ToString("0000000"))));
                var employeeDirImgPath = Path.Combine(employeeDirPath, "EmployeeImage");
                var fullPath = Path.Combine(employeeDirImgPath, filePath);

                // Any path that resolves outside the image folder, for example one holding "..",
                // returns empty content instead of a file.
                if (!IsInsideFolder(employeeDirImgPath, fullPath))
                    return Content(string.Empty);

                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);

                return new FileContentResult(System.IO.File.ReadAllBytes(fullPath), MimeMapping.GetMimeMapping(filePath));

            }
            catch (Exception e)
            {
                BServices.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Show Employee Image New Hire File Error");
            }

            // Reached only after an exception was logged; the caller gets empty content rather
            // than an error page.
            return Content(string.Empty);
        }

        public ActionResult ShowDocumentsTypeFile(string filePath, int code, int documentsTypeCode)
        {
            try
            {
                var employeeDirPath = Server.MapPath((string.Format("{0}/{1:000}", CommonHelper.SelectedBranch.WorkFlowFolder, RequestTypeInt)));
                var employeeDirImgPath = Path.Combine(employeeDirPath, code.ToString("0000000"));
                // A positive document type code prefixes the stored name, so type 3 with "cv.pdf"
                // reads "3_cv.pdf"; zero or less keeps the name unchanged.
                filePath = documentsTypeCode > 0 ? documentsTypeCode.ToString() + "_" + Path.GetFileNameWithoutExtension(filePath) + Path.GetExtension(filePath) : filePath;
                var fullPath = Path.Combine(employeeDirImgPath, filePath);

                if (!IsInsideFolder(employeeDirImgPath, fullPath))
                    return Content(string.Empty);

                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);

                return new FileContentResult(System.IO.File.ReadAllBytes(fullPath), MimeMapping.GetMimeMapping(filePath));

            }
            catch (Exception e)
            {
                BServices.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Show Employee Document New Hire File Error");
            }

            return Content(string.Empty);
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // Both paths are made absolute and the root gets one trailing separator, so a sibling
            // folder such as "0000042x" does not match the prefix of "0000042".
            var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison ignores case, matching how Windows file paths behave.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
