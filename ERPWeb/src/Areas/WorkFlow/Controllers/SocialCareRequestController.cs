/*
 * Serves the social care request pages of the workflow area. It lists the signed-in user's
 * requests, builds and posts the create/edit form, deletes and cancels requests, and returns
 * details and employee data as partial views or JSON. Almost every data operation goes through the
 * injected workflow API service, whose integration header is stamped with the social care request
 * type in the constructor so the calls made through it carry that type. The posting Save action
 * and Delete and Cancel answer with a JSON object of status and message. Delete and Cancel call
 * StartWorkFlowHub whatever the outcome, while Save calls it only after a successful save.
 * GetEmpInfo alone reads from an employee repository through the connection string instead of the
 * service.
 */
using BLL.Base;
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Microsoft.CSharp.RuntimeBinder;
using Models.Base;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATOArchitectureBase;
using DALTATOArchitectureBase.Paging;
using Models.Personal;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class SocialCareRequestController : WorkFlowBaseController
    {
        const RequestType RequestTypeEnum = RequestType.SocialCareRequest;
        /// <summary>
        /// Integer form of the request type, used to stamp search filters, saved models, the
        /// integration header and the hub notification.
        /// </summary>
        const int RequestTypeInt = (int)RequestTypeEnum;

        readonly IApiWorkFlowService _apiWFService;

        public SocialCareRequestController(IApiWorkFlowService apiWFService)
        {

            _apiWFService = apiWFService;
            // The header is set on the injected service's integration manager once, before any
            // action runs, so later calls through _apiWFService from this controller carry this
            // request type.
            _apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #region Index
        /// <summary>
        /// Index
        /// </summary>
        /// <returns></returns>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {
            (int)SecurityPrivilege.SocialCareRequest
            })]
        public async Task<ActionResult> Index()
        {
            // Only a null result object leads to the failure view; a result whose Response is null
            // still reaches the view with a null SocialCareTypes list.
            var result = await _apiWFService.GetSocialCareType();

            if (result == null)
                return View(ApiResponseFailure);

            ViewBag.SocialCareTypes = result.Response;
            return View();
        }
        #endregion

        #region SocialCareRequest_Read
        /// <summary>
        /// SocialCareRequest_Read
        /// </summary>
        /// <param name="request"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<ActionResult> SocialCareRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are overwritten on the server, so the grid lists only the
            // signed-in user's requests of this type, whatever the client sent in these fields.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            // Translates the Kendo grid's page and sort state into the service's paging request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = (await _apiWFService.GetSearchSocialCareRequest(searchModel)).Response;
            // A missing response becomes an empty paging result, so the grid receives an empty
            // data set.
            if (response == null)
            {
                response = new PagingResult<SocialCareRequestOutPutGridModel>();
            }

            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Save
        /// <summary>
        /// Save
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {
            (int)SecurityPrivilege.SocialCareRequest_Add,
            (int)SecurityPrivilege.SocialCareRequest_Edit
        })]
        public async Task<ActionResult> Save(int? id)
        {
            // The client's local time is derived from UTC and reused below in both Gregorian and
            // Hijri form.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;

            if (id != null)
            {
                // Edit path: the stored request is loaded and then stamped with the current user,
                // time and language before the form is shown.
                model = (await _apiWFService.GetSocialCareRequest(id.GetValueOrDefault())).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime,
                    DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);
            }
            else
            {
                // New path: the factory fills creator, employee and dates, and an empty
                // SocialCareRequestModel is attached so the form's booking fields have an object
                // to bind to.
                model = Models.WorkFlow.ApiDto.ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode,
                    CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                model.SocialCareRequestNavigations = new SocialCareRequestModel();

                // The track is looked up only when the user is linked to an employee; without a
                // track, TrackName and TrackCode keep their defaults.
                if (CurrentUser.EmployeeCode != null)
                {
                    var track = (await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), (int)RequestType.SocialCareRequest)).Response;
                    if (track != null)
                    {
                        model.TrackName = CurrentLanguage == Languages.Arabic ? track.TrackName : track.TrackNameEn;
                        model.TrackCode = track.TrackId.GetValueOrDefault();
                    }
                }
            }
            return PartialView(model);
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {
            (int)SecurityPrivilege.SocialCareRequest_SaveAndSend
        })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // The converted time is not kept here; this post does not use a client timestamp.
            GetClientDateTime(DateTime.UtcNow);

            if (model.MasterRequestCode != null)
            {
                // An existing request can be edited only while it has no approvals, MainType is 0
                // and the current user created it; any other case is refused before validation.
                if (model.HaveAnyApproval || model.MainType != 0 || model.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new
                    {
                        status = false,
                        message = Models.WorkFlow.Resources.WFCommonRes.MsgCantEditRequestHaveAction
                    });
                }
            }

            DateTime? startRequestDate = model.SocialCareRequestNavigations.StartBookingDate;
            DateTime? endRequestDate = model.SocialCareRequestNavigations.EndBookingDate;

            // The order check applies only when both dates are given, and equal dates pass. A
            // start on the 10th with an end on the 5th of the same month is rejected.
            if (startRequestDate != null && endRequestDate != null)
            {
                if (startRequestDate > endRequestDate)
                {
                    return Json(new
                    {
                        status = false,
                        message = Models.WorkFlow.Resources.SocialCareRequestRes.MsgEndBookingDateMustGraterThanStartBookingDate

                    });
                }
            }
            // Model validation runs after the custom checks, so an edit refusal or date-order
            // message is returned ahead of binding errors.
            if (!ModelState.IsValid)
            {
                return Json(new { status = false, message = GetModelError() });
            }

            string message = string.Empty;
            // The request type is forced server-side regardless of the posted value.
            model.RequestTypeCode = RequestTypeInt;

            WebApiResponse<MasterRequestPostResponseModel> response;
            // A present MasterRequestCode selects edit, an absent one selects add.
            if (model.MasterRequestCode != null)
            {
                response = await _apiWFService.EditSocialCareRequest(model, model.MasterRequestCode);
            }
            else
            {
                response = await _apiWFService.AddSocialCareRequest(model);
            }

            // The API's own message is returned unchanged, and the workflow hub is not notified on
            // failure.
            if (!response.IsSucceded)
            {
                return Json(new
                {
                    status = false,
                    message = response.Message
                });
            }

            // Success always answers with the save-with-email message, whatever text the API
            // returned.
            message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail;

            StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new
            {
                status = response.IsSucceded,
                message = message
            });
        }

        #endregion

        #region Delete
        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {
                (int)SecurityPrivilege.SocialCareRequest_Delete
        })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status; string message;
            // Any exception from the service is logged and turned into the general error message
            // instead of propagating.
            try
            {
                var response = await _apiWFService.RemoveSocialCareRequest(id);

                if (response.IsSucceded)
                {
                    status = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = response.Message;

                }
            }
            catch (Exception ex)
            {
                status = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.LogSoft, "Delete SocialCare Request Request Error");
            }

            // The hub is notified after every delete attempt, including failed ones.
            StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new
            {
                status = status,
                message = message
            });
        }

        #endregion

        #region Cancel
        /// <summary>
        /// Cancel
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {
            (int)SecurityPrivilege.SocialCareRequest_Cancel
        })]
        public async Task<ActionResult> Cancel(int id)
        {
            // If the service answers without success, status stays false and the message stays an
            // empty string, because only the success branch sets them.
            bool status = false;
            string message = string.Empty;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var model = new ApiMasterRequestsModel();

                // The cancel payload is built from just the request id, the current user and the
                // client time in both calendars.
                model.CreateFactoryForCancelRequest(id,
                    CurrentUser.UserCode, clientDateTime,
                    DateUtilities.ConvertDateToHijri(clientDateTime));

                var response = await _apiWFService.CancelRequest(model);

                if (response.IsSucceded == true)
                {
                    message = Models.WorkFlow.Resources.WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.LogSoft, "Cancel Social Care Request Request Error");
            }

            StartWorkFlowHub((RequestType)RequestTypeInt);

            // Unlike Delete, this result is allowed over GET.
            return Json(new
            {
                status = status,
                message = message
            }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Details
        /// <summary>
        /// Details
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<ActionResult> Details(int id)
        {
            // The service's Response is passed to the partial view as is, even when it is null.
            var model = (await _apiWFService.GetSocialCareRequestDetails(id)).Response;
            return PartialView(model);
        }

        #endregion

        #region GetEmpInfo
        /// <summary>
        /// GetEmpInfo
        /// </summary>
        /// <param name="employeeCode"></param>
        /// <returns></returns>
        public JsonResult GetEmpInfo(int employeeCode)
        {
            // Reads the employee directly from the database. A missing hiring date becomes the
            // default DateTime and is formatted as "01/01/0001"; the Hijri date is passed through
            // unformatted.
            var emp = new EmployeeRepository(ConnectionString, CurrentLanguage).GetById(employeeCode);
            return Json(new
            {
                positionName = emp.PositionName,
                hiringDate = emp.HiringDate.GetValueOrDefault().ToString("dd/MM/yyyy"),
                HiringDateHijri = emp.HiringDateHijri,
                nationalityName = emp.NationalityName,
                sectionName = emp.SectionName,
                LevelName = emp.LevelName,
                LevelCode = emp.LevelCode,
            }, JsonRequestBehavior.AllowGet);
        }


        #endregion

        /// <summary>
        /// GetEmpDataBySocialCareTypeCode
        /// </summary>
        /// <param name="employeeCode"></param>
        /// <param name="socialCareTypeCode"></param>
        /// <param name="startBookingDate"></param>
        /// <param name="masterRequestCode"></param>
        /// <returns></returns>
        public async Task<JsonResult> GetEmpDataBySocialCareTypeCode(
           int employeeCode,
           int socialCareTypeCode,
           DateTime? startBookingDate,
           int? masterRequestCode)
        {
            // The year comes from the start booking date when given, otherwise from the server's
            // local clock, not the client time used elsewhere. A start date in March of a year
            // yields that year.
            int year = startBookingDate != null ? startBookingDate.Value.Year : DateTime.Now.Year;

            // masterRequestCode is forwarded as is, so it is null for a request that has not been
            // saved yet.
            var model = (await _apiWFService.GetEmpDataBySocialCareTypeCode(employeeCode,
                                                                             socialCareTypeCode,
                                                                             masterRequestCode,
                                                                             year))
                                                                            .Response;

            return Json(model, JsonRequestBehavior.AllowGet);
        }
    }
}
