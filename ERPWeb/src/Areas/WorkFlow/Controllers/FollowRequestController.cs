/*
 * Serves the screen where a user tracks workflow requests. It turns Kendo grid and dialog calls
 * into calls on the injected workflow API service, and shapes the answers into JSON, partial views
 * or full views. The main grid passes paging to the API and rebuilds a Kendo result from one page.
 * The visa, air ticket and salary advance grids fetch a full list and let Kendo page it in memory.
 * Most POST actions follow one pattern: call the API, replace its message with a fixed resource
 * text, and on any exception log it and return a general error. Uploaded attachments are read from
 * a per-user temporary folder into the model's bytes, and the temp file is deleted before the API
 * call.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.BasicData.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Threading.Tasks;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.IO;


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class FollowRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Every backend read and write in this controller goes through this service, injected by
        /// the constructor.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;

        public FollowRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
        }

        #region View
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestAccess })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestAccess })]
        public async Task<ActionResult> FollowRequest_Read([DataSourceRequest]DataSourceRequest request, FollowRequestSearch searchModel)
        {
            // This overwrites any user id the client sent, so the search is always limited to the
            // signed-in user's code.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // Kendo's page and page size become the API's paging request, so the API returns only
            // that page plus a total count.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiRes = await _apiWFService.GetSearchFollowRequest(searchModel);
            // A null response is treated as an empty page rather than an error, so the grid simply
            // shows no rows.
            var pagingResult = apiRes.Response == null ? new PagingResult<FollowRequestOutPutGridModel>() : apiRes.Response;
            return Json(ToDataSourceResultPaging(pagingResult, request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Wraps one already paged API result in a Kendo result whose Total is the server-side
        /// count, so the pager shows every page and not just the rows received.
        /// </summary>
        public DataSourceResult ToDataSourceResultPaging(PagingResult<FollowRequestOutPutGridModel> pagingResult, DataSourceRequest request)
        {

            // When there are no items, the result is empty with Total 0.
            if (pagingResult.Items == null)
            {
                return new DataSourceResult();
            }
            var result = pagingResult.Items.ToList();
            // The items already are the requested page, so Kendo must treat them as page 1. For
            // example, with page 3 and size 10 the API sends 10 rows; leaving Page at 3 would make
            // ToDataSourceResult skip 20 rows and return none. Note that this changes the request
            // object the caller passed in.
            request.Page = 1;
            var res = result.ToDataSourceResult(request);
            // Replaces Kendo's count of the in-memory rows, which is at most one page, with the
            // API's full total.
            res.Total = pagingResult.Count;
            return res;

        }

        [HttpPost]
        public ActionResult GetRequestTypeGridView(int? srchRequestTypeCode)
        {
            string viewname = null;
            // Type code 7 selects the resignation grid partial. Null or any other code falls back
            // to the combined vacation grid.
            if(srchRequestTypeCode != null && srchRequestTypeCode == 7)
            {
                viewname = "_ResignationRequest";
            }
            else
            {
                viewname = "_CombinedVacationRequest";
            }
            return PartialView(viewname);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestAddEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            // With no id the form opens blank for a new request; with an id the existing request
            // is loaded from the API.
            var model = id == null ? new FollowRequestModel() : (await _apiWFService.GetFollowRequest(id.Value)).Response;
            // An Ajax call, as when a dialog loads, gets the bare partial, while direct navigation
            // gets the full page. The other form actions below use the same split.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestSave })]
        public async Task<ActionResult> Save(FollowRequestModel FollowRequest)
        {
            // An invalid model returns the model errors without calling the API.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, responseText = GetModelError() });
            }

            try
            {
                bool saveSucceeded;
                string responseText;

                // A present FollowRequestCode means an existing record, which is edited under that
                // code. A null code means a new record is added.
                if (FollowRequest.FollowRequestCode != null)
                {
                    var res = await _apiWFService.EditFollowRequest(FollowRequest, FollowRequest.FollowRequestCode.Value);
                    saveSucceeded = res.IsSucceded;
                    responseText = res.Message;
                }
                else
                {
                    var res = await _apiWFService.AddFollowRequest(FollowRequest);
                    saveSucceeded = res.IsSucceded;
                    responseText = res.Message;
                }


                // The API's own message is dropped here, so the client only sees the generic save
                // success or save failure text.
                if (saveSucceeded)
                {
                    saveSucceeded = true;
                    responseText = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    saveSucceeded = false;
                    responseText = ValidationMessageRes.SaveFailed;
                }
                // Notifies the workflow hub for combined vacation requests. This runs whether the
                // save succeeded or not.
                if (FollowRequest.RequestTypeCode == (int)SystemConstant.RequestType.CombinedVacationRequest)
                {
                    StartWorkFlowHub(global::Models.Base.RequestType.CombinedVacationRequest);
                }
                return Json(new
                {
                    success = saveSucceeded,
                    responseText
                });
            }
            catch (Exception exp)
            {
                // Any exception, including one from the API call, is logged here and falls through
                // to the general error response below.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.MELVIVEX, "Save Follow Request Error");
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Only the API's success flag is used; its message is replaced by the fixed delete
                // texts below.
                var deleteSucceeded = (await _apiWFService.RemoveFollowRequest(id)).IsSucceded;

                string responseText;

                if (deleteSucceeded)
                {
                    deleteSucceeded = true;
                    responseText = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    deleteSucceeded = false;
                    responseText = ValidationMessageRes.DeleteFailed;
                }

                return Json(new { success = deleteSucceeded, responseText });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.MELVIVEX, "Delete Follow Request  Error");
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestDelete })]
        public async Task<ActionResult> DeleteResignationRequestFromFollowRequest(int id)
        {
            try
            {
                var res = await _apiWFService.DeleteResignationRequestFromFollowRequest(id);
                // Unlike Delete, a failure passes the API's own message and status code to
                // ResponseFailedMessage instead of a fixed text.
                return res.IsSucceded ?
                    Json(new { success = true, responseText = ValidationMessageRes.DeleteSuccess }) :
                    this.ResponseFailedMessage<OrganizationCategoryRes>(res.Message, res.StatusCode);
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.MELVIVEX, "Delete Resignation Request  Error");
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }





        #endregion

        #region JsonResult

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so a change to request types can
        /// take up to a minute to show.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetRequestTypes()
        {
            // Only the combined vacation and resignation types are offered, which matches the two
            // grids GetRequestTypeGridView can return.
            var requestTypes = (await _apiWFService.GetRequestTypeList()).Response.Where(x => x.RequestTypeId == (int)SystemConstant.RequestType.CombinedVacationRequest || x.RequestTypeId == (int)SystemConstant.RequestType.ResigntionRequest).ToList();
            return Json(requestTypes, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region visa
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestVisaAccess })]
        public ActionResult AddEmployeeVisa(int id, int employeeCode, string visaAttachment, int? serial)
        {
            // The dialog model is built only from the query values, with no API call. The serial
            // may be null.
            var model = new FollowRequestModel
            {
                FollowRequestCode = id,
                EmployeeCode = employeeCode,
                VisaAttachment = visaAttachment,
                VisaSerial = serial
            };
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestVisaAccess })]
        public async Task<ActionResult> AddEmployeeVisa(FollowRequestVisaModel model)
        {
            try
            {
                // An attachment name points to a file already placed in the user's temp folder.
                // With no name, the visa is saved without file content.
                if (!string.IsNullOrEmpty(model.VisaAttachment))
                {
                    // A name that resolves outside the temp folder throws here, and the catch
                    // below turns that into the general error.
                    string FilePath = GetTempAttachmentPath(model.VisaAttachment);
                    FileInfo fileInfo = new FileInfo(FilePath);
                    // The file is read fully into memory and deleted before the API call, so the
                    // temp copy is gone whatever the API answers.
                    model.FileContent = System.IO.File.ReadAllBytes(FilePath);
                    System.IO.File.Delete(FilePath);
                }
                var apiRes = await _apiWFService.AddFollowRequestVisa(model);
                bool saveSucceeded = apiRes.IsSucceded;
                string responseText = apiRes.Message;
                if (saveSucceeded)
                {
                    saveSucceeded = true;
                    responseText = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    saveSucceeded = false;
                    responseText = ValidationMessageRes.SaveFailed;
                }

                return Json(new
                {
                    success = saveSucceeded,
                    responseText
                });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.MELVIVEX, "Save Follow Request Visa Error");
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });

        }
        #endregion

        #region AirTicket

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestAirTicketAccess })]
        public async Task<ActionResult> AddEmployeeAirTicket(FollowRequestAirTicketModel model)
        {
            try
            {
                // Uses the same temp-file handling as the visa upload: resolve the path, read the
                // bytes, delete the file.
                if (!string.IsNullOrEmpty(model.AirTicketAttachment))
                {
                    string FilePath = GetTempAttachmentPath(model.AirTicketAttachment);
                    FileInfo fileInfo = new FileInfo(FilePath);
                    model.FileContent = System.IO.File.ReadAllBytes(FilePath);
                    System.IO.File.Delete(FilePath);
                }
                var apiRes = await _apiWFService.AddFollowRequestAirTicket(model);
                bool saveSucceeded = apiRes.IsSucceded;
                string responseText = apiRes.Message;
                if (saveSucceeded)
                {
                    saveSucceeded = true;
                    responseText = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    saveSucceeded = false;
                    responseText = ValidationMessageRes.SaveFailed;
                }

                return Json(new
                {
                    success = saveSucceeded,
                    responseText
                });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(),LogInterface.LogCategory.MELVIVEX,"Save Follow Request AirTicket Error");
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });

        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestAirTicketAccess })]
        public ActionResult AddEmployeeAirTicket(int id, int employeeCode, string airTicketAttachment, int? serial)
        {
            // Like the visa dialog, the model comes from the query values alone.
            var model = new FollowRequestModel
            {
                FollowRequestCode = id,
                EmployeeCode = employeeCode,
                AirTicketAttachment = airTicketAttachment,
                AirTicketSerial = serial
            };
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }
        #endregion

        #region Salary Advance

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestSalaryAdvanceAccess })]
        public async Task<ActionResult> AddEmployeeSalaryAdvance(FollowRequestSalaryAdvanceModel model)
        {
            try
            {
                // An uploaded attachment takes priority. The generated report is used only when no
                // file name was given and AddReportToAttachement is set. With neither, the request
                // is saved without file content.
                if (!string.IsNullOrEmpty(model.SalaryAdvanceAttachment))
                {
                    string FilePath = GetTempAttachmentPath(model.SalaryAdvanceAttachment);
                    FileInfo fileInfo = new FileInfo(FilePath);
                    model.FileContent = System.IO.File.ReadAllBytes(FilePath);
                    System.IO.File.Delete(FilePath);
                }
                // LiquidationOfEmployeeDues
                else if (model.AddReportToAttachement)
                {                                        

                    // A Crystal selection formula that limits the report to this follow request.
                    // The doubled braces in the interpolated string produce literal braces, so
                    // code 15 gives {LiquidationOfEmployeeDues.FollowRequestCode}=15.
                    var mainClause = $"{{LiquidationOfEmployeeDues.FollowRequestCode}}={model.FollowRequestCode}";                    

                    FormulaFieldModel formulaFieldModel = new FormulaFieldModel();
                    // The single quotes make these values Crystal string literals in the formula
                    // fields.
                    formulaFieldModel.Company = $"'{ERPWeb.Helper.CommonHelper.BranchNameAr}'";
                    formulaFieldModel.UserName = $"'{ERPWeb.Helper.CommonHelper.CurrentUser.UserName}'";
                    // A branch copy of report 496, in a Custom folder named after the branch
                    // database, is preferred. If that file does not exist, the shared copy is
                    // used.
                    string reportname = $"Areas/WorkFlow/Reports/Rpt/Custom/{ERPWeb.Helper.CommonHelper.SelectedBranch.DatabaseName}/496.rpt";
                    string reportPath = Path.Combine(ERPWeb.Helper.CommonHelper.ApplicationPath, reportname);
                    if (!System.IO.File.Exists(reportPath))
                    {
                        reportname = $"Areas/WorkFlow/Reports/Rpt/496.rpt";
                        reportPath = Path.Combine(ERPWeb.Helper.CommonHelper.ApplicationPath, reportname);
                    }
                    var rd = CrystalReportHelper.ConfigureCrystalReport(reportPath, mainClause, formulaFieldModel, "", "", true, false, false);
                    // Exports the report as PDF. The stream is rewound to the start before the
                    // report document is closed and disposed, so the copy below reads the whole
                    // PDF.
                    var stream = rd.ExportToStream(ExportFormatType.PortableDocFormat);
                    stream.Seek(0, SeekOrigin.Begin);
                    rd.Close();
                    rd.Dispose();


                    // The PDF bytes and a fixed file name fill the same fields an uploaded
                    // attachment would, so the API gets the same shape of data either way.
                    using (var ms = new MemoryStream())
                    {
                        stream.CopyTo(ms);
                        model.FileContent = ms.ToArray();
                        model.SalaryAdvanceAttachment = $"SalaryAdvance.pdf";
                    }
                }

                var apiRes = await _apiWFService.AddFollowRequestSalaryAdvance(model);
                bool saveSucceeded = apiRes.IsSucceded;
                string responseText = apiRes.Message;
                if (saveSucceeded)
                {
                    saveSucceeded = true;
                    responseText = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    saveSucceeded = false;
                    // Unlike the other saves, a non-empty API message is kept on failure. It is
                    // replaced by SaveFailed only when empty.
                    if (string.IsNullOrEmpty(responseText))
                    {
                        responseText = ValidationMessageRes.SaveFailed;
                    }

                }

                // The hub notification is sent with the resignation request type, whether or not
                // the save succeeded.
                StartWorkFlowHub(global::Models.Base.RequestType.ResigntionRequest);
                return Json(new
                {
                    success = saveSucceeded,
                    responseText
                });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.MELVIVEX, "Save Follow Request SalaryAdvance Error");
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestSalaryAdvanceAccess})]
        public ActionResult AddEmployeeSalaryAdvance(int id, int employeeCode, string salaryAdvanceAttachment, int? departmentApproval)
        {
            // This dialog carries the department approval value in place of a serial.
            var model = new FollowRequestModel
            {
                FollowRequestCode = id,
                EmployeeCode = employeeCode,
                SalaryAdvanceAttachment = salaryAdvanceAttachment,
                DepartmentApproval = departmentApproval                
            };
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        #endregion

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestVisaAccess })]
        public async Task<ActionResult> EmployeeVisa_Read([DataSourceRequest]DataSourceRequest request, EmployeeFollowRequestSearch searchModel)
        {
            // The API returns the whole list, and Kendo applies the grid's paging, sorting and
            // filtering in memory. A null response gives an empty grid.
            var apiRes = await _apiWFService.GetSearchEmployeeVisa(searchModel);
            var data = apiRes.Response == null ? new List<FollowRequestVisaOutPutGridModel>() : apiRes.Response;
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestAirTicketAccess })]
        public async Task<ActionResult> EmployeeAirTicket_Read([DataSourceRequest]DataSourceRequest request, EmployeeFollowRequestSearch searchModel)
        {
            // Same full-list read as the visa grid, with a null response shown as an empty grid.
            var apiRes = await _apiWFService.GetSearchEmployeeAirTicket(searchModel);
            var data = apiRes.Response == null ? new List<FollowRequestAirTicketOutPutGridModel>() : apiRes.Response;
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestSalaryAdvanceAccess })]
        public async Task<ActionResult> EmployeeSalaryAdvance_Read([DataSourceRequest]DataSourceRequest request, EmployeeFollowRequestSearch searchModel)
        {
            // Same full-list read as the visa grid, with a null response shown as an empty grid.
            var apiRes = await _apiWFService.GetSearchEmployeeSalaryAdvance(searchModel);
            var data = apiRes.Response == null ? new List<FollowRequestSalaryAdvanceOutPutGridModel>() : apiRes.Response;
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestClose })]
        public async Task<ActionResult> CloseFollowRequest(int followRequestCode, bool isClosed)
        {
            try
            {
                // The isClosed flag is passed on as given, so this one action sends either value
                // to the API.
                var model = new CloseFollowRequestModel();
                model.IsClosed = isClosed;
                model.FollowRequestCode=followRequestCode;

                var apiRes = await _apiWFService.CloseFollowRequest(model);

                bool saveSucceeded = apiRes.IsSucceded;
                string responseText = apiRes.Message;
                if (saveSucceeded)
                {
                    saveSucceeded = true;
                    responseText = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    saveSucceeded = false;
                    responseText = ValidationMessageRes.SaveFailed;
                }
                return Json(new
                {
                    success = saveSucceeded,
                    responseText
                });

            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.MELVIVEX, "Close Follow Request  Error");
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.FollowRequestAccess })]
        public async Task<ActionResult> SalaryAdvanceRequestSignaturesStatus(int id)
        {
            // The API's response object becomes the model of the shared signature status partial.
            var apiRes = await _apiWFService.GetSalaryAdvanceRequestsSignatures(id);
            var model = apiRes.Response;
            return PartialView("_RequestSignaturesStatus", model);
        }

        /// <summary>
        /// Maps an attachment file name from the client to a full path inside the current user's
        /// folder under the branch's temp archive folder.
        /// </summary>
        private string GetTempAttachmentPath(string fileName)
        {
            // The base folder is the branch temp archive path plus the current user's folder name.
            // It is mapped to a physical path and normalized.
            string baseFolder = Path.GetFullPath(Server.MapPath(ERPWeb.Helper.CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName));
            // GetFullPath resolves segments such as "..", so a name like "..\\other\\x.pdf" ends
            // up outside baseFolder and fails the check below.
            string filePath = Path.GetFullPath(Path.Combine(baseFolder, fileName));
            string basePrefix = baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseFolder : baseFolder + Path.DirectorySeparatorChar;
            // The comparison ignores case, which matches Windows path behaviour.
            if (!filePath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("Attachment path is outside the temporary archive folder.");
            }
            return filePath;
        }

    }
}
