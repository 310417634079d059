/*
 * Guides a user through a fingerprint request one field per call, keyed by propertyName: start,
 * Direction, FingerPrintTypeCode, RequestDate, an optional FileName step, then RequestTime, which
 * triggers the save. Each step parses the reply, stores it in the injected model and returns a
 * response whose PropertyName names the next step. The answers build up in that model, so every
 * call for one request must reach the same strategy and model instance. Input that fails to parse,
 * or a propertyName matching no step, falls through to a generic InvalidData response with IsValid
 * false.
 */
using Models.Payroll.Resources;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStategy
{
    public class FingerPrintRequestStategy :IRequestStrategy
    {
        private readonly IApiWorkFlowService _apiWfService;
        /// <summary>
        /// Holds the answers collected so far; each step writes one field here, and the last step
        /// sends the whole model.
        /// </summary>
        private readonly Models.WorkFlow.ApiFingerPrintRequestModel _fingerPrintRequestModel;
        public FingerPrintRequestStategy(IApiWorkFlowService apiWfService, Models.WorkFlow.ApiFingerPrintRequestModel fingerPrintRequestModel)
        {
            _apiWfService = apiWfService;
            _fingerPrintRequestModel = fingerPrintRequestModel;
        }

        public async Task<BotResponse> ProcessRequest(string choiceValue,string message, string propertyName, List<string> filesName, string currentUserFolderName = null, string ConnectionString = null)
        {
            // Setting the request type at construction means even the fall-through failure
            // response carries it.
            var response = new BotResponse((int)WorkFlowRequestType.FingerPrintRequest);

            // This comparison is exact and case-sensitive, unlike the lowercased comparisons for
            // the later steps.
            if (propertyName == "start")
            {
                var directionTypes = Helper.CommonHelper.GetDirectionTypes();

                // With no direction lookups there is nothing to offer, so the flow stops here as
                // invalid.
                if (directionTypes == null || directionTypes.Count == 0)
                {
                    response.Message = Models.WorkFlow.Resources.SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }
                else
                {
                    response.Message = Models.WorkFlow.Resources.SmartRequestRes.FingerPrintRequestSelectDirection;
                    response.MessageType = MessageType.ChoiceList;
                    // The CheckOut option gets arrow-left in left-to-right layout and arrow-right
                    // in right-to-left; every other direction gets the opposite arrow.
                    response.Choices = directionTypes.Select(p => new ChoiceOption
                    {
                        Text = p.LookupName,
                        Value = p.LookupCode.ToString(),
                        Icon = p.LookupCode == (int)AttendanceDirectionsEnum.CheckOut ? Helper.CommonHelper.IsRtl ? "fa-solid fa-arrow-right" : "fa-solid fa-arrow-left"
                                                                             : !Helper.CommonHelper.IsRtl ? "fa-solid fa-arrow-right" : "fa-solid fa-arrow-left"
                    }).ToList();
                    response.PropertyName = nameof(Models.WorkFlow.ApiFingerPrintRequestModel.Direction);
                    response.RequestType = (int)WorkFlowRequestType.FingerPrintRequest;
                    // The employee is fixed at the start step; a user without an employee code
                    // gets 0.
                    _fingerPrintRequestModel.EmployeeId = Helper.CommonHelper.CurrentUser.EmployeeCode.GetValueOrDefault();

                    return response;

                }
              
                   
            }

            if (propertyName.ToLower() == nameof(Models.WorkFlow.ApiFingerPrintRequestModel.Direction).ToLower())
            {
                // Only the CheckIn and CheckOut codes are accepted; any other number or non-number
                // falls through to InvalidData without storing a direction.
                if (int.TryParse(choiceValue,out int direction) && (direction == (int)AttendanceDirectionsEnum.CheckIn ||
                    direction == (int)AttendanceDirectionsEnum.CheckOut))
                {
                    // The type list is fetched before Direction is stored, so a failed fetch
                    // leaves the model's direction unchanged.
                    var result = await _apiWfService.GetFingerPrintTypeList();
                    if (!result.IsSucceded)
                    {
                        response.Message = Models.WorkFlow.Resources.SmartRequestRes.InvalidData;
                        response.MessageType = MessageType.Text;
                        response.IsValid = false;
                        return response;
                    }
                    else
                    {
                        _fingerPrintRequestModel.Direction = Convert.ToByte(direction);
                        response.Message = Models.WorkFlow.Resources.SmartRequestRes.FingerPrintRequestSelectFingerPrintType;
                        response.MessageType = MessageType.ChoiceList;
                        response.Choices = result.Response.Select(p => new ChoiceOption 
                                                    {
                                                       Text =  Helper.CommonHelper.IsRtl ? p.Arabic_Name : p.Name ,
                                                       Value = p.FingerPrintTypeCode.ToString(),
                                                       Icon = "fa-solid fa-fingerprint",
                                                       Color="primary"

                                                    }).ToList();
                        response.PropertyName = nameof(Models.WorkFlow.ApiFingerPrintRequestModel.FingerPrintTypeCode);
                        return response;
                    }

                   
                }              

            }

            if (propertyName.ToLower() == nameof(Models.WorkFlow.ApiFingerPrintRequestModel.FingerPrintTypeCode).ToLower())
            {
                // Only numeric parsing is checked; the code is not compared against the list
                // offered in the previous step.
                if (!int.TryParse(choiceValue, out int fingerPrintTypeCode))
                {
                    response.Message = Models.WorkFlow.Resources.SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }

                _fingerPrintRequestModel.FingerPrintTypeCode = fingerPrintTypeCode;
                response.Message = Models.WorkFlow.Resources.SmartRequestRes.FingerPrintRequestInsertDate;
                response.MessageType = MessageType.Text;
                response.PropertyName = nameof(_fingerPrintRequestModel.RequestDate);
                return response;
            }


            if (propertyName.ToLower() == nameof(_fingerPrintRequestModel.RequestDate).ToLower())
            {
                 // The date comes from the free-text message, not choiceValue, and is parsed with
                 // the current culture; unparsable text falls through to InvalidData.
                 if (DateTime.TryParse(message,out var date))
                  {
                      _fingerPrintRequestModel.RequestDate = date;
                      // The stored type code, or 0 if none was set, decides whether an attachment
                      // step is inserted before the time is asked for.
                      if ((await _apiWfService.CheckIsFingerPrintTypeAttachmentMandatory(_fingerPrintRequestModel.FingerPrintTypeCode.GetValueOrDefault())).Response)
                      {
                          response.Message = Models.WorkFlow.Resources.SmartRequestRes.Attachement;
                          response.MessageType = MessageType.Attachement;
                          response.PropertyName = nameof(_fingerPrintRequestModel.FileName);
                      }
                      else
                      {
                          response.Message = Models.WorkFlow.Resources.SmartRequestRes.FingerPrintRequestInsertTime;
                          response.MessageType = MessageType.Text;
                          response.PropertyName = nameof(_fingerPrintRequestModel.RequestTime);
                      }

                      return response;
                  }
            }

            if (propertyName.ToLower() == nameof(_fingerPrintRequestModel.FileName).ToLower())
            {
                // Only the first uploaded file name is kept; a null or empty list falls through to
                // InvalidData.
                if (filesName != null && filesName.Count > 0)
                {
                    _fingerPrintRequestModel.FileName = filesName[0];
                    response.Message = Models.WorkFlow.Resources.SmartRequestRes.FingerPrintRequestInsertTime;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = nameof(_fingerPrintRequestModel.RequestTime);
                    return response;
                }
            }

            if (propertyName.ToLower() == nameof(_fingerPrintRequestModel.RequestTime).ToLower())
            {
                // TimeSpan.TryParse also accepts day values such as "1.02:00", so the extra checks
                // keep only times within a single day; "14:30" passes, "1.02:00" does not.
                if (TimeSpan.TryParse(message,out var time) && time.Hours < 24 && time.Days == 0)
                {
                    _fingerPrintRequestModel.RequestTime = time;
                    // On either outcome, the response built so far is replaced by the shared
                    // save-success or save-failure prompt.
                    var result = await _apiWfService.AddFingerPrintRequest(_fingerPrintRequestModel);
                    if (result.IsSucceded)
                    {
                        response = MessageProcessor.ProcessSaveSuccess(Models.Base.Resources.ValidationMessageRes.SaveSuccess, (int)WorkFlowRequestType.FingerPrintRequest);
                        return response;
                    }
                    else
                    {
                        response = MessageProcessor.ProcessSaveFailed(result.Message, (int)WorkFlowRequestType.FingerPrintRequest);
                        return response;
                    }
                }
            }

            // Shared exit for every step whose input failed to parse and for any unknown
            // propertyName; PropertyName stays unset.
            response.Message = Models.WorkFlow.Resources.SmartRequestRes.InvalidData;
            response.MessageType = MessageType.Text;
            response.IsValid = false;
            return response;
        }
    }
}
