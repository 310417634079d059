/*
 * Walks an employee through a penalty request one answer per call. Each call reads the step named
 * by propertyName, stores the parsed answer on the shared request model, and returns a BotResponse
 * whose PropertyName names the next step. The steps run in this order: start, PenaltyCode,
 * PenaltyDate and InvestigationRequired. RequestsFiles comes next only when the chosen penalty
 * type needs an attachment, and Comment comes last; it looks up the employee's track and submits
 * the model through the workflow service. Input that fails to parse, or an unknown step name, ends
 * in the invalid-data reply with IsValid false.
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

public class PenaltyRequestStrategy : IRequestStrategy
    {
        private readonly IApiWorkFlowService _apiWFService;
        /// <summary>
        /// Holds the answers gathered so far. Values set in early calls, such as EmployeeCode at
        /// start and PenaltyCode, are read by later steps, so one instance and its model must serve
        /// the whole conversation.
        /// </summary>
        private readonly ApiPenaltyRequestModel _penaltyRequestModel;
        public PenaltyRequestStrategy(IApiWorkFlowService apiWFService, ApiPenaltyRequestModel penaltyRequestModel)
        {
            _apiWFService = apiWFService;
            _penaltyRequestModel = penaltyRequestModel;
        }

        /// <summary>
        /// "start" is matched exactly. Every other step name is compared case-insensitively with
        /// the model's property names, so "penaltycode" and "PenaltyCode" reach the same branch. A
        /// null propertyName is not expected, because ToLower is called on it. Button answers
        /// arrive in choiceValue and typed text in message.
        /// </summary>
        public async Task<BotResponse> ProcessRequest(
      string choiceValue,
    string message,
    string propertyName,
    List<string>? filesName,
    string? currentUserFolderName = null,
    string? ConnectionString = null)
        {
            var response = new BotResponse(RequestType.PenaltyRequest);

            if (propertyName == "start")
            {
                var data =await _apiWFService.GetPenalitiesRequest();

                // An empty or missing penalty list skips the else branch and falls through to the
                // invalid-data reply at the end of the method.
                if (data.Response == null || data.Response.Count == 0)
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                }
                else
                {
                    response.Message = SmartRequestRes.PenaltyRequestType;
                    response.MessageType = MessageType.ChoiceList;
                    response.Choices = data.Response.Select(p => new ChoiceOption
                    {
                        Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                        Value = p.PenaltyCode.ToString(),
                        Icon = "fa-solid fa-triangle-exclamation"
                    }).ToList();
                    response.PropertyName = "PenaltyCode";
                    response.RequestType = RequestType.PenaltyRequest;
                    // The employee is fixed here from the signed-in user, as 0 when that user has
                    // no employee code.
                    _penaltyRequestModel.EmployeeCode = CommonHelper.CurrentUser.EmployeeCode ?? 0;

                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(_penaltyRequestModel.PenaltyCode).ToLower())
            {
                // Choice values come from PenaltyCode.ToString() at start. Non-numeric text, or a
                // number outside 0 to 255 such as "300", fails the parse and ends in the
                // invalid-data reply.
                if (byte.TryParse(choiceValue, out var penaltyCode))
                {
                    _penaltyRequestModel.PenaltyCode = penaltyCode;
                    response.Message = SmartRequestRes.PenaltyRequestDate;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = "PenaltyDate";
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(_penaltyRequestModel.PenaltyDate).ToLower())
            {
                if (DateTime.TryParse(message, out DateTime penaltyDate))
                {
                    _penaltyRequestModel.PenaltyDate = penaltyDate;
                    // Both the Gregorian date and its Hijri form are stored on the model.
                    _penaltyRequestModel.PenaltyDateHijri = DateUtilities.ConvertDateToHijri(penaltyDate);
                    response.Message = SmartRequestRes.PenaltyRequestInvestigationRequired;
                    response.MessageType = MessageType.ChoiceList;
                    response.Choices = new List<ChoiceOption>()
                    {
                        new ChoiceOption { Text = CommonRes.Yes, Value = "true", Icon = "fa-solid fa-circle-check" },
                        new ChoiceOption { Text = CommonRes.No, Value = "false", Icon = "fa-solid fa-circle-xmark" }
                    };
                    response.PropertyName = "InvestigationRequired";
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(_penaltyRequestModel.InvestigationRequired).ToLower())
            {
                // The Yes and No choices of the previous step send "true" and "false", which
                // bool.TryParse accepts.
                if (bool.TryParse(choiceValue, out bool investigationRequired))
                {
                    _penaltyRequestModel.InvestigationRequired = investigationRequired;

                    // Whether a file is needed depends on the penalty code stored earlier, so this
                    // step relies on the PenaltyCode step having run.
                    var response1 = await _apiWFService.ChackIsPenaltyTypeAttachmentMandatory(_penaltyRequestModel.PenaltyCode);
                    if (response1.Response)
                    {
                        response.Message = SmartRequestRes.Attachement;
                        response.MessageType = MessageType.Attachement;
                        response.PropertyName = "RequestsFiles";
                    }
                    else
                    {
                        response.Message = SmartRequestRes.Commont;
                        response.MessageType = MessageType.Text;
                        response.PropertyName = "Comment";
                    }

                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(_penaltyRequestModel.RequestsFiles).ToLower())
            {
               

                // With no files the branch is skipped and the invalid-data reply is returned, so
                // once asked for, the attachment cannot be skipped.
                if (filesName != null && filesName.Count > 0)
                {

                    // The list is rebuilt on each pass, so sending files again replaces the
                    // earlier ones. Only FileName is filled in; for example, two names give two
                    // RequestsFileModel entries.
                    _penaltyRequestModel.RequestsFiles=new List<RequestsFileModel>();
                    for (int i = 0; i < filesName.Count; i++)
                    {
                        _penaltyRequestModel.RequestsFiles.Add(new RequestsFileModel());
                        _penaltyRequestModel.RequestsFiles[i].FileName = filesName[i];

                    }



                    response.Message = SmartRequestRes.Commont;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = "Comment";

                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(_penaltyRequestModel.Comment).ToLower())
            {
                // An empty comment is refused; the request is submitted only once a non-empty
                // comment arrives.
                if (!string.IsNullOrEmpty(message))
                {
                    _penaltyRequestModel.Comment = message;
                    var respTrack = await _apiWFService.GetEmployeeTrack(_penaltyRequestModel.EmployeeCode, RequestType.PenaltyRequest, false);
                    // A missing track, or track id, becomes 0 and is still submitted.
                    _penaltyRequestModel.TrackCode = respTrack.Response?.TrackId ?? 0;
                    var apiResponse = await _apiWFService.AddPenaltyRequest(_penaltyRequestModel);
                    // Both replies are built by MessageProcessor; the failure reply carries the
                    // service's own message.
                    if (apiResponse.IsSucceded)
                    {
                        response = MessageProcessor.ProcessSaveSuccess(ValidationMessageRes.SaveSuccess, RequestType.PenaltyRequest);
                        return response;
                    }
                    else
                    {
                        response = MessageProcessor.ProcessSaveFailed(apiResponse.Message, RequestType.PenaltyRequest);
                        return response;
                    }
                }
            }

            // Reached by an empty penalty list, any input that fails to parse, an empty comment or
            // an unknown step name.
            response.Message = SmartRequestRes.InvalidData;
            response.MessageType = MessageType.Text;
            response.IsValid = false;
            return response;
        }
    }
