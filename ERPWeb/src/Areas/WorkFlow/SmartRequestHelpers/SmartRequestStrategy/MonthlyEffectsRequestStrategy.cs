/*
 * Runs a chat-style dialogue that collects a monthly payroll effect request one answer per call
 * and then submits it. Each call to ProcessRequest receives the property name returned by the
 * previous reply, stores the parsed answer on the shared _masterRequest, and returns a BotResponse
 * that names the next property to ask for. The usual path is start, effect type, cost center (only
 * for types that allow it), year, month, currency (only for non-mandatory types), request date,
 * amount, closing number (only when configured above one), attachments (only when required), and
 * finally notes, which triggers the save. Later steps read the effect type list and the navigation
 * object that earlier steps create, so the same _masterRequest instance must be kept across calls
 * and the steps must arrive in this order.
 */
using ERPWeb.Helper;
using Microsoft.Web.Administration;
using Models.Base;
using Models.Base.Resources;
using Models.ERP;
using Models.Payroll;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Dapper;
using DALTATO.Dapper.Constant;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy
{
    public class MonthlyEffectsRequestStrategy : IRequestStrategy
    {
        /// <summary>
        /// Supplies lookups (effect types, currencies, approval track) and the final save; its
        /// integration manager also receives the header data just before saving.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;
        /// <summary>
        /// Accumulates every answer between calls; it is supplied by the caller and changed in
        /// place by each step, so it must be the same instance for the whole dialogue.
        /// </summary>
        private readonly ApiMasterRequestsModel _masterRequest;
        public MonthlyEffectsRequestStrategy(IApiWorkFlowService apiWFService,
                                             ApiMasterRequestsModel masterRequest)
        {
            _apiWFService = apiWFService;
            _masterRequest = masterRequest;
        }
        /// <summary>
        /// List answers arrive in choiceValue, typed answers (date, amount, notes) arrive in
        /// message, and uploaded files arrive in filesName. Any validation failure, or an
        /// unrecognised propertyName, ends at the shared invalid-data reply at the bottom of the
        /// method.
        /// </summary>
        public async Task<BotResponse> ProcessRequest(string choiceValue, string message, string propertyName, List<string> filesName, string currentUserFolderName = null, string ConnectionString = null)
        {
            // Every branch fills in this one response object; the save step is the only place that
            // replaces it.
            var response = new BotResponse(EntityRequestTypeEnum.MonthlyEffectRequest.GetHashCode());
            if (propertyName == "start")
            {
                var res = await _apiWFService.GetMonthlyEffectTypeRequestWithOutClosing();
                // The error reply is given only when the call failed and also returned no types. A
                // successful call with an empty list still proceeds and produces an empty choice
                // list. This branch does not return, so control passes the later checks, none of
                // which match "start", and reaches the shared invalid-data reply.
                if (!res.IsSucceded && (res.Response is null || res.Response.Count == 0))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                }
                else
                {
                    response.Message = MonthlyEffectRequestRes.MonthlyEffectTypeLabel;
                    response.MessageType = MessageType.ChoiceList;
                    response.Choices = res.Response.Select(
                       p => new ChoiceOption
                       {
                           Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                           Value = p.MonthlyEffectTypeCode.ToString(),
                           Icon = "fas fa-file-contract"
                       }).ToList();
                    response.PropertyName = "MonthlyEffectTypeCode";
                    response.RequestType = EntityRequestTypeEnum.MonthlyEffectRequest.GetHashCode();
                    // The employee code falls back to 0 when the current user has none; the
                    // request type is fixed to monthly effect for the whole dialogue.
                    _masterRequest.EmployeeCode = CommonHelper.CurrentUser.EmployeeCode.GetValueOrDefault();
                    _masterRequest.RequestTypeCode = EntityRequestTypeEnum.MonthlyEffectRequest.GetHashCode();
                    _masterRequest.MonthlyEffectTypeList = new List<MonthlyEffectTypeApiModel>();
                    // The full type list is cached so that later steps can read the chosen type's
                    // CalculatedByCode, BandCode, CanEditCostCenter, IsMandatory and
                    // IsAttachmentMandatory flags without calling the service again.
                    _masterRequest.MonthlyEffectTypeList = res.Response.ToList();
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(MonthlyEffectsRequestModel.MonthlyEffectTypeCode).ToLower())
            {
                byte monthlyEffectTypeCode;
                // The code must fit in a byte (0 to 255); for example, "300" or text fails here
                // and falls through to the invalid-data reply.
                if (!byte.TryParse(choiceValue, out monthlyEffectTypeCode))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                }
                else
                {
                    // A fresh navigation object is created at this step, so every later step that
                    // writes to MonthlyEffectsRequestNavigations depends on it. Choosing a type
                    // again discards the year, month, amount and other values already entered.
                    _masterRequest.MonthlyEffectsRequestNavigations = new MonthlyEffectsRequestModel();
                    _masterRequest.MonthlyEffectsRequestNavigations.MonthlyEffectTypeCode = monthlyEffectTypeCode;
                    // If the chosen code is not in the cached list, FirstOrDefault yields 0 for
                    // CalculatedByCode and BandCode and false for CanEditCostCenter, so the cost
                    // center step is skipped and the dialogue moves straight to the year.
                    int CalculatedByCode = _masterRequest.MonthlyEffectTypeList.Where(m => m.MonthlyEffectTypeCode == _masterRequest.MonthlyEffectsRequestNavigations.MonthlyEffectTypeCode).Select(t => t.CalculatedByCode).FirstOrDefault();
                    _masterRequest.MonthlyEffectsRequestNavigations.CalculatedByCode = CalculatedByCode;
                    int bandCode = _masterRequest.MonthlyEffectTypeList.Where(m => m.MonthlyEffectTypeCode == _masterRequest.MonthlyEffectsRequestNavigations.MonthlyEffectTypeCode).Select(t => t.BandCode).FirstOrDefault();
                    _masterRequest.MonthlyEffectsRequestNavigations.BandCode = bandCode;
                    if (_masterRequest.MonthlyEffectTypeList.Where(m => m.MonthlyEffectTypeCode == _masterRequest.MonthlyEffectsRequestNavigations.MonthlyEffectTypeCode).Select(t => t.CanEditCostCenter).FirstOrDefault())
                    {
                        var constring = ConnectionString;
                        // Cost centers are read straight from the CostCenter table through Dapper,
                        // using the connection string passed in, with no SQL parameters. The code
                        // column is aliased to LookUpCodeStr so it becomes the choice value.
                        List<LookUpModel> lst = DapperDataLayer.Query<LookUpModel>(constring, "select CostCenter as LookUpCodeStr , Name as Name , Arabic_Name as Arabic_Name from CostCenter", (IDictionary<string, object>)null).ToList();
                        response.Message = MonthlyEffectRequestRes.CostCenterLabel;
                        response.MessageType = MessageType.ChoiceList;
                        response.Choices = lst.Select(
                             p => new ChoiceOption
                             {
                                 Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                                 Value = p.LookUpCodeStr.ToString(),
                                 Icon = "fa-solid fa-chart-pie"
                             }).ToList();
                        response.PropertyName = "CostCenter";
                    }
                    else
                    {
                        // Only the current year and later years are offered; earlier years
                        // returned by GetYears are filtered out.
                        var years = CommonHelper.GetYears().Where(p => p.LookupCode >= DateTime.Now.Year);
                        response.Message = WFCommonRes.YearLabel;
                        response.MessageType = MessageType.ChoiceList;
                        response.Choices = years.Select(
                     p => new ChoiceOption
                     {
                         Text = p.LookupName,
                         Value = p.LookupCode.ToString(),
                         Icon = "fas fa-hourglass-half"
                     }).ToList();
                        response.PropertyName = "PYear";
                    }
                    return response;
                }
            }

            // This starts a new if chain rather than an else-if, so invalid answers from the first
            // chain also pass through these checks before reaching the final reply.
            if (propertyName.ToLower() == "CostCenter".ToLower())
            {
                if (string.IsNullOrEmpty(choiceValue))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                }
                else
                {
                    // The cost center is stored on the master request, not the navigation object.
                    // At the notes step it is filled from the employee's data only while it is
                    // still null, so a choice made here takes precedence.
                    _masterRequest.CostCenter = choiceValue;
                    var years = CommonHelper.GetYears().Where(p => p.LookupCode >= DateTime.Now.Year);
                    response.Message = WFCommonRes.YearLabel;
                    response.MessageType = MessageType.ChoiceList;
                    response.Choices = years.Select(
                    p => new ChoiceOption
                    {
                        Text = p.LookupName,
                        Value = p.LookupCode.ToString(),
                        Icon = "fas fa-hourglass-half"
                    }).ToList();
                    response.PropertyName = "PYear";
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(MonthlyEffectsRequestModel.PYear).ToLower())
            {
                short pyear;
                // The year is parsed as a short; any non-numeric text is rejected.
                if (!short.TryParse(choiceValue, out pyear))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                }
                else
                {
                    // This writes to the navigation object created at the effect type step, so the
                    // year cannot be stored unless that step has run first.
                    _masterRequest.MonthlyEffectsRequestNavigations.PYear = pyear;
                    response.Message = CommonRes.Month;
                    response.MessageType = MessageType.ChoiceList;
                    var months = CommonHelper.GetMonths();
                    response.Choices = months.Select(
                    p => new ChoiceOption
                    {
                        Text = p.LookupName,
                        Value = p.LookupCode.ToString(),
                        Icon = "fas fa-calendar-alt"
                    }).ToList();
                    // The month choice is carried under the name "Period", and it is stored as a
                    // byte at the next step.
                    response.PropertyName = "Period";
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(MonthlyEffectsRequestModel.Period).ToLower())
            {
                byte period;
                // The month code must parse as a byte; the code does not check the range beyond
                // that.
                if (!byte.TryParse(choiceValue, out period))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                }
                else
                {
                    _masterRequest.MonthlyEffectsRequestNavigations.Period = period;
                    // When the type's IsMandatory flag is false, the user picks a currency. When
                    // it is true, the currency is fetched for the type and the currency question
                    // is skipped. A type missing from the list reads as false, so it goes through
                    // the currency question.
                    if (!_masterRequest.MonthlyEffectTypeList.Where(m => m.MonthlyEffectTypeCode == _masterRequest.MonthlyEffectsRequestNavigations.MonthlyEffectTypeCode).Select(t => t.IsMandatory).FirstOrDefault())
                    {
                        var res = await _apiWFService.GetCurrencies();
                        response.Message = MonthlyEffectRequestRes.CurrencyLabel;
                        response.MessageType = MessageType.ChoiceList;
                        response.Choices = res.Response.Select(
                         p => new ChoiceOption
                         {
                             Text = CommonHelper.IsRtl ? p.ArabicName : p.Name,
                             Value = p.CurrencyCode.ToString(),
                             Icon = "fas fa-money-bill-wave"
                         }).ToList();
                        response.PropertyName = "CurrencyCode";
                    }
                    else
                    {
                        var res = await _apiWFService.GetMonthlyEffectsRequestCurrency(_masterRequest.MonthlyEffectsRequestNavigations.MonthlyEffectTypeCode);
                        _masterRequest.MonthlyEffectsRequestNavigations.CurrencyCode = res.Response.CurrencyCode;
                        // This config value is converted with Convert.ToBoolean, so it must read
                        // "true" or "false". When it is true, Data carries year and month joined
                        // by an underscore with no padding, so month 3 becomes "_3" rather than
                        // "_03".
                        bool IsRequestDateDependsOnBeginningAndEndMonth = Convert.ToBoolean(CommonHelper.GetConfigParameter("Wf_RequestDateDependsOnBeginningAndEndMonth").ConfigValue);
                        response.Message = WFCommonRes.RequestDateLabel;
                        response.MessageType = MessageType.Date;
                        if (IsRequestDateDependsOnBeginningAndEndMonth)
                        {
                            response.Data = string.Format("{0}_{1}", _masterRequest.MonthlyEffectsRequestNavigations.PYear, _masterRequest.MonthlyEffectsRequestNavigations.Period);
                        }
                        response.PropertyName = "RequestDate";
                    }
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(MonthlyEffectsRequestModel.CurrencyCode).ToLower())
            {
                byte currencyCode;
                // The currency code must fit in a byte; on success, the same date prompt as in the
                // mandatory-currency path is built.
                if (!byte.TryParse(choiceValue, out currencyCode))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                }
                else
                {
                    _masterRequest.MonthlyEffectsRequestNavigations.CurrencyCode = currencyCode;
                    // The same config check as in the mandatory-currency path, so the client
                    // receives the same year_month hint whichever route led to the date.
                    bool IsRequestDateDependsOnBeginningAndEndMonth = Convert.ToBoolean(CommonHelper.GetConfigParameter("Wf_RequestDateDependsOnBeginningAndEndMonth").ConfigValue);
                    response.Message = WFCommonRes.RequestDateLabel;
                    response.MessageType = MessageType.Date;
                    if (IsRequestDateDependsOnBeginningAndEndMonth)
                    {
                        response.Data = string.Format("{0}_{1}", _masterRequest.MonthlyEffectsRequestNavigations.PYear, _masterRequest.MonthlyEffectsRequestNavigations.Period);
                    }
                    response.PropertyName = "RequestDate";
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(MonthlyEffectsRequestModel.RequestDate).ToLower())
            {
                // The date is read from the typed message, not from choiceValue, and is parsed
                // with the current culture's rules.
                DateTime requestDate;
                // Try to parse the message into a DateTime
                if (!DateTime.TryParse(message, out requestDate))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    // Unlike the other steps, this one returns at once and keeps the Date message
                    // type, so the client can show the date input again.
                    response.MessageType = MessageType.Date;
                    response.IsValid = false;
                    return response;
                }
                _masterRequest.RequestDate = requestDate;
                // The Hijri form is derived from the stored date; GetValueOrDefault is needed
                // because RequestDate is nullable, even though it was just set.
                _masterRequest.RequestDateHijri = DateUtilities.ConvertDateToHijri(_masterRequest.RequestDate.GetValueOrDefault(), DateType.Hijri);
                response.Message = SmartRequestRes.EnterAmount;
                response.MessageType = MessageType.Text;
                response.PropertyName = "Amount";
                return response;
            }
            else if (propertyName.ToLower() == nameof(MonthlyEffectsRequestModel.Amount).ToLower())
            {
                double Amount;
                // The amount must parse as a double and be strictly positive; for example, "0" and
                // "-5" are both rejected.
                if (!double.TryParse(message, out Amount) || Amount <= 0)
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                }
                else
                {
                    _masterRequest.MonthlyEffectsRequestNavigations.Amount = Amount;
                    // The closing number is asked only when ClosingTransactionNumber is greater
                    // than 1; for example, 3 offers the choices 1, 2 and 3. A value of 1 or less
                    // skips straight to attachments or notes.
                    if (Convert.ToInt32(CommonHelper.GetConfigParameter("ClosingTransactionNumber").ConfigValue) > 1)// more then one time
                    {
                        var lstNumber = GetCalculationNumber();
                        response.Message = MonthlyEffectRequestRes.ClosingNumberLabel;
                        response.MessageType = MessageType.ChoiceList;
                        response.Choices = lstNumber.Select(
                     p => new ChoiceOption
                     {
                         Text = p.ToString(),
                         Value = p.ToString(),
                         Icon = "fa-solid fa-calculator"
                     }).ToList();
                        response.PropertyName = "ClosingNumber";
                    }
                    else
                    {
                        // Whether the attachment step is shown depends on the chosen type; a type
                        // missing from the list reads as false and goes straight to notes.
                        bool isAttachmentMandatory = _masterRequest.MonthlyEffectTypeList.Where(m => m.MonthlyEffectTypeCode == _masterRequest.MonthlyEffectsRequestNavigations.MonthlyEffectTypeCode).Select(t => t.IsAttachmentMandatory).FirstOrDefault();
                        if (isAttachmentMandatory)
                        {
                            response.Message = SmartRequestRes.Attachement;
                            response.MessageType = MessageType.Attachement;
                            response.PropertyName = "WfMasterRequestsFiles";
                        }
                        else
                        {
                            response.Message = SmartRequestRes.Commont;
                            response.MessageType = MessageType.Text;
                            response.PropertyName = "Notes";
                        }
                    }
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(MonthlyEffectsRequestModel.ClosingNumber).ToLower())
            {
                byte closingNumber;
                // The closing number must parse as a byte; the code does not check it against the
                // configured count.
                if (!byte.TryParse(choiceValue, out closingNumber))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                }
                else
                {
                    _masterRequest.MonthlyEffectsRequestNavigations.ClosingNumber = closingNumber;
                    // The same attachment decision as in the amount step, so both routes reach
                    // attachments or notes under the same rule.
                    bool isAttachmentMandatory = _masterRequest.MonthlyEffectTypeList.Where(m => m.MonthlyEffectTypeCode == _masterRequest.MonthlyEffectsRequestNavigations.MonthlyEffectTypeCode).Select(t => t.IsAttachmentMandatory).FirstOrDefault();
                    if (isAttachmentMandatory)
                    {
                        response.Message = SmartRequestRes.Attachement;
                        response.MessageType = MessageType.Attachement;
                        response.PropertyName = "WfMasterRequestsFiles";
                    }
                    else
                    {
                        response.Message = SmartRequestRes.Commont;
                        response.MessageType = MessageType.Text;
                        response.PropertyName = "Notes";
                    }
                    return response;
                }
            }
            else if (propertyName.ToLower() == nameof(MonthlyEffectsRequestModel.WfMasterRequestsFiles).ToLower())
            {
                // At least one file name is required before the dialogue can move on to notes.
                if (filesName == null || filesName.Count == 0)
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                }
                else
                {
                    // Any earlier file list is replaced, and one file model is added per name in
                    // the order received, so the index i matches between the two lists.
                    _masterRequest.WfMasterRequestsFiles = new List<ApiMasterRequestsFileModel>();
                    for (int i = 0; i < filesName.Count(); i++)
                    {
                        _masterRequest.WfMasterRequestsFiles.Add(new ApiMasterRequestsFileModel());
                        _masterRequest.WfMasterRequestsFiles[i].FileName = filesName[i];
                    }
                    response.Message = SmartRequestRes.Commont;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = "Notes";
                    return response;
                }
            }
            // This is an if, not an else-if, so it is also reached by fall-through. An empty note
            // skips the save and ends at the invalid-data reply, which means a note is required to
            // submit.
            if (propertyName.ToLower() == nameof(MonthlyEffectsRequestModel.Notes).ToLower())
            {
                if (!string.IsNullOrEmpty(message))
                {
                    _masterRequest.Notes = message;
                    // The approval track is resolved for the chosen adjustment type; with no track
                    // the track code is sent as 0.
                    var employeeTrackFromOtherEmp = await _apiWFService.GetOtherEmployeeTrackFromOtherEmp(_masterRequest.EmployeeCode.GetValueOrDefault(), EntityRequestTypeEnum.MonthlyEffectRequest.GetHashCode(), _masterRequest.MonthlyEffectsRequestNavigations.MonthlyEffectTypeCode.GetValueOrDefault(), false);
                    _masterRequest.TrackCode = employeeTrackFromOtherEmp.Response?.EmployeeTrackDto?.TrackId ?? 0;
                    // The employee's cost center from the track lookup is used only when no cost
                    // center was chosen earlier; it may still be null if the lookup returned no
                    // employee info.
                    if (_masterRequest.CostCenter is null)
                    {
                        _masterRequest.CostCenter = employeeTrackFromOtherEmp.Response?.EmployeeInfo?.CostCenter;
                    }
                    // The header data is set on the service's shared integration manager right
                    // before the save, so it applies to this call.
                    _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData((int)EntityRequestTypeEnum.MonthlyEffectRequest);
                    // The whole accumulated _masterRequest is sent in one call; success and
                    // failure are both turned into final replies by MessageProcessor, and the
                    // service's own message is passed through on failure.
                    var saveRes = await _apiWFService.AddMonthlyEffectsRequest(_masterRequest);
                    if (saveRes.IsSucceded)
                    {
                        response = MessageProcessor.ProcessSaveSuccess(ValidationMessageRes.SaveSuccess, EntityRequestTypeEnum.MonthlyEffectRequest.GetHashCode());
                        return response;
                    }
                    else
                    {
                        response = MessageProcessor.ProcessSaveFailed(saveRes.Message, EntityRequestTypeEnum.MonthlyEffectRequest.GetHashCode());
                        return response;
                    }
                }
            }
            // This is the shared reply for every failed validation and for any propertyName that
            // no branch handles.
            response.Message = SmartRequestRes.InvalidData;
            response.MessageType = MessageType.Text;
            response.IsValid = false;
            return response;
        }
        /// <summary>
        /// Builds the list 1..N from ClosingTransactionNumber, and a value of zero or less gives an
        /// empty list. The only caller runs it when N is above 1, so at least two choices are
        /// offered there. The config is read again rather than reusing the caller's value.
        /// </summary>
        private List<int> GetCalculationNumber()
        {
            var calculationNumber = new List<int>();
            int numberOfCalculation = Convert.ToInt32(CommonHelper.GetConfigParameter("ClosingTransactionNumber").ConfigValue);
            if (numberOfCalculation > 0)
            {
                for (int i = 1; i <= numberOfCalculation; i++)
                {
                    calculationNumber.Add(i);
                }
            }
            return calculationNumber;
        }
    }
}
