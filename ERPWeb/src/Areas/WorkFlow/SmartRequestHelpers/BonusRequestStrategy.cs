/*
 * Drives the bonus-request chat flow one step at a time. The caller passes the name of the
 * property the previous reply asked for, and ProcessRequest checks the user's answer, stores it on
 * the shared ApiMasterRequestsModel and returns a BotResponse naming the next property to ask for.
 * The steps run from start to bonus type and request date. Bonus types whose Type is 1 then go
 * straight to cost center, while all others ask for an amount before cost center. An attachment
 * follows when the type requires one, and notes come last, which triggers the save through
 * AddBonusRequest. Because the model instance is kept across calls, steps must arrive in this
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Dapper;
using DALTATO.Integration;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers
{
    /// <summary>
    /// Implements IRequestStrategy for bonus requests. One instance is bound to one
    /// ApiMasterRequestsModel, which gathers the answers across successive ProcessRequest calls.
    /// </summary>
    public class BonusRequestStrategy : IRequestStrategy
    {
        /// <summary>
        /// Used for the bonus type list, the employee track lookup and the final save.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;
        /// <summary>
        /// Conversation state shared across steps: later steps read what earlier ones wrote, such
        /// as BonusTypeList and BonusesRequestNavigations.
        /// </summary>
        private readonly ApiMasterRequestsModel _masterRequestModel;
        public BonusRequestStrategy(IApiWorkFlowService apiWfService, ApiMasterRequestsModel masterRequestModel)
        {
            _apiWfService = apiWfService;
            _masterRequestModel = masterRequestModel;
        }

        /// <summary>
        /// choiceValue carries picks from choice lists, message carries typed text and filesName
        /// carries uploads, while connectionString is used for the cost center query. Each branch
        /// that accepts its input returns early, and everything else reaches the invalid-data reply
        /// at the end.
        /// </summary>
        public async Task<BotResponse> ProcessRequest(string? choiceValue, string? message, string propertyName, List<string?>? filesName, string? currentUserFolderName, string? connectionString)
        {
            BotResponse response = new BotResponse((int)SmartRequestTypeEnum.BonusRequest);
            // The start step is matched case-sensitively, while the later steps lower-case both
            // sides before comparing.
            if (propertyName == "start")
            {
                var res = await _apiWfService.GetBonusTypeList();
                // On failure no return is taken, so control continues to the shared invalid-data
                // reply at the end, which sets the same three fields again.
                if (!res.IsSucceded)
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                }
                else
                {
                    response.Message = SmartRequestRes.BonusTypeLabel;
                    response.MessageType = MessageType.ChoiceList;

                    // Each bonus type becomes a choice whose value is its code as text, and that
                    // string comes back later as choiceValue.
                    response.Choices = res.Response.Select(p => new ChoiceOption
                    {
                        Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                        Value = p.BonusTypeCode.ToString(),
                        Icon = "fas fa-money-bill-wave"
                    }).ToList();

                    response.PropertyName = nameof(ApiMasterRequestsModel.BonusesRequestNavigations.BonusTypeCode);
                    response.RequestType = (int)SmartRequestTypeEnum.BonusRequest;
                   // EmployeeCode falls back to 0 when the current user has none, and the notes
                   // step later reads it with GetValueOrDefault.
                   _masterRequestModel.EmployeeCode = CommonHelper.CurrentUser.EmployeeCode ?? 0;
                    _masterRequestModel.BonusTypeList = new List<BonusTypeModel>();
                    // The list is kept on the model so later steps can look up Type and
                    // AttachmentRequired for the chosen code without another API call.
                    _masterRequestModel.BonusTypeList = res.Response.ToList();
                    _masterRequestModel.RequestTypeCode = (int)SmartRequestTypeEnum.BonusRequest;
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(ApiMasterRequestsModel.BonusesRequestNavigations.BonusTypeCode).ToLower())
            {
                byte parsedBonusTypeCode;
                // byte.TryParse rejects null, non-numeric text and values above 255. For example,
                // "3" is accepted, while "300" falls through to invalid data.
                if (byte.TryParse(choiceValue, out parsedBonusTypeCode))
                {
                 
                    // A new navigation object is created here, replacing any earlier one. The
                    // date, amount and cost center steps all write into it, so this step must come
                    // first.
                    _masterRequestModel.BonusesRequestNavigations = new BonusRequestModel
                    {
                        BonusTypeCode = parsedBonusTypeCode
                    };
                    response.Message = SmartRequestRes.BonusRequestDate;
                    response.MessageType = MessageType.Text;
                    response.PropertyName =
                        response.PropertyName = nameof(ApiMasterRequestsModel.RequestDate);
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(ApiMasterRequestsModel.RequestDate).ToLower())
            {
                DateTime parsedDate;
                if (DateTime.TryParse(message, out parsedDate))
                {
                    _masterRequestModel.RequestDate = parsedDate;
                    _masterRequestModel.RequestDateHijri = DateUtilities.ConvertDateToHijri(parsedDate);
                    // Month and year are taken from the entered date, so a date in March stores
                    // BonusMonth 3 together with its four-digit year.
                    _masterRequestModel.BonusesRequestNavigations.BonusMonth = (byte)_masterRequestModel.RequestDate.Value.Month;
                    _masterRequestModel.BonusesRequestNavigations.BonusYear = (short)_masterRequestModel.RequestDate.Value.Year;
                    // FirstOrDefault on the projected bool gives false when no type matches the
                    // chosen code, so an unknown code takes the amount path. Types with Type equal
                    // to 1 skip the amount question and go straight to cost center.
                    if (_masterRequestModel.BonusTypeList
                        .Where(b => b.BonusTypeCode == _masterRequestModel.BonusesRequestNavigations.BonusTypeCode)
                        .Select(b => b.Type == 1).FirstOrDefault())
                    {
                        // Cost centers are read directly from the CostCenter table with Dapper
                        // through the connection string passed in, and each code is mapped to
                        // LookUpCodeStr.
                        List<LookUpModel> costCenterList =
                     DapperDataLayer.Query<LookUpModel>(connectionString, "select CostCenter as LookUpCodeStr , Name as Name , Arabic_Name as Arabic_Name from CostCenter",null).ToList();
									// An empty table offers nothing to choose, so the reply is
									// marked invalid.
									if (costCenterList == null || costCenterList.Count == 0)
                        {
                            response.Message = SmartRequestRes.InvalidData;
                            response.MessageType = MessageType.Text;
                            response.IsValid = false;
                        }
                        else
                        {
                            response.Message = SmartRequestRes.GeneralRequestSelectGeneralRequestType;
                            response.MessageType = MessageType.ChoiceList;

                            response.Choices = costCenterList.Select(p => new ChoiceOption
                            {
                                Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                                Value = p.LookUpCodeStr.ToString(),
                                Icon = "fa-solid fa-list-ul"
                            }).ToList();
                            response.PropertyName =
                                response.PropertyName = nameof(ApiMasterRequestsModel.CostCenter);
                            return response;
                        }
                    }
                    else
                    {
                        response.Message = SmartRequestRes.BonusRequestAmount;
                        response.MessageType = MessageType.Text;
                        response.PropertyName =
                            response.PropertyName = nameof(ApiMasterRequestsModel.BonusesRequestNavigations.BonusAmount);
                    }
                    return response;
                }
            } 
            else if (propertyName.ToLower() == nameof(ApiMasterRequestsModel.BonusesRequestNavigations.BonusAmount).ToLower())
            {
                double parsedAmount;
                // Double.TryParse follows the current culture's number format. In a culture that
                // uses a dot separator, "1500.5" is stored as 1500.5 after the cast to decimal.
                if (Double.TryParse(message, out parsedAmount))
                {
                    _masterRequestModel.BonusesRequestNavigations.BonusAmount = (decimal)parsedAmount;
                    List<LookUpModel> costCenterList =
                     DapperDataLayer.Query<LookUpModel>(connectionString, "select CostCenter as LookUpCodeStr , Name as Name , Arabic_Name as Arabic_Name from CostCenter",null).ToList();
                    if (costCenterList == null || costCenterList.Count == 0)
                    {
                        response.Message = SmartRequestRes.InvalidData;
                        response.MessageType = MessageType.Text;
                        response.IsValid = false;
                    }
                    else
                    {
                        response.Message = SmartRequestRes.GeneralRequestSelectGeneralRequestType;
                        response.MessageType = MessageType.ChoiceList;

                        response.Choices = costCenterList.Select(p => new ChoiceOption
                        {
                            Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                            Value = p.LookUpCodeStr.ToString(),
                            Icon = "fa-solid fa-list-ul"
                        }).ToList();
                        response.PropertyName =
                            response.PropertyName = nameof(ApiMasterRequestsModel.CostCenter);
                        return response;
                    }
                    // Reached when the cost center table is empty, and returns the invalid reply
                    // set just above.
                    return response;
                }
            }

            else if (propertyName.ToLower() == nameof(ApiMasterRequestsModel.CostCenter).ToLower())
            {
                // Any non-empty choiceValue is accepted as the cost center code.
                if (!string.IsNullOrEmpty(choiceValue))
                {
                    _masterRequestModel.CostCenter = choiceValue;
                    // Same lookup as the Type check: a code with no matching type counts as not
                    // requiring an attachment.
                    if (_masterRequestModel.BonusTypeList
                        .Where(e => e.BonusTypeCode == _masterRequestModel.BonusesRequestNavigations.BonusTypeCode)
                        .Select(e => e.AttachmentRequired).FirstOrDefault())
                    {
                        response.Message = SmartRequestRes.Attachement;
                        response.MessageType = MessageType.Attachement;
                        response.PropertyName =
                            response.PropertyName = nameof(ApiMasterRequestsModel.FileName);
                    }
                    else
                    {
                        response.Message = SmartRequestRes.Commont;
                        response.MessageType = MessageType.Text;
                        response.PropertyName =
                            response.PropertyName = nameof(ApiMasterRequestsModel.Notes);
                    }
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(ApiMasterRequestsModel.FileName).ToLower())
            {
                if (filesName != null && filesName.Count > 0)
                {
                    // Only the first uploaded file name is kept, and a null or empty list falls
                    // through to invalid data.
                    _masterRequestModel.FileName = filesName[0];
                    response.Message = SmartRequestRes.Commont;
                    response.MessageType = MessageType.Text;
                    response.PropertyName =
                        response.PropertyName = nameof(ApiMasterRequestsModel.Notes);
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(ApiMasterRequestsModel.Notes).ToLower())
            {

                // Empty notes are rejected, so the save cannot run without a comment.
                if (!string.IsNullOrEmpty(message))
                {
                    _masterRequestModel.Notes = message;
                    var track = await _apiWfService.GetEmployeeTrack(_masterRequestModel.EmployeeCode.GetValueOrDefault(), (int)SmartRequestTypeEnum.BonusRequest);
                    // TrackCode falls back to 0 when the track call fails or returns no response.
                    _masterRequestModel.TrackCode = track != null && track.IsSucceded && track.Response != null ? track.Response.TrackId.GetValueOrDefault() : 0;
                    // The header is set on the integration manager before AddBonusRequest, so it
                    // is in place when that call runs.
                    _apiWfService._integrationManager.HeaderData = HeaderData.CreateHeaderData((int)SmartRequestTypeEnum.BonusRequest);
                    var res = await _apiWfService.AddBonusRequest(_masterRequestModel);
                    if (res.IsSucceded)
                    {
                        // Success and failure replies are built by MessageProcessor, and on
                        // failure the API's message is passed through.
                        response = MessageProcessor.ProcessSaveSuccess(ValidationMessageRes.SaveSuccess, (int)SmartRequestTypeEnum.BonusRequest);
                        return response;
                    }
                    else
                    {
                        response = MessageProcessor.ProcessSaveFailed(res.Message, (int)SmartRequestTypeEnum.BonusRequest);
                        return response;
                    }
                }
            }
            // Shared fallback for unparsable answers, failed lookups and unknown step names.
            response.Message = SmartRequestRes.InvalidData;
            response.MessageType = MessageType.Text;
            response.IsValid = false;
            return response;
        }



    }
}
