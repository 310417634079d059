/*
 * Serves the employee delegation screens: a paged grid, an add/edit form listing the request types
 * that can be delegated, saving and deleting delegations, and JSON employee lookups. Every action
 * builds its own EmployeeDelegationRepositry from the current connection string and language, and
 * the injected workflow API client is the only state the actions share. When a configuration flag
 * turns on workflow mode, a new delegation is stored inactive and a workflow master request is
 * created for it. If that request can't be created, the delegation just inserted is deleted again.
 * Successful saves email the employee and the delegator, and successful saves and deletes write an
 * audit entry on a background thread.
 */
#region

using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using DAL.Base45;
using ERPWeb.Areas.Logging.Services;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.Personal.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;

#endregion

namespace ERPWeb.Areas.Personal.Controllers
{
    public class EmployeeDelegationController : BaseController
    {

        /// <summary>
        /// Workflow API client from the constructor; Save and Delete use it to read, create and
        /// remove the master request tied to a delegation.
        /// </summary>
        readonly IApiWorkFlowService apiservice;
        public EmployeeDelegationController(
            IApiWorkFlowService _apiservice)
        {
            this.apiservice = _apiservice;

        }


        #region Actions

        #region Index


        [Audit]
        public ActionResult Index()
        {
            // Only the view privilege guards the page; the grid rows come from
            // EmployeeDelegation_Read through a separate request.
            if (!CheckAuthorization((int)PersonalPrivileges.DelegationView))
            {
                return View(UnAuthorized);
            }
            return View();
        }

        /// <summary>
        ///     Gets Employee Delegation Data.
        /// </summary>
        /// <returns>Employee Delegation Data</returns>
        /// <param name="request">The Kendo DataSource request.</param>
        public ActionResult EmployeeDelegation_Read([DataSourceRequest] DataSourceRequest request,
            SerchEmpTrackModel serchModel)
        {
            // The signed-in user's sections and employee code replace any values the client posted
            // in these fields before the query runs.
            serchModel.CurrentEmpSectionCode = CurrentUser.UserSections;
            serchModel.CurrentEmployeeCode = CurrentUser.EmployeeCode;

            var repository = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
            // Kendo's paging and sorting are converted to a paging request; the page's Items and
            // the full Count become Data and Total, so the grid can page on the server.
            var result = repository.GetAll(serchModel, ConvertDataSourceRequestToPagingRequest(request));

            var dataSourceResult = new DataSourceResult
            {
                Data = result.Items,
                Total = result.Count
            };

            // AllowGet lets the grid's data source read this action with an HTTP GET.
            return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
        }

        #endregion


        #region CRUD

        #region Save

        /// <summary>
        ///     Save Delegation page.
        /// </summary>
        /// <param name="id">Delegation Id.</param>
        public ActionResult Save(int? id)
        {
            // Whether an id is given decides the privilege: Save(5) needs DelegationEdit, while
            // Save() with no id needs DelegationAdd.
            var privilege = id.HasValue ? PersonalPrivileges.DelegationEdit : PersonalPrivileges.DelegationAdd;

            if (!CheckAuthorization((int)privilege))
            {
                return View(UnAuthorized);
            }

            var requestTypes = new List<EmpDelegationDetailModel>();
            // Every request type that is in use and allows delegation becomes one detail row, with
            // its id and its Arabic name when the language is Arabic, or its English name
            // otherwise. The form gets this whole list whatever group is chosen;
            // RequestTypesDetails narrows it to one group.
            var requestTypeList = DapperDataLayer
                .Query<RequestTypeModel>(ConnectionString,
                        "select * from WF_RequestType where IsUsed =1 and CanDelegation = 1", null).ToList();
            foreach(var requestType in requestTypeList)
            {
                    var platformView = new EmpDelegationDetailModel
                    {
                        DelegationTypeId = requestType.RequestTypeId.GetValueOrDefault(),
                        RequestTypeName= CurrentLanguage == Languages.Arabic?requestType.RequestTypeName:requestType.RequestTypeNameEn,
                    };
                    requestTypes.Add(platformView);
            }
            ViewBag.empDelegationDetailsList = requestTypes;

            var repository = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
            EmpDelegationModel empDelegationModel;

            if (id.HasValue)
            {
                // Edit mode loads the stored delegation together with the request types already
                // picked for it.
                empDelegationModel = repository.GetById(id.Value);

                ViewBag.DelegationRequestTypes = repository.GetDelegationRequestTypes(id.Value);
                var strSectionCodes = string.Empty;
                // Joins the section codes with commas: sections 3, 7 and 9 give "3,7,9," and the
                // last comma is then cut to leave "3,7,9". With no sections the string stays empty
                // and the length check skips Remove, which would throw on index -1.
                foreach (var section in empDelegationModel.Emp_DelegationSection)
                {
                    strSectionCodes += section.SectionCode + ",";
                }
                if (strSectionCodes.Length > 0)
                    strSectionCodes = strSectionCodes.Remove(strSectionCodes.Length - 1);
                ViewBag.strSectionCodes = strSectionCodes;
            }
            else
            {
                // A new delegation starts active, and its creation date is the client-side time
                // for the current UTC moment, stored both as-is and as Hijri.
                var clientDate = GetClientDateTime(DateTime.UtcNow);

                empDelegationModel = new EmpDelegationModel
                {
                    RowStatusCode = (int)RowStatuses.Active,
                    CreationDate = clientDate,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDate, 0)
                };
                // Add mode sets the same ViewBag keys as edit mode, only empty, so the view sees
                // them in both cases.
                ViewBag.DelegationRequestTypes = new List<EmpDelegationDetailModel>();
                ViewBag.strSectionCodes = string.Empty;
            }

            // All request type groups, unfiltered, for the group selector on the form.
            var requestTypePlatformType = DapperDataLayer
                .Query<RequestTypeGroupModel>(ConnectionString,
                        "select * from WF_RequestTypeGroup", null).ToList();
            ViewBag.RequestTypesGroups = requestTypePlatformType;

            // An AJAX request gets only the partial view, for example to load the form into a
            // dialog; any other request gets the full page.
            return Request.IsAjaxRequest() ? PartialView(empDelegationModel) : (ActionResult)View(empDelegationModel);
        }



        #endregion

        #region save

        /// <summary>
        ///     Create or Update Delegation
        /// </summary>
        /// <param name="empDelegation">Delagation Model</param>
        /// <returns>true if saving successfully, otherwise false</returns>
        [HttpPost]
        public async Task<ActionResult> Save(EmpDelegationModel empDelegation)
        {
            // The post checks one privilege, DelegationSave, for both add and edit, unlike the GET
            // form.
            if (!CheckAuthorization((int)PersonalPrivileges.DelegationSave))
            {
                return View(UnAuthorized);
            }
            var repository = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
            // A delegation the repository reports as already existing is rejected with
            // DelegationFound before anything is written.
            if (repository.CheckDelegationFound(empDelegation))
            {
                return Json(new { status = false, resultMessage = EmpDelegationRes.DelegationFound });
            }

            try
            {
                EmpDelegationModel oldEntity = null;

                // The old snapshot is taken only when editing with auditing on. On add it stays
                // null, and LogDataSave uses that null to tell a create from an update.
                if (empDelegation.DelegationId.HasValue && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetDelegationForLog(empDelegation.DelegationId.Value);
                }
                // Reads the workflow-mode flag. A value Convert.ToBoolean can't parse throws, and
                // the catch below turns that into GeneralError.
                bool addRequestToEmployeeDelegation = Convert.ToBoolean(CommonHelper.GetConfigParameter(ConfigurationConstant.WfAddRequestToWorkWithEmployeeDelegation).ConfigValue);
                // Keeps the status the user asked for, because workflow mode forces InActive and
                // IsAddRequest just below. The requested status is put back on an edit when no
                // workflow request exists.
                var requestedRowStatus = empDelegation.RowStatusCode;
                if (addRequestToEmployeeDelegation)
                {
                    empDelegation.RowStatusCode= (int)RowStatuses.InActive;
                    empDelegation.IsAddRequest = true;
                }
                var status = false;
                var resultMessage = string.Empty;
                // Taken before Add assigns DelegationId; after that, HasValue is true for both
                // adds and edits.
                bool isAdd = !empDelegation.DelegationId.HasValue;
                if (empDelegation.DelegationId.HasValue)
                {
                    // Workflow mode has just set IsAddRequest, so every edit in that mode takes
                    // this branch.
                    if (addRequestToEmployeeDelegation && empDelegation.IsAddRequest)
                    {
                        var canEditDelegationRequest = await apiservice
                            .GetMasterRequestByDelegationId(empDelegation.DelegationId.Value);
                        var delegationRequest = canEditDelegationRequest.Response;

                        // An edit is refused once the master request has a code and either has any
                        // approval or a main type other than Saved. A request still in Saved with
                        // no approvals can be edited; one past Saved returns
                        // MsgCantEditDelegation.
                        if (delegationRequest is not null )
                        {
                            if (delegationRequest.MasterRequestCode.HasValue)
                            {
                                if(delegationRequest.HaveAnyApproval == true ||
                                   delegationRequest.MainType != (int) MainTypes.Saved)
                                {
                                    return Json(new
                                    {
                                        status =false ,
                                        resultMessage = MyProfileRes.MsgCantEditDelegation
                                    });
                                }
                            }
                        }

                        // With no master request code, or no response at all, the delegation isn't
                        // waiting on the workflow, so the user's requested status replaces the
                        // forced InActive.
                        if (delegationRequest?.MasterRequestCode == null)
                        {
                            empDelegation.RowStatusCode = requestedRowStatus;
                        }
                    }
                    repository.Edit(empDelegation);
                }
                else
                {
                    // Add returns the new id, which the workflow request, the email and the audit
                    // entry all need below.
                    empDelegation.DelegationId = repository.Add(empDelegation);
                }

                // Any OperationResult of zero or more counts as success for both Edit and Add.
                if (repository.OperationResult >= 0)
                {
                    status = true;
                }

                if (status)
                {
                    // Only a new delegation in workflow mode gets a master request. Status drops
                    // back to false so that it becomes true again only after the API call
                    // succeeds.
                    if(addRequestToEmployeeDelegation && isAdd)
                    {
                        status=false;
                        var clientDate = GetClientDateTime(DateTime.UtcNow);

                        WebApiResponse<List<ApiEmployeeTrackModel>> hresponse =
                            await apiservice.GetTrackByRequestType((int)RequestTypes.DelegationRequest);


                        // With no track set up for delegation requests, the delegation just
                        // inserted is deleted to undo the add, and the track message is returned
                        // without email or audit.
                        if (hresponse == null || hresponse.Response == null || !hresponse.Response.Any())
                        {
                            status = false;
                            repository.Delete(empDelegation.DelegationId.Value);
                            resultMessage = ValidationMessageRes.TrackNotExistForThisRequestType;
                            return Json(new { status, resultMessage = resultMessage });
                        }


                        // The request uses the first track's id, or 0 when that id is null, and
                        // points at the new delegation through its navigation model. Its date is
                        // the client-side time.
                        var delegationMasterRequest = new ApiMasterRequestsModel
                        {
                            TrackCode = hresponse.Response.FirstOrDefault().TrackId.GetValueOrDefault(),
                            RequestTypeCode = (int)RequestTypes.DelegationRequest,
                            EmployeeDelegationRequestNavigations = new EmployeeDelegationRequestModel
                            {
                                DelegationId = empDelegation.DelegationId.Value

                            },
                            RequestDate = clientDate,

                        };

                        WebApiResponse<MasterRequestPostResponseModel> Result =
                            await apiservice.AddEmployeeDelegationRequest(delegationMasterRequest);

                        // If the API rejects the request, the inserted delegation is deleted again
                        // and the API's own message goes back to the client.
                        if (!Result.IsSucceded)
                        {
                            status = false;
                            repository.Delete(empDelegation.DelegationId.Value);
                            return Json(new { status = false, resultMessage = Result.Message });
                        }

                        status = true;
                    }
                }

                if (status)
                {
                    // Builds the GivingDelegation email for the users linked to the employee and
                    // the delegator.
                    var emailTemplateCode = EmailTemplateCodes.GivingDelegation;
                    var template = GetEmailTemplate(empDelegation.DelegationId.Value, emailTemplateCode);
                    var securityUserRepo = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                    var userCodes = new List<int?>
                    {
                        empDelegation.EmployeeId,
                        empDelegation.DelegatorId
                    };

                    var userList = securityUserRepo.GetEmployeesUsers(userCodes);
                    var mailingAddresses = GetToMailingList(userList);
                    // Mail goes out only when at least one address was found; a null or empty list
                    // skips the mail, and the save is still reported as a success.
                    if (mailingAddresses is {Count: > 0 })
                    {
                        var folderName = "EmployeeDelegation";
                        SendMailWithEmbeddedImagesAsync(ConnectionString, mailingAddresses, null, null, template.Subject,
                            template.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
                        folderName, empDelegation.DelegationId.Value, (int)Models.Common.MailFormList.EmployeeSuspension);
                    }
                    status = true;
                    resultMessage = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    status = false;
                    resultMessage = ValidationMessageRes.SaveFailed;
                }

                // The audit runs after the success message is set, comparing the snapshot taken
                // earlier with the row reloaded inside LogDataSave.
                if (status && AppSettings.AuditingDataEnabled)
                {
                    LogDataSave(empDelegation.DelegationId.Value, oldEntity);
                }

                return Json(new { status, resultMessage });
            }
            catch (Exception e)
            {

                // Any exception is logged and falls through to the GeneralError response below.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Application, "Save Request Type Error", false);
            }
            return Json(new
            {
                status = false,
                resultMessage = ValidationMessageRes.GeneralError
            });
        }


        /// <summary>
        /// Loads the delegation's employee and delegation names and its dates, then fetches the
        /// template by code. It renders only the body through RazorParse with those fields, giving
        /// dates as four-digit year, month and day joined by hyphens; the subject is returned
        /// unchanged.
        /// </summary>
        private EmailTemplateModel GetEmailTemplate(int delegationId, EmailTemplateCodes emailTemplateCode)
        {
            var repository = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
            var employeedata = repository.GetDetialById(delegationId);

            var emailTemplateRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var template = emailTemplateRepo.GetEmailTemplate((int)emailTemplateCode);
            var dataModel = new EmpDelegationFields
            {
                EmployeeName = employeedata.EmployeeName,
                DelegationName = employeedata.DelegationName,
                FromDate = employeedata.FromDate.ToString("yyyy-MM-dd"),
                ToDate = employeedata.ToDate.ToString("yyyy-MM-dd"),

            };

            template.Body = template.Body.RazorParse(dataModel);

            return template;
        }
        #endregion
        #endregion

        #region LogData

        /// <summary>
        /// Reads the request, user code and connection strings on the request thread and hands them
        /// to a background thread, which reloads the saved delegation as the new entity. A null
        /// oldEntity makes the entry a Create with "Inserting" remarks; otherwise it is an Update.
        /// IsBackground means the thread won't keep the process running.
        /// </summary>
        private void LogDataSave(int delegationId, EmpDelegationModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;


            var thread = new Thread(t =>
            {
                var repo = new EmployeeDelegationRepositry(
                    connectionString, CurrentLanguage);

                var delegation = repo.GetDelegationForLog(delegationId);

                var logModel = new LoggingModel
                {
                    NewEntity = delegation,
                    OldEntity = oldEntity,
                    Remarks = oldEntity == null
                        ? $"Inserting new Delegation for Employee {delegation.EmployeeId}"
                        : $"Updating Delegation for Employee {delegation.EmployeeId}",
                    RemarksAr = oldEntity == null
                        ? $"إضافة تفويض جديد للموظف {delegation.EmployeeId}"
                        : $"تعديل التفويض للموظف {delegation.EmployeeId}",
                    AuditType = oldEntity == null ? AuditTypes.Create : AuditTypes.Update
                };


                var logData = new List<LoggingModel> { logModel };

                LogAsync(request, userCode, SystemMenus.LogPermission, logData, connectionString,
                    loggingConnectionString);
            }) { IsBackground = true };
            thread.Start();
        }

        #endregion


        #region Actions

        #region Delete

        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {


            if (!CheckAuthorization((int)PersonalPrivileges.DelegationDelete))
            {
                return View(UnAuthorized);
            }
            try
            {
                var status = false;
                var resultMessage = string.Empty;
                var repository = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
                // In workflow mode, a delegation created with a workflow request has that request
                // removed through the API first. If the API fails, the local row is left alone and
                // the API message is returned.
                if (Convert.ToBoolean(CommonHelper.GetConfigParameter(ConfigurationConstant.WfAddRequestToWorkWithEmployeeDelegation).ConfigValue))
                {
                    if (repository.CheckIsAddRequest(id))
                    {
                        status = false;
                        WebApiResponse<bool> Result =
                            await apiservice.RemoveDelegationRequest(id);

                        if (!Result.IsSucceded)
                        {
                            return Json(new { status = false, resultMessage = Result.Message });
                        }

                        repository.Delete(id);
                        // On this path success follows from the API call and the Delete call;
                        // OperationResult isn't read.
                        status = true;

                    }
                    else
                    {
                        // A delegation with no workflow request, or any delegation when workflow
                        // mode is off, is judged by the repository's OperationResult.
                        repository.Delete(id);
                        if (repository.OperationResult >= 0)
                        {
                            status = true;
                        }
                    }
                }
                else
                {
                    repository.Delete(id);
                    if (repository.OperationResult >= 0)
                    {
                        status = true;
                    }
                }


                if (status)
                {
                    status = true;
                    resultMessage = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    resultMessage = ValidationMessageRes.DeleteFailed;
                }

                // The delete is audited only after a successful delete with auditing turned on.
                if (status && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(id);
                }

                return Json(new { status = status, resultMessage = resultMessage });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Application, "Delete Employee Delegation Error", false);
            }
            return Json(new
            {
                status = false,
                resultMessage = ValidationMessageRes.GeneralError
            });
        }

        /// <summary>
        /// The delegation is reloaded after the delete, and its current RowStatusCode is logged as
        /// the new value. The old value is always written as Active, not read before the delete,
        /// and the entry is recorded as an Update.
        /// </summary>
        private void LogDataDelete(int delegationId)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(t =>
            {

                var repo = new EmployeeDelegationRepositry(
                    connectionString, CurrentLanguage);

                var delegation = repo.GetDelegationForLog(delegationId);

                var logModel = new LoggingModel
                {
                    OldEntity = new EmpDelegationModel { DelegationId = delegationId, RowStatusCode = (int)RowStatuses.Active },
                    NewEntity = new EmpDelegationModel { DelegationId = delegationId, RowStatusCode = delegation.RowStatusCode },
                    Remarks = $"Removing Delegation for Employee {delegation.EmployeeId}",
                    RemarksAr = $"حذف التفويض للموظف {delegation.EmployeeId}",
                    AuditType = AuditTypes.Update
                };
                var logData = new List<LoggingModel> { logModel };

                LogAsync(request, userCode, SystemMenus.LogPermission, logData, connectionString,
                    loggingConnectionString);
            })
            { IsBackground = true };

            thread.Start();

        }

        #endregion


        #region EmployeesDelegation

        /// <summary>
        ///     Gets list of all employees.
        /// </summary>
        public JsonResult GetEmployeesDelegation()
        {
            // Employees at the current user's location, with an empty filter and an empty division
            // code.
            var repository = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
            var data = repository.GetEmployeesDelegation(CurrentUser.LocationCode, "", "");
            return Json(data, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        ///     Gets list of all employees.
        /// </summary>
        public JsonResult GetEmployeesDelegationFilter(string filter = "",string divisionCode="")
        {
            // Same lookup as above, with the client's filter text and division code passed
            // through; both default to empty.
            var repository = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
            var data = repository.GetEmployeesDelegation(CurrentUser.LocationCode,filter, divisionCode);
            return Json(data, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        ///     Gets the delegation employees of an employee.
        /// </summary>
        public JsonResult GetCurrentEmployeesDelegation(int empcode)
        {
            // Returns the delegation records of the given employee within the current user's
            // location.
            var repository = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
            var data = repository.GetEmployeeDelegation(CurrentUser.LocationCode,empcode);
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        ///     Gets the delegable request types of a request type group.
        /// </summary>
        public ActionResult RequestTypesDetails(int? id, int requestTypeGroupCode)
        {
            // Same request-type list as the form, limited to one request type group. The group
            // code is an int, so only a number goes into the query text.
            var requestTypes = new List<EmpDelegationDetailModel>();
            var requestTypeList = DapperDataLayer
                .Query<RequestTypeModel>(ConnectionString,
                        $"select * from WF_RequestType  where IsUsed=1 and CanDelegation =1 and RequestTypeGroupCode  = {requestTypeGroupCode} ", null)
                .ToList();
            foreach (var requestType in requestTypeList)
            {
                var platformView = new EmpDelegationDetailModel
                {
                    DelegationTypeId = requestType.RequestTypeId.GetValueOrDefault(),
                    RequestTypeName = CurrentLanguage == Languages.Arabic ? requestType.RequestTypeName : requestType.RequestTypeNameEn,
                };
                requestTypes.Add(platformView);
            }
            ViewBag.empDelegationDetailsList = requestTypes;

            var repository = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);

            // For an existing delegation, its picked request types and the comma-joined section
            // codes are rebuilt the same way as in the Save form.
            if (id.HasValue)
            {
                var empDetail = repository.GetById(id.Value);

                ViewBag.DelegationRequestTypes = repository.GetDelegationRequestTypes(id.Value);
                var strSectionCodes = string.Empty;
                foreach (var section in empDetail.Emp_DelegationSection)
                {
                    strSectionCodes += section.SectionCode + ",";
                }
                if (strSectionCodes.Length > 0)
                    strSectionCodes = strSectionCodes.Remove(strSectionCodes.Length - 1);
                ViewBag.strSectionCodes = strSectionCodes;

            }
            else
            {
                ViewBag.DelegationRequestTypes = new List<EmpDelegationDetailModel>();
                ViewBag.strSectionCodes = string.Empty;
            }

            // Returns only the _RequestTypes partial, which reads its data from the ViewBag values
            // set above.
            return PartialView("_RequestTypes");
        }

        #endregion
        #endregion
        #endregion
    }
}
