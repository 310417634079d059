/*
 * Serves the pages through which the signed-in user signs overtime requests of the Symphony kind,
 * sending every data read and write to an injected workflow API service. Index fills view data for
 * the grid page, OverTimeRequest_Read feeds the Kendo grid with the user's signatures, the GET
 * Save prepares a partial view for one signature named by encrypted ids, and the POST Save stamps
 * and submits a batch of signatures, then notifies the workflow hub. Details renders one request's
 * details, and ShowRequstFile streams an attached file from the branch's workflow folder.
 */
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.ERP;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using DALTATO.Integration.Dto;
using PagingRequestSorting = DALTATOArchitectureBase.Paging.PagingRequest;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class OverTimeSymphonyRequestSignatureApiController : WorkFlowBaseController
    {
        /// <summary>
        /// The request type is fixed here: Index passes its integer form to fetch the
        /// comment-mandatory settings, and POST Save passes the enum to the hub notification.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.OverTimeRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWfService;

        public OverTimeSymphonyRequestSignatureApiController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }

        // GET: /WorkFlow/OverTimeSymphonyRequestSignatureApi/
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)WorkFlowPrivilegeEnum.SignOverTimeSymphonyRequest })]
        [Audit]
        public async Task<ActionResult> Index(int? requestId)
        {
            var response = await _apiWfService.GetRequestType(RequestTypeInt);
            var requestType = response.Response;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.RequestEmployeeTypes = CommonHelper.GetEmployeeOverTimeRequestType();

            // ViewBag.RequestId is set only when a request id arrives in the query; otherwise it
            // stays unset.
            if (requestId != null)
            {
                ViewBag.RequestId = requestId;
            }

            return View();
        }

        public async Task<ActionResult> OverTimeRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            IEnumerable<OverTimeSymphonyRequestSignatureGridModel> result = new List<OverTimeSymphonyRequestSignatureGridModel>();
            // The service is called only for the first page or an explicit search; any other page
            // request leaves the result empty, so the grid receives no rows.
            if (request.Page == 1 || isSearch == true)
            {
                // The search is always scoped to the signed-in user's code, overriding any
                // SrchUserId posted by the client.
                searchModel.SrchUserId = CurrentUser.UserCode;
                PagingRequestSorting pagingRequest = ConvertDataSourceRequestToPagingRequest(request);
                searchModel.PagingRequest = pagingRequest;

                var response = await _apiWfService.GetOverTimeSymphonyRequestSignaturesByUser(searchModel);
                result = response.Response;
            }

            // A null response body becomes an empty list, so ToDataSourceResult always gets a
            // sequence.
            if (result == null)
                result = new List<OverTimeSymphonyRequestSignatureGridModel>();

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)WorkFlowPrivilegeEnum.SignOverTimeSymphonyRequestOnlyView,
                                                                (int)WorkFlowPrivilegeEnum.SignOverTimeSymphonyRequestAllWays})]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL; the decrypted text is parsed by
            // Convert.ToInt32, which throws on non-numeric text.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            var response = await _apiWfService.GetForSaveOverTimeSymphonySignature(id, requestId);
            OverTimeSymphonySigGetForSaveModel result = response.Response;

            EmployeeModel employeeModel = result.Employee;

            // The employee image and model are loaded only for the Employee request type; other
            // types leave ViewBag.EmployeeModel unset. A missing EmployeeId becomes 0 through
            // GetValueOrDefault.
            if (result.OverTimeRequest.RequestTypeCode == (int)OverTimeRequestTypeEnum.Employee)
            {
                employeeModel.UserImage = await GetEmployeeImage(result.EmployeeId.GetValueOrDefault());
                ViewBag.EmployeeModel = employeeModel;
            }

            ViewBag.OverTimeRequest = result.OverTimeRequest;
            ViewBag.SignatureRefusedComentMandatory = result.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = result.SignatureApprovedComentMandatory;

            // The decrypted ids go back into the model so the form can post them with the
            // signature; EmployeeCode is 0 when the request has no employee.
            OverTimeSymphonyRequestSignatureModel requestSignatureModel = new OverTimeSymphonyRequestSignatureModel
            {
                OverTimeRequestSignatureId = id,
                OverTimeRequestId = requestId,
                RequestFileName = result.RequestFileName,
                EmployeeCode = result.OverTimeRequest.EmployeeId.GetValueOrDefault()
            };
            return PartialView(requestSignatureModel);
        }

        public async Task<ActionResult> Details(int requestId)
        {
            var response = await _apiWfService.GetDetailsOverTimeSymphonyRequestSignature(requestId);
            OverTimeSymphonyRequestSigDetailsCustomModel customResult = response.Response;
            OverTimeRequestAddModel result = customResult.OverTimeEmpRequests;

            ViewBag.RequestEmployeeTypes = CommonHelper.GetEmployeeOverTimeRequestType();
            ViewBag.GenderType = CommonHelper.GetGender();
            ViewBag.Positions = customResult.PositionList;
            ViewBag.SectionNameRequest = customResult.SectionNameRequest;
            ViewBag.Budget = customResult.Budget;
            ViewBag.Actual = customResult.Actual;

            // Ajax calls get a partial view for embedding; direct navigation gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(result);
            }

            return View(result);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)WorkFlowPrivilegeEnum.SignOverTimeSymphonyRequestAllWays })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<OverTimeSymphonyRequestSignatureModel>))]
        public async Task<ActionResult> Save(List<OverTimeSymphonyRequestSignatureModel> lstRequestSignatureModel)
        {
            // anyException records that some row failed, and anySaved records that some row was
            // accepted by the service.
            bool anyException = false;
            bool anySaved = false;

            foreach (OverTimeSymphonyRequestSignatureModel requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // Rows marked NeedEditing are skipped entirely and change neither flag, so a
                    // batch made only of such rows ends with both flags false and still returns
                    // plain success and notifies the hub.
                    if (requestSignatureModel.Approved != SignatureStatus.NeedEditing)
                    {
                        // The UTC time is converted once to the client's time, so date, time text
                        // and Hijri date describe the same instant; the time is 24-hour, e.g.
                        // "14:05:09".
                        DateTime clientTime = GetClientDateTime(DateTime.UtcNow);
                        requestSignatureModel.SignatureDate = clientTime;
                        requestSignatureModel.SignatureTime = clientTime.ToString("HH:mm:ss");
                        requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientTime);

                        // Turn and UserId are overwritten for every submitted row, whatever the
                        // client sent.
                        requestSignatureModel.Turn = 1;
                        requestSignatureModel.UserId = CurrentUser.UserCode;

                        var saveResponse = await _apiWfService.SaveOverTimeSymphonyRequestSignature(requestSignatureModel);

                        bool isSucceded = saveResponse.IsSucceded;

                        // A failed service result and a thrown exception both set anyException,
                        // but only exceptions are logged.
                        if (!isSucceded)
                        {
                            anyException = true;
                        }
                        else
                        {
                            anySaved = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Overtime Request Signature Error");
                }
            }

            // A batch in which no row was saved reports failure and skips the hub notification; with
            // several rows, partial failure is still reported as success with a warning message.
            if (anyException && !anySaved)
            {
                return Json(new { success = false, error = ValidationMessageRes.SaveFailed });
            }

            // The hub is notified once per batch, after at least one row was saved or none was
            // attempted.
            StartWorkFlowHub(RequestTypeEnum);

            // For example, three rows with two saved and one failed give success true with the
            // partial-error message.
            if (anyException)
            {
                return Json(new
                {
                    success = true,
                    successMsg = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows
                });
            }
            else
            {
                return Json(new
                {
                    success = true,
                    successMsg = ValidationMessageRes.SaveSuccessWithSendingEmail
                });
            }
        }

        public ActionResult ShowRequstFile(int code, string filePath)
        {
            try
            {
                // The folder is the branch workflow folder, then OverTimeSymphonyRequest, then the
                // code padded to seven digits, e.g. code 42 gives "0000042"; GetFullPath resolves
                // any relative segments.
                var folder = System.IO.Path.GetFullPath(System.IO.Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.WorkFlowFolder + "/OverTimeSymphonyRequest/"), code.ToString("0000000")));
                var url = System.IO.Path.GetFullPath(System.IO.Path.Combine(folder, filePath));
                // The prefix ends in a separator so a sibling folder such as "0000042x" does not
                // match; any filePath resolving outside the folder, for instance through "..",
                // yields empty content.
                var folderPrefix = folder.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                if (!url.StartsWith(folderPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    return Content(String.Empty);
                }
                // An inline disposition lets the browser display the file; the MIME type is looked
                // up from the file name's extension.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                return new FileContentResult(System.IO.File.ReadAllBytes(url), System.Web.MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                // Any error, such as a missing file or an invalid path, is logged and answered
                // with empty content.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show Requst OverTime File Error");
            }
            return Content(String.Empty);
        }
    }
}
