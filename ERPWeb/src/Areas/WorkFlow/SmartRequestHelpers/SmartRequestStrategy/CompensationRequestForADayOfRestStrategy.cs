/*
 * Runs a step-by-step chat conversation that builds a compensation request for a day of rest
 * (request type 21) and submits it through the workflow service. Each call to ProcessRequest
 * receives the property name that the previous reply asked for. It stores the user's answer on the
 * shared model in _model and returns a BotResponse naming the next property, so calls follow the
 * order start, DependOn, RequestDate, then CompensationAllowanceTypeCode, CostCenter and
 * RequestReason as configuration and data require. The allowance types fetched for the chosen date
 * are cached on the model so the type step can copy their factors. Save then fills in the track
 * and a default cost center before posting.
 */
using ERPWeb.Helper;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATO.Dapper;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy
{
    /// <summary>
    /// One instance carries one conversation, because answers pile up on the injected model between
    /// calls; for example, the employee code set at start is read again at the date step and in
    /// Save.
    /// </summary>
    public class CompensationRequestForADayOfRestStrategy : IRequestStrategy
    {
        private readonly IApiWorkFlowService _apiWFService;
        private readonly CompensationRequestForADayOfRestApiModel _model;

        public CompensationRequestForADayOfRestStrategy(IApiWorkFlowService apiWFService, CompensationRequestForADayOfRestApiModel model)
        {
            _apiWFService = apiWFService;
            _model = model;
        }

        public async Task<BotResponse> ProcessRequest(string choiceValue, string message, string propertyName, List<string> filesName, string currentUserFolderName = null, string ConnectionString = null)
        {
            // Every reply starts tagged with request type 21, and each failing branch returns it
            // with IsValid set to false and the invalid-data text.
            var response = new BotResponse(21); // Request Type 21

            // Step 1
            if (propertyName == "start")
            {
                // The depends-on lookup list feeds the first choice list; a null or empty list
                // ends the flow with invalid data instead of offering no choices.
                var dependsOnResponse = await _apiWFService.GetCompensationReqForADayOfRestDependOn();
                if (dependsOnResponse.Response == null || dependsOnResponse.Response.Count == 0)
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }

                response.Message = CompensationRequestForADayOfRestRes.DependOnLabel;
                response.MessageType = MessageType.ChoiceList;
                // Choice values are the lookup codes as text, which the DependOn step parses back
                // as a byte.
                response.Choices = dependsOnResponse.Response.Select(p =>
                    new ChoiceOption
                    {
                        Text = p.LookupName,
                        Value = p.LookupCode.ToString(),
                        Icon = "fa-solid fa-puzzle-piece"
                    }).ToList();
                response.PropertyName = "DependOn";
                response.RequestType = 21;
                // The employee code captured here is what later steps use to find the level, the
                // allowance types and the track; GetValueOrDefault turns a missing code into 0.
                _model.EmployeeCode = CommonHelper.CurrentUser.EmployeeCode.GetValueOrDefault();
                return response;
            }

            // Step 2
            else if (propertyName.ToLower() == "DependOn".ToLower())
            {
                // The choice must fit in a byte: "3" parses, but "300" or "abc" fails and the step
                // is not advanced.
                if (!byte.TryParse(choiceValue, out byte dependOnValue))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Date;
                    response.IsValid = false;
                    return response;
                }
                _model.DependOn = dependOnValue;
                response.Message = CompensationRequestForADayOfRestRes.CompensationDateLabel;
                response.MessageType = MessageType.Date;
                response.PropertyName = "RequestDate";
                return response;
            }

            // Step 3
            else if (propertyName.ToLower() == "RequestDate".ToLower())
            {
                if (!DateTime.TryParse(message, out DateTime requestDate))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }

                _model.RequestDate = requestDate;
                // The Hijri form is stored next to the Gregorian date, so both travel on the model
                // to the save call.
                _model.RequestDateHijri = DateUtilities.ConvertDateToHijri(requestDate, 0);

                // verify Comment Mandatory config
                bool commentMandatory = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFCompensationCommentMandatory").ConfigValue);

                // Three outcomes. If allowance types exist for the date, the user picks one.
                // Otherwise, if the comment-mandatory config is true, a reason is asked for.
                // Otherwise the request is saved right here. For example, with no types and the
                // config false, the request is submitted with no reason.
                var compAllowanceType = await GetCompensationAllowanceTypeByDate(_model.RequestDate, _model.EmployeeCode);
                if (compAllowanceType != null && compAllowanceType.Any())
                {
                    // The cached list is what the type step searches to copy factor values, so
                    // this step must run before it.
                    _model.CompensationAllowanceTypeList = compAllowanceType;
                    response.Message = CompensationRequestForADayOfRestRes.CompensationTypeLabel;
                    response.MessageType = MessageType.ChoiceList;
                    // Labels follow the UI direction, with the Arabic name when right-to-left.
                    response.Choices = compAllowanceType.Select(p =>
                        new ChoiceOption
                        {
                            Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                            Value = p.CompensationAllowanceTypeCode.ToString(),
                            Icon = "fa-solid fa-chart-pie"
                        }).ToList();
                    response.PropertyName = "CompensationAllowanceTypeCode";
                }
                else if (commentMandatory)
                {
                    response.Message = CompensationRequestForADayOfRestRes.CommentLabel;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = "RequestReason";
                }
                else
                {
                    return await Save(_model);
                }

                return response;
            }

            // Step 4
            else if (propertyName.ToLower() == "CompensationAllowanceTypeCode".ToLower())
            {
                if (!int.TryParse(choiceValue, out int typeCode))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }

                _model.CompensationAllowanceTypeCode = typeCode;

                // The chosen code is matched against the list cached at the RequestDate step, not
                // fetched again.
                var compAllowanceType = _model.CompensationAllowanceTypeList.Where(x => x.CompensationAllowanceTypeCode == typeCode).FirstOrDefault();
                _model.Factor = compAllowanceType.Factor;
                _model.FactorTypeCode = (byte)compAllowanceType.FactorTypeCode;
                _model.AllowanceType = compAllowanceType.AllowanceType;
                // The balance factor and its type are copied only for allowance type 2; other
                // types leave those model fields as they were.
                if (compAllowanceType.AllowanceType == 2)
                {
                    _model.BalanceFactor = compAllowanceType.BalanceFactor;
                    _model.BalanceFactorTypeCode = (byte)compAllowanceType.BalanceFactorTypeCode.Value;
                }

                // verify cost center config
                bool costCenterBol = !Convert.ToBoolean(CommonHelper.GetConfigParameter("WFHideCostCenterCompensationRequest").ConfigValue);
                // verify Comment Mandatory config
                bool commentMandatory = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFCompensationCommentMandatory").ConfigValue);

                // The cost-center question is asked only when the config does not hide it and the
                // chosen type has CanEditCostCenter false; otherwise the flow goes to the comment
                // or to saving, as in the date step.
                if (costCenterBol && !compAllowanceType.CanEditCostCenter)
                {
                    // Cost centers are read directly with Dapper through the caller's connection
                    // string; each LookUpCodeStr becomes the choice value stored at the CostCenter
                    // step.
                    var costCenter = DapperDataLayer.Query<LookUpModel>(ConnectionString, "select CostCenter as LookUpCodeStr , Name as Name , Arabic_Name as Arabic_Name from CostCenter").ToList();
                    response.Message = MonthlyEffectRequestRes.CostCenterLabel;
                    response.MessageType = MessageType.ChoiceList;
                    response.Choices = costCenter.Select(p =>
                        new ChoiceOption
                        {
                            Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                            Value = p.LookUpCodeStr.ToString(),
                            Icon = "fa-solid fa-chart-pie"
                        }).ToList();
                    response.PropertyName = "CostCenter";
                }
                else if (commentMandatory)
                {
                    response.Message = CompensationRequestForADayOfRestRes.CommentLabel;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = "RequestReason";
                }
                else
                {
                    return await Save(_model);
                }

                return response;
            }

            // Step 5
            else if (propertyName.ToLower() == "CostCenter".ToLower())
            {
                // Any non-empty value is accepted as the cost center; it is not checked against
                // the offered list.
                if (string.IsNullOrEmpty(choiceValue))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }
                else
                {
                    // Setting CostCenter here keeps Save from replacing it with the track's cost
                    // center.
                    _model.CostCenter = choiceValue;
                    // verify Comment Mandatory config
                    bool commentMandatory = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFCompensationCommentMandatory").ConfigValue);
                    if (commentMandatory)
                    {
                        response.Message = CompensationRequestForADayOfRestRes.CommentLabel;
                        response.MessageType = MessageType.Text;
                        response.PropertyName = "RequestReason";
                    }
                    else
                    {
                        return await Save(_model);
                    }
                    return response;
                }
            }

            // Step 6
            else if (propertyName.ToLower() == "RequestReason".ToLower())
            {
                // An empty reason is rejected so a mandatory comment cannot be skipped;
                // whitespace-only text passes, since only null or empty is checked.
                if (string.IsNullOrEmpty(message))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }
                else
                {
                    _model.RequestReason = message;
                    return await Save(_model);
                }
            }

            // Reached for any property name that matches no step above.
            response.Message = SmartRequestRes.InvalidData;
            response.MessageType = MessageType.Text;
            response.IsValid = false;
            return response;
        }

        /// <summary>
        /// Looks up the employee's track for request type 21, posts the request, and maps the
        /// outcome to a success reply or a failure reply.
        /// </summary>
        private async Task<BotResponse> Save(CompensationRequestForADayOfRestApiModel model)
        {
            var response = new BotResponse(null);

            var TrkResponse = await _apiWFService.GetEmployeeTrackAndCostCenter(_model.EmployeeCode, 21);
            // A missing track, or track id, becomes 0.
            _model.TrackCode = TrkResponse.Response?.TrackId ?? 0;
            // The track's cost center is used only when none was chosen, for example when config
            // hid the cost-center step.
            if (string.IsNullOrEmpty(_model.CostCenter))
            {
                _model.CostCenter = TrkResponse.Response?.CostCenter;
            }

            // The header for request type 21 is set on the integration manager before the add
            // call, so that call goes out with it.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(21);
            var compensationResponse = await _apiWFService.AddCompensationRequestForADayOfRest(_model);
            // On failure, the service's own message is passed through to the user.
            if (compensationResponse.IsSucceded)
                response = MessageProcessor.ProcessSaveSuccess(ValidationMessageRes.SaveSuccess, 21);
            else
                response = MessageProcessor.ProcessSaveFailed(compensationResponse.Message, 21);

            return response;
        }

        /// <summary>
        /// Returns the allowance types for the employee's level on the given date. Missing employee
        /// info or a missing level code yields an empty list, which the date step treats like
        /// having no types. A null date falls back to DateTime.Now.
        /// </summary>
        private async Task<List<CompensationAllowanceTypeCustomModel>> GetCompensationAllowanceTypeByDate(DateTime? requestDate, int? employeeCode)
        {
            //get employee level code
            var employeeDtoResponse = await _apiWFService.GetEmployeeInfo(employeeCode.GetValueOrDefault()); 
            EmployeeModel employeeDto = employeeDtoResponse?.Response;
            if (employeeDto == null || !employeeDto.LevelCode.HasValue) { 
                return new List<CompensationAllowanceTypeCustomModel>();
            }
             
            var compenstationAllowanceTypesResponse = await _apiWFService.CompensationAllowanceTypes(employeeDto.LevelCode.GetValueOrDefault(), requestDate ?? DateTime.Now);
            var compenstationAllowanceTypes = compenstationAllowanceTypesResponse.Response.ToList(); 
            return compenstationAllowanceTypes;
        }
    }
}
