/*
 * Drives a resignation request through successive calls, storing each answer on the shared
 * resignation model and naming the next expected input in the returned PropertyName. Once the
 * reason is chosen, an organization-structure lookup for the employee decides the next step. A
 * non-empty result makes the user confirm going on or close the request; otherwise the date is
 * asked for directly. After the date come three yes/no questions (salary advance, air ticket,
 * visa), then a required attachment and a comment. The comment step looks up a track from the
 * employee and reason and submits; bad input, an unknown step or a missing track ends in an
 * invalid-data or failure reply.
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

public class ResignationRequestStrategy : IRequestStrategy
{
    private readonly IApiWorkFlowService _apiWFService;
    private readonly ApiResignationRequestModel _resignationRequestModel;
    public ResignationRequestStrategy(IApiWorkFlowService apiWFService, ApiResignationRequestModel resignationRequestModel)
    {
        _apiWFService = apiWFService;
        _resignationRequestModel = resignationRequestModel;
    }

    /// <summary>
    /// Apart from "start", which must match exactly, each step name is compared case-insensitively.
    /// "ReviewManager" is a step name with no matching model property.
    /// </summary>
    public async Task<BotResponse> ProcessRequest(
      string choiceValue,
    string message,
    string propertyName,
    List<string> filesName,
    string currentUserFolderName = null,
    string ConnectionString = null)
    {
        var response = new BotResponse(RequestType.ResignationRequest);

        if (propertyName == "start")
        {
            var data = await _apiWFService.GetAllResignationReason();

            // An empty or missing reason list falls through to the invalid-data reply at the end.
            if (data.Response == null || data.Response.Count == 0)
            {
                response.Message = SmartRequestRes.InvalidData;
                response.MessageType = MessageType.Text;
                response.IsValid = false;
            }
            else
            {
                response.Message = SmartRequestRes.ResignationReasonLabel;
                response.MessageType = MessageType.ChoiceList;
                response.Choices = data.Response.Select(p => new ChoiceOption
                {
                    Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                    Value = p.ResignationCode.ToString(),
                    Icon = "fa-solid fa-right-from-bracket"
                }).ToList();
                response.PropertyName = "ResignationCode";
                response.RequestType = RequestType.ResignationRequest;
                _resignationRequestModel.EmployeeCode = CommonHelper.CurrentUser.EmployeeCode ?? 0;

                return response;
            }
        }
        else if (propertyName.ToLower() == nameof(_resignationRequestModel.ResignationCode).ToLower())
        {
            // Reason codes must parse as a byte, 0 to 255; anything else ends in the invalid-data
            // reply.
            if (byte.TryParse(choiceValue, out var penaltyCode))
            {
                _resignationRequestModel.ResignationCode = penaltyCode;
                // This review message is kept only when the ReviewManager choice is shown; the
                // else branch replaces it with the date prompt.
                response.Message = ResignationRequestRes.PleaseReviewOrChangeTheManagerBeforeSavingMsg;

                var isManagerMsg = await _apiWFService.GetOrganizationStructuresByManager(_resignationRequestModel.EmployeeCode, null, RequestType.ResignationRequest, null);
                // A successful lookup with at least one structure for this employee switches the
                // flow to the ReviewManager choice. A failed or empty lookup goes straight to the
                // date prompt.
                if (isManagerMsg.IsSucceded && isManagerMsg.Response != null && isManagerMsg.Response.Count > 0)
                {
                    response.MessageType = MessageType.ChoiceList;
                    // The ignore choice sends "true" and the close choice "false", which the
                    // ReviewManager step reads as isIgnore.
                    response.Choices = new List<ChoiceOption>()
                    {
                        new ChoiceOption { Text = SmartRequestRes.MsgIgnore, Value = "true", Icon = "fa-solid fa-ban"},
                        new ChoiceOption { Text = SmartRequestRes.MsgCloseRequest, Value = "false", Icon = "fa-solid fa-times-circle" },
                     };
                    response.PropertyName = "ReviewManager";
                }
                else
                {
                    response.Message = SmartRequestRes.ResignationRequestDate;
                    response.MessageType = MessageType.Text;
                    // In this branch the next input expected is the date.
                    response.PropertyName = response.PropertyName = "ResignationDate";
                }
                return response;

            }
        }
        else if (propertyName.ToLower() == "ReviewManager".ToLower())
        {
            if (bool.TryParse(choiceValue, out bool isIgnore))
            {
                if (isIgnore)
                {
                    response.Message = SmartRequestRes.ResignationRequestDate;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = "ResignationDate";
                }
                else
                {
                    // Choosing to close ends the conversation with MessageProcessor's end-request
                    // reply, and nothing is saved.
                    response = MessageProcessor.ProcessEndRequest(RequestType.ResignationRequest);
                }
                return response;
            }
        }
        else if (propertyName.ToLower() == nameof(_resignationRequestModel.ResignationDate).ToLower())
        {
            if (DateTime.TryParse(message, out var date))
            {
                _resignationRequestModel.ResignationDate = date;
                _resignationRequestModel.ResignationDateHijri = DateUtilities.ConvertDateToHijri(date);
                // The posting date is stamped in UTC at this step, with its Hijri form, alongside
                // the chosen resignation date.
                _resignationRequestModel.PostingDate = DateTime.UtcNow;
                _resignationRequestModel.PostingDateHijri = DateUtilities.ConvertDateToHijri(DateTime.UtcNow);
                response.Message = SmartRequestRes.SalaryAdvanceRequired;
                response.MessageType = MessageType.ChoiceList;
                response.Choices = new List<ChoiceOption>()
                {
                    new ChoiceOption { Text = CommonRes.Yes, Value = "true", Icon = "fa-solid fa-circle-check" },
                    new ChoiceOption { Text = CommonRes.No, Value = "false", Icon = "fa-solid fa-circle-xmark"}
                 };
                response.PropertyName = "SalaryAdvanceRequired";
                return response;
            }
        }
        else if (propertyName.ToLower() == nameof(_resignationRequestModel.SalaryAdvanceRequired).ToLower())
        {
            // Each yes/no step stores its flag and asks the next question, so the flags are set in
            // the order salary advance, air ticket, visa before the attachment step.
            if (bool.TryParse(choiceValue, out bool salaryAdvanceRequired))
            {
                _resignationRequestModel.SalaryAdvanceRequired = salaryAdvanceRequired;
                response.Message = SmartRequestRes.AirTicketRequired;
                response.MessageType = MessageType.ChoiceList;
                response.Choices = new List<ChoiceOption>()
                {
                    new ChoiceOption { Text = CommonRes.Yes, Value = "true", Icon = "fa-solid fa-circle-check" },
                    new ChoiceOption { Text = CommonRes.No, Value = "false", Icon = "fa-solid fa-circle-xmark" }
                 };
                response.PropertyName = "AirTicketRequired";
                return response;
            }
        }
        else if (propertyName.ToLower() == nameof(_resignationRequestModel.AirTicketRequired).ToLower())
        {
            if (bool.TryParse(choiceValue, out bool airTicketRequired))
            {
                _resignationRequestModel.AirTicketRequired = airTicketRequired;
                response.Message = SmartRequestRes.VisaRequired;
                response.MessageType = MessageType.ChoiceList;
                response.Choices = new List<ChoiceOption>()
                {
                    new ChoiceOption { Text = CommonRes.Yes, Value = "true", Icon = "fa-solid fa-circle-check" },
                    new ChoiceOption { Text = CommonRes.No, Value = "false", Icon = "fa-solid fa-circle-xmark" }
                 };
                response.PropertyName = "VisaRequired";
                return response;
            }
        }
        else if (propertyName.ToLower() == nameof(_resignationRequestModel.VisaRequired).ToLower())
        {
            if (bool.TryParse(choiceValue, out bool visaRequired))
            {
                _resignationRequestModel.VisaRequired = visaRequired;
                response.Message = SmartRequestRes.Attachement;
                response.MessageType = MessageType.Attachement;
                response.PropertyName = "AttachementFilePath";
                return response;
            }
        }
        else if (propertyName.ToLower() == nameof(_resignationRequestModel.AttachementFilePath).ToLower())
        {
            // The attachment is mandatory. With no files the branch is skipped and the
            // invalid-data reply is returned; with several files, only the first name is kept.
            if (filesName != null && filesName.Count > 0)
            {
                _resignationRequestModel.AttachementFilePath = filesName[0];
                response.Message = SmartRequestRes.Commont;
                response.MessageType = MessageType.Text;
                response.PropertyName = "Comment";
                return response;
            }
        }
        else if (propertyName.ToLower() == nameof(_resignationRequestModel.Comment).ToLower())
        {
            if (!string.IsNullOrEmpty(message))
            {
                _resignationRequestModel.Comment = message;
                // The track depends on the employee and the resignation reason, so both must be
                // set before this call; with no track the save fails.
                var respTrack = await _apiWFService.GetOtherEmployeeTrackFromOtherEmp(_resignationRequestModel.EmployeeCode, RequestType.ResignationRequest, _resignationRequestModel.ResignationCode, false);
                // A null result, a null Response or a null EmployeeTrackDto all stop here with a
                // failure reply before anything is submitted.
                if (respTrack?.Response?.EmployeeTrackDto == null)
                {
                    return MessageProcessor.ProcessSaveFailed(SmartRequestRes.InvalidData, RequestType.ResignationRequest);
                }
                // A track that has no id is submitted with TrackCode 0.
                _resignationRequestModel.TrackCode = respTrack.Response.EmployeeTrackDto.TrackId.GetValueOrDefault();
                var apiResponse = await _apiWFService.AddResignationRequest(_resignationRequestModel);
                // The outcome is reported through MessageProcessor; the failure reply carries the
                // service's own message.
                if (apiResponse.IsSucceded)
                {
                    response = MessageProcessor.ProcessSaveSuccess(ValidationMessageRes.SaveSuccess, RequestType.ResignationRequest);
                    return response;
                }
                else
                {
                    response = MessageProcessor.ProcessSaveFailed(apiResponse.Message, RequestType.ResignationRequest);
                    return response;
                }

            }
        }

        // Reached by an empty reason list, any unparsed choice or date, missing files, an empty
        // comment or an unknown step name.
        response.Message = SmartRequestRes.InvalidData;
        response.MessageType = MessageType.Text;
        response.IsValid = false;
        return response;
    }
}
