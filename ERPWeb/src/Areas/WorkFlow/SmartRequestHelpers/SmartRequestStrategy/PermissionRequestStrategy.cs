/*
 * Collects a time-permission request over successive calls, one answer per call, storing each on
 * the shared permission model and naming the next expected input in the returned PropertyName. The
 * path runs through start (permission types), TimePermissionCode (statuses are then offered),
 * ComeLateOrOutEarly and PermissionsDate. An AttachementFilePath step follows when the chosen type
 * needs one, then TimeFrom, and finally TimeTo, which computes the duration and submits the
 * request. A service lookup that reports failure, or input that fails to parse or validate,
 * returns the invalid-data reply with IsValid false. Values set early, such as EmployeeId and
 * TimePermissionCode, are read later, so one instance must serve the whole conversation.
 */
using ERPWeb.Helper;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy;

public class PermissionRequestStrategy : IRequestStrategy
    {
        private readonly IApiWorkFlowService _apiWFService;
        private readonly ApiPermissionRequestModel _permissionRequestModel;

        public PermissionRequestStrategy(IApiWorkFlowService apiWFService, ApiPermissionRequestModel permissionRequestModel)
        {
            _apiWFService = apiWFService;
            _permissionRequestModel = permissionRequestModel;
        }

        /// <summary>
        /// Step names other than "start" are compared case-insensitively with the model's property
        /// names. The PropertyName values returned below are those same names, so each reply routes
        /// the next call to the matching branch.
        /// </summary>
        public async Task<BotResponse> ProcessRequest(
            string choiceValue,
            string message,
            string propertyName,
            List<string>? filesName,
            string? currentUserFolderName = null,
            string? ConnectionString = null)
        {
            var response = new BotResponse(RequestType.PermissionRequest);

            if (propertyName == "start")
            {
                var data = await _apiWFService.GetTimePermissionsTypesList();
                // A failed lookup returns at once. On success each type becomes a choice whose
                // value is its code, which the next step parses back as an int.
                if (!data.IsSucceded)
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }
                else
                {
                    response.Message = SmartRequestRes.PermissionRequestSelectPermissionType;
                    response.MessageType = MessageType.ChoiceList;
                    response.Choices = data.Response.Select(p => new ChoiceOption
                    {
                        Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                        Value = p.TimePermissionCode.ToString(),
                        Icon = "fa-solid fa-clock"
                    }).ToList();
                    response.PropertyName = "TimePermissionCode";
                    response.RequestType = RequestType.PermissionRequest;
                    // The employee is taken from the signed-in user here, as 0 when absent, and
                    // later becomes the only entry of EmployeeCodesList.
                    _permissionRequestModel.EmployeeId = CommonHelper.CurrentUser.EmployeeCode ?? 0;

                    return response;
                }
            }
            // This plain if, rather than else if, behaves the same because the start branch above
            // returns on both paths.
            if (propertyName.ToLower() == nameof(_permissionRequestModel.TimePermissionCode).ToLower())
            {
                if (int.TryParse(choiceValue, out int code))
                {
                    // The code is stored only after the statuses load, so a failed lookup leaves
                    // TimePermissionCode as it was.
                    var data = await _apiWFService.GetPermissionStatuses();

                    if (!data.IsSucceded)
                    {
                        response.Message = SmartRequestRes.InvalidData;
                        response.MessageType = MessageType.Text;
                        response.IsValid = false;
                        return response;
                    }
                    else
                    {
                        _permissionRequestModel.TimePermissionCode = (byte)code;
                        response.Message = SmartRequestRes.PermissionRequestSelectPermissionStatus;
                        response.MessageType = MessageType.ChoiceList;
                        // Each status choice's value is its ComeLateOrOutEarly code, which the
                        // next step parses as an int.
                        response.Choices = data.Response.Select(p => new ChoiceOption
                        {
                            Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                            Value = p.ComeLateOrOutEarly.ToString(),
                            Icon = "fa-solid fa-fingerprint",
                            Color = "primary"
                        }).ToList();
                        response.PropertyName = "ComeLateOrOutEarly";
                        return response;
                    }
                }
            }
            else if (propertyName.ToLower() == nameof(_permissionRequestModel.ComeLateOrOutEarly).ToLower())
            {
                if (int.TryParse(choiceValue, out int comeLaterOrOutEarly))
                {

                    // The step goes on only if this status lookup succeeds; a failure returns the
                    // invalid-data reply without storing the choice.
                    var response1 = await _apiWFService.GetPermissionStatuses();
                    if (!response1.IsSucceded)
                    {
                        response.Message = SmartRequestRes.InvalidData;
                        response.MessageType = MessageType.Text;
                        response.IsValid = false;
                        return response;

                    }



                    _permissionRequestModel.ComeLateOrOutEarly = (byte)comeLaterOrOutEarly;
                    response.Message = SmartRequestRes.PermissionRequestInsertDate;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = "PermissionsDate";
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(_permissionRequestModel.PermissionsDate).ToLower())
            {
                // Unlike the time steps, an unparsable date returns the invalid-data reply right
                // here rather than falling through to the end.
                if (DateTime.TryParse(message, out var date))
                {
                    _permissionRequestModel.PermissionsDate = date;
                    // The check uses the permission type chosen earlier. When it reports true the
                    // attachment step is inserted before TimeFrom; otherwise the flow goes
                    // straight to TimeFrom.
                    var responseCheckAttatmentMandatory = await _apiWFService.CheckIsPermissionsTypeAttachmentMandatory(_permissionRequestModel.TimePermissionCode);
                    if (responseCheckAttatmentMandatory.Response)
                    {
                        response.Message = SmartRequestRes.Attachement;
                        response.MessageType = MessageType.Attachement;
                        response.PropertyName = "AttachementFilePath";
                    }
                    else
                    {
                        response.Message = SmartRequestRes.PermissionRequestInsertTimeFrom;
                        response.MessageType = MessageType.Text;
                        response.PropertyName = nameof(_permissionRequestModel.TimeFrom);
                    }
                    return response;
                }
                else
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(_permissionRequestModel.AttachementFilePath).ToLower())
            {
                // A null or empty file list is refused. When several files arrive, only the first
                // name is kept.
                if (filesName == null || filesName.Count == 0)
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;

                }
                else
                {
                    _permissionRequestModel.AttachementFilePath = filesName[0];
                    response.Message = SmartRequestRes.PermissionRequestInsertTimeFrom;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = nameof(_permissionRequestModel.TimeFrom);
                    return response;

                }

            }
            else if (propertyName.ToLower() == nameof(_permissionRequestModel.TimeFrom).ToLower())
            {
                // The input must be a time of day. "08:30" parses with Days 0 and is accepted,
                // while "1.02:00" parses as one day and two hours and is rejected by the Days
                // check.
                if (TimeSpan.TryParse(message, out var time) && time.Hours < 24 && time.Days == 0)
                {
                    _permissionRequestModel.TimeFrom = time;
                    response.Message = SmartRequestRes.PermissionRequestInsertTimeTo;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = nameof(_permissionRequestModel.TimeTo);
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(_permissionRequestModel.TimeTo).ToLower())
            {
                // The end must also be strictly later than the stored start. With TimeFrom 08:30,
                // an end of 08:30 or 07:00 is refused; 10:15 is accepted and gives TotalMinutes
                // 105 below.
                if (TimeSpan.TryParse(message, out var time) && time.Hours < 24 && time.Days == 0 && time > _permissionRequestModel.TimeFrom)
                {
                    _permissionRequestModel.TimeTo = time;
                    // Minutes are end minus start; an end not after the start, including a range
                    // crossing midnight, is rejected above.
                    _permissionRequestModel.TotalMinutes = (int)_permissionRequestModel.TimeTo.Subtract(_permissionRequestModel.TimeFrom).TotalMinutes;
                    // The request is filed for a list of employees, which here holds only the
                    // requesting employee.
                    _permissionRequestModel.EmployeeCodesList = new List<int>();
                    _permissionRequestModel.EmployeeCodesList.Add(_permissionRequestModel.EmployeeId);
                    var apiResponse = await _apiWFService.AddPermissionRequest(_permissionRequestModel);
                    if (apiResponse.IsSucceded)
                    {
                        response = MessageProcessor.ProcessSaveSuccess(ValidationMessageRes.SaveSuccess, RequestType.PermissionRequest);
                        return response;
                    }
                    else
                    {
                        response = MessageProcessor.ProcessSaveFailed(apiResponse.Message, RequestType.PermissionRequest);
                        return response;
                    }
                }
            }

            // Reached by an unparsable code, status choice or time, by an end time not after the
            // start, or by an unknown step name.
            response.Message = SmartRequestRes.InvalidData;
            response.MessageType = MessageType.Text;
            response.IsValid = false;
            return response;
        }
    }
