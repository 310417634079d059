/*
 * Guides a user through a vacation request one field per call, keyed by propertyName: start,
 * VacationTypeId, FromDate, then ToDate, which triggers the save. Each step parses the reply into
 * the injected model and names the next field in the response. The to-date step computes the
 * inclusive day count, adds one detail row and submits the whole model. Unparsable input or an
 * unknown step ends in InvalidData with IsValid false.
 */
using ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStategy;
using Models.Payroll.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy
{
    public class CombinedVacationsRequestStrategy : IRequestStrategy
    {
        private readonly IApiWorkFlowService _apiWFService;
        /// <summary>
        /// Accumulates the answers across calls, so one request needs the same instance throughout.
        /// </summary>
        private readonly ApiCombinedVacationsRequestModel _combinedVacationsRequest; 

        public CombinedVacationsRequestStrategy(IApiWorkFlowService apiWFService, Models.WorkFlow.ApiCombinedVacationsRequestModel combinedVacationsRequest)
        {
            _apiWFService = apiWFService;
            _combinedVacationsRequest = combinedVacationsRequest;
        }

        public async Task<BotResponse> ProcessRequest(string choiceValue, string message, string propertyName, List<string> filesName, string currentUserFolderName = null, string ConnectionString = null)
        {
            var response = new BotResponse((int)WorkFlowRequestType.CombinedVacationRequest);

            if (propertyName == "start")
            {
                // The vacation types come from the service; a failed call ends the flow at the
                // start step.
                var result = await _apiWFService.GetAllVacationTypes();

                if (!result.IsSucceded)
                {
                    response.Message = Models.WorkFlow.Resources.SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }
                else
                {
                    response.Message = Models.WorkFlow.Resources.SmartRequestRes.CombinedVacationsRequestSelectVactionType;
                    response.MessageType = MessageType.ChoiceList;
                    response.Choices = result.Response.Select(p => new ChoiceOption
                    {
                        Text = Helper.CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                        Value = p.VacationCode.ToString(),
                        Icon =  "fa-solid fa-umbrella-beach"
                    }).ToList();
                    response.PropertyName = nameof(ApiCombinedVacationsRequestModel.VacationTypeId);
                    response.RequestType = (int)WorkFlowRequestType.CombinedVacationRequest;
                    // The employee is fixed at the start step; a user without an employee code
                    // gets 0.
                    _combinedVacationsRequest.EmployeeId = Helper.CommonHelper.CurrentUser.EmployeeCode.GetValueOrDefault();
                    return response;

                }


            }

            if (propertyName.ToLower() == nameof(ApiCombinedVacationsRequestModel.VacationTypeId).ToLower())
            {
                // Codes must fit a byte, 0 to 255, so "300" or a non-number is rejected; the value
                // is not checked against the offered list.
                if (!byte.TryParse(choiceValue, out byte vacationTypeId))
                {
                    response.Message = Models.WorkFlow.Resources.SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }

                _combinedVacationsRequest.VacationTypeId = vacationTypeId;
                response.Message = Models.WorkFlow.Resources.SmartRequestRes.CombinedVacationsRequestInsertFromDate;
                response.MessageType = MessageType.Text;
                response.PropertyName = nameof(_combinedVacationsRequest.FromDate);
                return response;
            }

            if (propertyName.ToLower() == nameof(_combinedVacationsRequest.FromDate).ToLower())
            {
                // Parsed from the free-text message with the current culture; a failed parse falls
                // through to InvalidData.
                if (DateTime.TryParse(message, out var fromDate))
                {
                    _combinedVacationsRequest.FromDate = fromDate;
                    response.Message = Models.WorkFlow.Resources.SmartRequestRes.CombinedVacationsRequestInsertToDate;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = nameof(_combinedVacationsRequest.ToDate);
                    return response;
                }
            }

            if (propertyName.ToLower() == nameof(_combinedVacationsRequest.ToDate).ToLower())
            {
                if (DateTime.TryParse(message, out var toDate))
                {
                    // ToDate is stored before the range check, so a rejected range still leaves it
                    // in the model.
                    _combinedVacationsRequest.ToDate = toDate;
                    // The count includes both ends, so 1st to 3rd gives 2 days + 1 = 3. A to-date
                    // before the from-date, or a span over 255 days, gets InvalidData.
                    var daysCount = (_combinedVacationsRequest.ToDate.GetValueOrDefault() - _combinedVacationsRequest.FromDate.GetValueOrDefault()).Days + 1;
                    if (daysCount < 1 || daysCount > byte.MaxValue)
                    {
                        response.Message = Models.WorkFlow.Resources.SmartRequestRes.InvalidData;
                        response.MessageType = MessageType.Text;
                        response.IsValid = false;
                        return response;
                    }
                    _combinedVacationsRequest.DaysCount = (byte) daysCount;
                    // Each successful pass through this step appends one more row to the model's
                    // detail list.
                    _combinedVacationsRequest.CombinedVacationsRequestDetails.Add(new ApiCombinedVacationsRequestDetailModel
                    {
                        VacationTypeId = _combinedVacationsRequest.VacationTypeId,
                        FromDate = _combinedVacationsRequest.FromDate.GetValueOrDefault(),
                        ToDate = _combinedVacationsRequest.ToDate.GetValueOrDefault(),
                        DaysCount = _combinedVacationsRequest.DaysCount
                    });

                    // Success or failure replaces the response with the shared save prompt for
                    // this request type.
                    var result = await _apiWFService.AddCombinedVacationRequest(_combinedVacationsRequest);
                    if (result.IsSucceded)
                    {
                        response = MessageProcessor.ProcessSaveSuccess(Models.Base.Resources.ValidationMessageRes.SaveSuccess, (int)WorkFlowRequestType.CombinedVacationRequest);
                        return response;
                    }
                    else
                    {
                        response = MessageProcessor.ProcessSaveFailed(result.Message, (int)WorkFlowRequestType.CombinedVacationRequest);
                        return response;
                    }
                }
            }

            // Shared exit for every failed parse and any unknown propertyName; PropertyName stays
            // unset.
            response.Message = Models.WorkFlow.Resources.SmartRequestRes.InvalidData;
            response.MessageType = MessageType.Text;
            response.IsValid = false;
            return response;
        }
    }

}
