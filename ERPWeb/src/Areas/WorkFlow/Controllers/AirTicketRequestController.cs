/*
 * Serves the MVC pages and JSON endpoints for air ticket workflow requests. Each action passes its
 * work to the injected workflow API service and shapes the reply for Kendo grids and forms. The
 * constructor stamps the service's integration header with the air ticket request type, so every
 * later call through that service carries it. Reads fill a RequestSearch with the current user's
 * codes and fixed filters before calling the service. Writes (save, cancel, delete) return JSON
 * with IsSuccess and Message, and after an add, or a successful cancel or delete, they start the
 * workflow hub for air ticket requests.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Personal;
using Models.Personal;
using Models.Common;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class AirTicketRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Shared by every action; its integration manager's header is set once per controller
        /// instance, in the constructor.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;
        public AirTicketRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // This runs before any action, so each API call made through the service is tagged
            // with the air ticket request type.
            _apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        const RequestType RequestTypeEnum = RequestType.AirTicket;
        /// <summary>
        /// The integer form is what the API calls and search filters take; both constants come from
        /// the same enum member.
        /// </summary>
        const int RequestTypeInt = (int)RequestTypeEnum;

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.AirTicketViewRequest })]
        public async Task<ActionResult> Index()
        {
            // A null request type from the API makes the view render with the failure model
            // instead of the normal page.
            if (await _apiWFService.GetRequestType(RequestTypeInt) == null)
                return View(ApiResponseFailure);

            return View();
        }

        /// <summary>
        /// Kendo grid read. The user, employee and request type filters are set on the server,
        /// overwriting any values the client posted. The grid's paging state is converted into the
        /// API's paging request.
        /// </summary>
        public async Task<ActionResult> AirTicketRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.CurrentUserEmployeeCode = CurrentUser.EmployeeCode;

            searchModel.SrchRequestType = RequestTypeInt;

            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var objDataApiResponse = await _apiWFService.GetSearchAirTicketRequest(searchModel);
            var objData = objDataApiResponse.Response;
            // A null response becomes an empty paging result, so the grid gets an empty data set.
            if (objData == null)
                objData = new DALTATOArchitectureBase.Paging.PagingResult<AirTicketRequestGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(objData), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the add or edit form. Arguments arrive encrypted in the URL: strId decrypts to
        /// the request code, where 0 means a new request. strUnitNumber, when given, is the
        /// vacation unit number handed to the view. strEmployeeId, when given on an add, prefills
        /// the form for that employee instead of the current user.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.AirTicketAddRequest, (int)Privileges.AirTicketEditRequest })]
        public async Task<ActionResult> Save(string strId, string strUnitNumber, string strEmployeeId)
        {
            // A decrypted value that is not an integer makes Convert.ToInt32 throw.
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            if (strUnitNumber != null)
            {

                double unitNumber = Convert.ToDouble(EncryptionManager.DecryptUrl(strUnitNumber));
                ViewBag.UnitNumber = unitNumber;
            }
            // Client-local time is used for all default dates, and the Hijri equivalent is
            // computed from it.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

            // This filter is used on both add paths to fetch vacation requests that are department
            // and HR accepted and marked as requiring an air ticket.
            var request = new RequestSearch();
            request.SrchMainType = 0;
            request.DeptAccepted = true;
            request.HRAccepted = true;
            request.SrchUserId = CurrentUser.UserCode;
            request.SrchAirTicketRequired = (byte)AirTicketRequired.YES;



            AirTicketRequestModel model;
            // Edit path: the stored request is loaded, and its unit vacation number replaces any
            // unit number decoded from the URL.
            if (id != 0)
            {
                //edit
                var editModelApi = await _apiWFService.GetAirTicketRequest(id);
                model = editModelApi.Response;
                // Passes the editing user, the client date in Gregorian and Hijri, and the current
                // language to the loaded model before it is shown.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);
                ViewBag.UnitNumber = model.UnitVacationNumber;


            }
            else
            {
                if (strEmployeeId != null)
                {

                    // Add on behalf of an employee: the decoded id goes to the view and to the
                    // vacation search, so the airline code comes from that employee.
                    int employeeIdFromVacation = Convert.ToInt32(EncryptionManager.DecryptUrl(strEmployeeId));
                    ViewBag.EmployeeIdFromVacation = employeeIdFromVacation;
                    request.SrchEmployeeId = employeeIdFromVacation;
                    var combined = await _apiWFService.GetVacationsAndAirlineEmplyee(request);
                    var combinedVacationsRequest = combined.Response.CombinedVacationRequests;
                    var airlineModel = combined.Response.AirlineCode;
                    // Both add paths build the model the same way, with the ticket from and to
                    // dates both defaulting to today in Gregorian and Hijri.
                    model = AirTicketRequestModel.CreateFactory(CurrentUser.UserCode, null, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                    model.TicketFromDate = clientDateTime;
                    model.TicketFromDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                    model.TicketToDate = clientDateTime;
                    model.TicketToDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                    model.EmployeeCode = employeeIdFromVacation;
                    // A null airline code, or one of zero or less, leaves GoingAirlineCode at its
                    // default.
                    if (airlineModel != null && airlineModel > 0)
                        model.GoingAirlineCode = airlineModel.Value;
                    // The approval track is looked up for this employee and request type. Its name
                    // is chosen by UI language (the Arabic name for Arabic, the English name
                    // otherwise), and a missing track id becomes 0.
                    var empTrackRes = await _apiWFService.GetEmployeeTrack(employeeIdFromVacation, RequestTypeInt);
                    var empTrack = empTrackRes.Response;
                    if (empTrack != null)
                    {
                        model.TrackName = CurrentLanguage == Languages.Arabic ? empTrack.TrackName : empTrack.TrackNameEn;
                        model.TrackCode = empTrack.TrackId.GetValueOrDefault();
                    }
                }
                else
                {
                    // Add for oneself: the current user's employee code drives the vacation search
                    // and, when present, the track lookup.
                    request.SrchEmployeeId = CurrentUser.EmployeeCode;
                    //Add
                    model = new AirTicketRequestModel();
                    var result = await _apiWFService.GetVacationsAndAirlineEmplyee(request);
                    var combinedVacationsRequest = result.Response.CombinedVacationRequests;
                    var airlineModel = result.Response.AirlineCode;
                    model = AirTicketRequestModel.CreateFactory(CurrentUser.UserCode, null, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                    model.TicketFromDate = clientDateTime;
                    model.TicketFromDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                    model.TicketToDate = clientDateTime;
                    model.TicketToDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                    if (airlineModel != null && airlineModel > 0)
                        model.GoingAirlineCode = airlineModel.Value;
                    // With no employee code the track lookup is skipped, and TrackName and
                    // TrackCode stay unset.
                    if (CurrentUser.EmployeeCode != null)
                    {
                        var empTrackRes = await _apiWFService.GetEmployeeTrack((int)CurrentUser.EmployeeCode, RequestTypeInt);
                        var empTrack = empTrackRes.Response;
                        if (empTrack != null)
                        {
                            model.TrackName = CurrentLanguage == Languages.Arabic ? empTrack.TrackName : empTrack.TrackNameEn;
                            model.TrackCode = empTrack.TrackId.GetValueOrDefault();
                        }
                    }
                }

            }

            // Ajax calls get only the partial form; normal requests get the full view.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        /// <summary>
        /// Posted form save. A missing AirTicketRequestCode means add; otherwise the request with
        /// that code is edited. Invalid model state returns the model errors without calling the
        /// API.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3069 })]
        public async Task<ActionResult> Save(AirTicketRequestModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { IsSuccess = false, Message = GetModelError() });

            string message = string.Empty;

            var isAdd = !model.AirTicketRequestCode.HasValue;

            bool result;
            DALTATO.Integration.Dto.WebApiResponse<AirTicketRequestModel> apiResult;
            if (model.AirTicketRequestCode.HasValue)
            {
                apiResult = await _apiWFService.EditAirTicketRequest(model, model.AirTicketRequestCode);
                result = apiResult.IsSucceded;
            }
            else
            {
                apiResult = await _apiWFService.AddAirTicketRequest(model);
                result = apiResult.IsSucceded;
            }

            // These two checks set result and message from the API outcome. A failure uses the API
            // message, or the general error when that is empty; a success keeps the API message.
            if (apiResult.IsSucceded == false)
            {
                result = false;
                message = string.IsNullOrEmpty(apiResult.Message) ? ValidationMessageRes.GeneralError : apiResult.Message;

            }

            if (apiResult.IsSucceded == true)
            {
                result = true;
                message = apiResult.Message;
            }

            // The hub is started after every add, whatever the API outcome; edits do not start it.
            if (isAdd)
            {
                //Info: start WorkFlowHub and GetMyRequests in WorkFlowHub 
                StartWorkFlowHub(RequestType.AirTicket);
            }

            // On failure the message already holds the API text or the general error, so this
            // fallback to the save-with-email text matters for a success with no API message.
            return Json(new { IsSuccess = result, Message = (!string.IsNullOrEmpty(message) ? message : (message = ValidationMessageRes.SaveSuccessWithSendingEmail)) });
        }

        /// <summary>
        /// Builds a cancellation model for the request code with the current user and client date,
        /// sends it, and maps the outcome to the cancel success or failure text.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.AirTicketCancelRequest })]
        public async Task<ActionResult> Cancel(int id)
        {
            var result = false;
            string message = string.Empty;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

            try
            {
                var model = new AirTicketRequestModel();
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                var apiResult = await _apiWFService.CancelAirTicketRequest(model);
                if (apiResult.IsSucceded)
                {
                    message = $"{WFCommonRes.RequestCancelSaveSuccessWithSendingEmail}";
                    result = true;
                }
                else
                {
                    message = $"{WFCommonRes.CancelRequestFailed}";
                    result = false;
                }
            }
            catch (Exception exc)
            {
                // Any exception from the model setup or the API call is logged under the ERP
                // category and reported as the general error, without rethrowing.
                result = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.ERP,
                    "Cancel Air Ticket Request Error");
            }
            // Only a successful cancel starts the hub.
            if (result)
            {
                //Info: start WorkFlowHub and GetMyRequests in WorkFlowHub 
                StartWorkFlowHub(RequestType.AirTicket);
            }
            return Json(new { IsSuccess = result, Message = message });
        }


        /// <summary>
        /// Signatures and Details both pass the API response straight through as the model: partial
        /// for Ajax calls, the full view otherwise. A null response reaches the view as is.
        /// </summary>
        public async Task<ActionResult> AirTicketRequestSignatures(int id)
        {
            var objData = await _apiWFService.GetAirTicketRequestSignatures(id);
            var data = objData.Response;
            if (Request.IsAjaxRequest())
                return PartialView(data);

            return View(data);
        }

        public async Task<ActionResult> Details(int id)
        {
            var objData = await _apiWFService.GetAirTicketRequestDetails(id);
            var data = objData.Response;
            if (Request.IsAjaxRequest())
                return PartialView(data);

            return View(data);
        }

        /// <summary>
        /// Delete follows the same pattern as Cancel. The API outcome maps to the delete success or
        /// failure text, exceptions are logged and shown as the general error, and the hub starts
        /// only on success.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.AirTicketDeleteRequest })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            var result = false;
            string message = string.Empty;

            try
            {
                var response = await _apiWFService.RemoveAirTicketRequest(id);
                if (response.IsSucceded)
                {
                    result = true;
                    message = $"{ValidationMessageRes.DeleteSuccess}";
                }
                else
                {
                    result = false;
                    message = $"{ValidationMessageRes.DeleteFailed}";
                }
            }
            catch (Exception exc)
            {
                result = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.ERP,
                    "Delete Air Ticket Request Error");
            }

            if (result)
            {
                //Info: start WorkFlowHub and GetMyRequests in WorkFlowHub 
                StartWorkFlowHub(RequestType.AirTicket);
            }

            return Json(new { IsSuccess = result, Message = message });
        }


        public async Task<JsonResult> GetConsumedAirTicketRequest(int employeeCode, DateTime ticketFromDate, string ticketFromDateHijri)
        {
            DateTime startDate = ticketFromDate;
            // Returns the API's consumed air ticket data for the employee, counted from the given
            // ticket start date, as JSON.
            var result = await _apiWFService.GetConsumedAirTicketRequest(employeeCode, startDate);
            var consumedAirTicket = result.Response;
            return Json(consumedAirTicket, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetAirLineCodeByEmployee(int employeeCode)
        {
            var result = await _apiWFService.GetAirlineEmployee(employeeCode);
            var airlineCode = result.Response;
            // A null airline code is sent as 0, so the client always receives a value.
            return Json(airlineCode == null ? 0 : airlineCode, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Grid read for the vacation requests a ticket can be linked to. When the vacation link
        /// config is on and a nonzero unit number is given, only that one vacation is returned,
        /// marked combined. Otherwise the employee's accepted vacations needing a ticket are
        /// listed, and the one with the matching unit number is flagged combined.
        /// </summary>
        public async Task<ActionResult> CombinedVacationsRequest_Read([DataSourceRequest] DataSourceRequest request, int? SrchEmployeeId, double? unitNumber)
        {
            // A null config value reads as false; text other than true or false, in any letter
            // case, makes Convert.ToBoolean throw.
            var vacationLink =
                Convert.ToBoolean(CommonHelper.GetConfigParameter("EnableVacationAirTicketLink").ConfigValue);
            if (unitNumber != null && unitNumber != 0 && vacationLink)
            {
                // The double unit number is truncated to long for the lookup, so 12.0 becomes 12.
                var result = await _apiWFService.GetCombinedVacationRequestDetails((long)unitNumber);
                var combinedVacationRequest = result.Response;
                combinedVacationRequest.IsCombined = true;
                var list = new List<ApiCombinedVacationsRequestModel>();
                list.Add(combinedVacationRequest);
                return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            var requestBody = new RequestSearch();
            // With no employee id given, the current user's employee code is used.
            requestBody.SrchEmployeeId = SrchEmployeeId ?? CurrentUser.EmployeeCode;
            requestBody.SrchMainType = 0;
            requestBody.DeptAccepted = true;
            requestBody.HRAccepted = true;
            requestBody.SrchUserId = CurrentUser.UserCode;
            requestBody.SrchAirTicketRequired = (byte)AirTicketRequired.YES;
            var apiResult = await _apiWFService.GetVacationsAndAirlineEmplyee(requestBody);
            var apiCombinedVacationsRequest = apiResult.Response;
            List<ApiCombinedVacationsRequestModel> combinedVacationsRequest = apiCombinedVacationsRequest.CombinedVacationRequests;
            // Every item's IsCombined is reset, so only items with a matching unit number are
            // true, and with no unitNumber all are false. For example, unitNumber 5 and items with
            // unit numbers 4, 5 and 7 give false, true, false.
            foreach (var item in combinedVacationsRequest)
            {
                if (unitNumber != null && item.UnitNumber == unitNumber)
                {
                    item.IsCombined = true;
                    continue;
                }

                item.IsCombined = false;

            }
            return Json(combinedVacationsRequest.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
