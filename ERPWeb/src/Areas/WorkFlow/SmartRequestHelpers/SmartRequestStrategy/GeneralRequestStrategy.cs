/*
 * Runs the chat conversation for a general request (request type 19), asking one question per call
 * and collecting the answers on the shared ApiMasterRequestsModel. The order is category, then
 * type within that category, then attachments only when the type requires them, then date, then
 * subject only when the type marks it mandatory, then notes, which triggers the submit. Each reply
 * names the next property, and the caller sends that name back with the answer. A failed parse or
 * an empty answer falls through to the invalid-data reply and the step is not advanced.
 */
using ERPWeb.Helper;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy
{
    /// <summary>
    /// The instance holds one conversation, because each step writes onto _masterRequest and later
    /// steps read those values back.
    /// </summary>
    public class GeneralRequestStrategy : IRequestStrategy
    {
        private readonly IApiWorkFlowService _apiWFService;
        private readonly ApiMasterRequestsModel _masterRequest;

        public GeneralRequestStrategy(IApiWorkFlowService apiWFService, ApiMasterRequestsModel masterRequest)
        {
            _apiWFService = apiWFService;
            _masterRequest = masterRequest;
        }

        public async Task<BotResponse> ProcessRequest(string choiceValue, string message, string propertyName, List<string> filesName, string currentUserFolderName = null, string ConnectionString = null)
        {
            var response = new BotResponse(19);

            // Step 1
            if (propertyName == "start")
            {
                // An unsuccessful category fetch stops the flow; category codes become choice
                // values that the next step parses back as a byte.
                var generalRequestResponse = await _apiWFService.GetGeneralRequestTypeCategory();
                if (!generalRequestResponse.IsSucceded)
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }

                response.Message = SmartRequestRes.GeneralRequestSelectGeneralRequestTypeCategory;
                response.MessageType = MessageType.ChoiceList;
                response.Choices = generalRequestResponse.Response.Select(p =>
                    new ChoiceOption
                    {
                        Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                        Value = p.GeneralRequestTypeCategoryCode.ToString(),
                        Icon = "fa-solid fa-layer-group"
                    }).ToList();
                response.PropertyName = "GeneralRequestTypeCategoryCode";
                response.RequestType = 19;
                // The employee code stored here is used to look up the track when the notes step
                // submits.
                _masterRequest.EmployeeCode = CommonHelper.CurrentUser.EmployeeCode.GetValueOrDefault();
                return response;
            }

            // Step 2
            else if (propertyName.ToLower() == "GeneralRequestTypeCategoryCode".ToLower())
            {
                if (!byte.TryParse(choiceValue, out byte generalRequestTypeCategoryCode))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }

                // A fresh navigation object is created here, and later steps write the type code
                // and subject into it, so the category step must come first; repeating it discards
                // any earlier type and subject.
                _masterRequest.GeneralsRequestNavigations = new GeneralsRequestModel();
                _masterRequest.GeneralsRequestNavigations.GeneralRequestTypeCategoryCode = generalRequestTypeCategoryCode;

                var generalRequestResponse = await _apiWFService.GetGeneralRequestTypeByCategory(generalRequestTypeCategoryCode);
                if (!generalRequestResponse.IsSucceded)
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }

                response.Message = SmartRequestRes.GeneralRequestSelectGeneralRequestType;
                response.MessageType = MessageType.ChoiceList;
                response.Choices = generalRequestResponse.Response.Select(p =>
                    new ChoiceOption
                    {
                        Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                        Value = p.GeneralRequestTypeCode.ToString(),
                        Icon = "fa-solid fa-list-ul"
                    }).ToList();
                response.PropertyName = "GeneralRequestTypeCode";
                response.RequestType = 19;
                return response;
            }

            // Step 3
            else if (propertyName.ToLower() == "GeneralRequestTypeCode".ToLower())
            {
                if (!byte.TryParse(choiceValue, out byte generalRequestTypeCode))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }

                _masterRequest.GeneralsRequestNavigations.GeneralRequestTypeCode = generalRequestTypeCode;

                // The attachment check decides whether the files step comes next; both paths end
                // up asking for RequestDate.
                var attachmentResponse = await _apiWFService.CheckIsGeneralRequestTypeCodeAttachmetnMandatory(generalRequestTypeCode);
                bool isAttchmetnMandatory = attachmentResponse.Response;
                if (isAttchmetnMandatory)
                {
                    response.Message = SmartRequestRes.Attachement;
                    response.MessageType = MessageType.Attachement;
                    response.PropertyName = "WfMasterRequestsFiles";
                }
                else
                {
                    response.Message = SmartRequestRes.GeneralRequestDate;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = "RequestDate";
                }

                return response;
            }

            // Step 4
            else if (propertyName.ToLower() == "WfMasterRequestsFiles".ToLower())
            {
                // At least one uploaded file name is required before moving on.
                if ((filesName == null) || filesName.Count == 0)
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }

                // Any earlier file list is replaced, and each name becomes one file entry in the
                // same order.
                _masterRequest.WfMasterRequestsFiles = new List<ApiMasterRequestsFileModel>();
                for (int i = 0; i < filesName.Count; i++)
                {
                    _masterRequest.WfMasterRequestsFiles.Add(new ApiMasterRequestsFileModel());
                    _masterRequest.WfMasterRequestsFiles[i].FileName = filesName[i];
                }

                response.Message = SmartRequestRes.GeneralRequestDate;
                response.MessageType = MessageType.Text;
                response.PropertyName = "RequestDate";
                return response;
            }

            // Step 5
            else if (propertyName.ToLower() == "RequestDate".ToLower())
            {
                // An unparseable date skips this block and ends at the invalid-data reply, so the
                // date is asked again under the same property.
                if (DateTime.TryParse(message, out DateTime requestDate))
                {
                    _masterRequest.RequestDate = requestDate;
                    _masterRequest.RequestDateHijri = DateUtilities.ConvertDateToHijri(requestDate, 0);

                    response.MessageType = MessageType.Text;
                    
                    // The type is fetched again to read IsSubjectMandatory; if the fetch fails,
                    // the subject is skipped and notes are asked for directly.
                    var generalRequestTypeRes = await _apiWFService.GetGeneralRequestType(_masterRequest.GeneralsRequestNavigations.GeneralRequestTypeCode);
                    if (generalRequestTypeRes.IsSucceded && generalRequestTypeRes.Response.IsSubjectMandatory)
                    {
                        response.Message = SmartRequestRes.GeneralRequestSubject;
                        response.PropertyName = "Address";
                    }
                    else
                    {
                        response.Message = SmartRequestRes.GeneralRequestDetails;
                        response.PropertyName = "Notes";
                    }

                    return response;
                }
            }

            // Step 6
            else if (propertyName.ToLower() == "Address".ToLower())
            {
                // An empty subject is not accepted and falls through to invalid data.
                if (!string.IsNullOrEmpty(message))
                {
                    _masterRequest.GeneralsRequestNavigations.Address = message;
                    response.Message = SmartRequestRes.GeneralRequestDetails;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = "Notes";
                    return response;
                }
            }

            // Step 7
            else if (propertyName.ToLower() == "Notes".ToLower())
            {
                // Non-empty notes are required, and entering them submits the request.
                if (!string.IsNullOrEmpty(message))
                {
                    _masterRequest.Notes = message;

                    // The track is resolved from the employee, request type 19 and the chosen
                    // general type; when no track comes back, TrackCode becomes 0.
                    var employeeTrackResponse = await _apiWFService.GetOtherEmployeeTrackFromOtherEmp(_masterRequest.EmployeeCode.GetValueOrDefault(), 19, _masterRequest.GeneralsRequestNavigations.GeneralRequestTypeCode, false);
                    _masterRequest.TrackCode = employeeTrackResponse.Response?.EmployeeTrackDto != null ? employeeTrackResponse.Response.EmployeeTrackDto.TrackId.GetValueOrDefault() : 0;
                    _masterRequest.RequestTypeCode = 19;

                    var masterRequestResponse = await _apiWFService.AddGeneralRequest(_masterRequest);
                    if (masterRequestResponse.IsSucceded)
                    {
                        response = MessageProcessor.ProcessSaveSuccess(ValidationMessageRes.SaveSuccess, 19);
                        return response;
                    }
                    else
                    {
                        response = MessageProcessor.ProcessSaveFailed(masterRequestResponse.Message, 19);
                        return response;
                    }
                }
            }

            // Reached for unknown property names and for every rejected answer above that did not
            // return early.
            response.Message = SmartRequestRes.InvalidData;
            response.MessageType = MessageType.Text;
            response.IsValid = false;
            return response;
        }
    }
}
