/*
 * Guides a contract renewal request through successive calls, storing each answer on a shared
 * master request model and naming the next input in the returned PropertyName. At start it reads
 * the contract list synchronously from a LookupRepository built from the passed connection string
 * and the user's language, keeps that list on the model and offers it as choices. The steps
 * ContractCode, ContractFromDate, ContractToDate and Notes follow. The Notes step fetches the
 * employee's track, sets the integration header data and the request date, and submits through the
 * workflow service. Later steps read objects created by earlier ones, so the steps must run in
 * order on one instance.
 */
using BLL.Common;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOWeb.Helper;
using static Models.WorkFlow.Resources.RenewContractRequestRes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy;

public class RenewContractRequestStrategy : IRequestStrategy
{
    private readonly IApiWorkFlowService _apiWFService;
    private readonly ApiMasterRequestsModel _masterRequest;

    public RenewContractRequestStrategy(IApiWorkFlowService apiWFService, ApiMasterRequestsModel masterRequest)
    {
        _apiWFService = apiWFService;
        _masterRequest = masterRequest;
    }

    public async Task<BotResponse> ProcessRequest(
    string choiceValue,
     string message,
    string propertyName,
    List<string>? filesName,
    string? currentUserFolderName = null,
    string? ConnectionString = null)
    {
        var response = new BotResponse(RequestType.RenewContract);
        // Only a user language of exactly "ar" selects Arabic for the lookup; any other value
        // falls back to English.
        var lang = DALTATOWeb.Helper.AppBranchProperties.CurrentUser.Lang == "ar" ? Languages.Arabic : Languages.English;
        if (propertyName == "start")
        {
            // ConnectionString is read only at this step.
            var lookupRepository = new LookupRepository(ConnectionString, lang);
            var data = lookupRepository.GetContracts();

            if (data == null || data.Count == 0)
            {
                response.Message = SmartRequestRes.InvalidData;
                response.MessageType = MessageType.Text;
                response.IsValid = false;
            }
            else
            {
                response.Message = ContractCodeLabel;
                response.MessageType = MessageType.ChoiceList;
                response.Choices = data.Select(p => new ChoiceOption
                {
                    Text = CommonHelper.IsRtl ? p.ArabicName : p.Name,
                    Value = p.ContractCode.ToString(),
                    Icon = "fas fa-file-contract"
                }).ToList();
                response.PropertyName = "ContractCode";
                response.RequestType = RequestType.RenewContract;
                _masterRequest.EmployeeCode = CommonHelper.CurrentUser.EmployeeCode ?? 0;
                _masterRequest.RequestTypeCode = (int)RequestType.RenewContract;
                _masterRequest.ContractList = new List<ContractModel>();
                // The list is kept on the model so the ContractFromDate step can find the chosen
                // contract's period without another query.
                _masterRequest.ContractList = data;

                return response;
            }
        }
        else if (propertyName.ToLower() == nameof(_masterRequest.RenewContractRequestNavigations.ContractCode).ToLower())
        {
            // Non-numeric values, or codes outside 0 to 255, return the invalid-data reply at
            // once.
            if (!byte.TryParse(choiceValue, out var code))
            {
                response.Message = SmartRequestRes.InvalidData;
                response.MessageType = MessageType.Date;
                response.IsValid = false;
                return response;

            }
            // A fresh navigation object is created on every pass through this step, so choosing a
            // contract again clears any dates already entered. The date steps below dereference
            // it, so this step must come first.
            _masterRequest.RenewContractRequestNavigations = new RenewContractRequestModel();
            _masterRequest.RenewContractRequestNavigations.ContractCode = code;

            response.Message = SmartRequestRes.ContractRequestFomDate;
            response.MessageType = MessageType.Date;
            response.PropertyName = "ContractFromDate";
            return response;

        }
        else if (propertyName.ToLower() == nameof(_masterRequest.RenewContractRequestNavigations.ContractFromDate).ToLower())
        {

            if (!DateTime.TryParse(message, out var parsedDate))
            {
                response.Message = SmartRequestRes.InvalidData;
                response.MessageType = MessageType.Date;
                response.IsValid = false;
                return response;

            }

            _masterRequest.RenewContractRequestNavigations.ContractFromDate = parsedDate;
            response.Message = SmartRequestRes.ContractRequestToDate;
            response.MessageType = MessageType.Date;
            response.PropertyName = "ContractToDate";
            // Looks up the period of the chosen contract in the list saved at start and returns it
            // as text in Data alongside the to-date prompt.
            var data = _masterRequest.ContractList.Where(c => c.ContractCode == _masterRequest.RenewContractRequestNavigations.ContractCode)
                .Select(c => c.Period).FirstOrDefault();
            response.Data = data.ToString();
            return response;
        }
        else if (propertyName.ToLower() == nameof(_masterRequest.RenewContractRequestNavigations.ContractToDate).ToLower())
        {
            if (!DateTime.TryParse(message, out var parsedDate))
            {
                response.Message = SmartRequestRes.InvalidData;
                response.MessageType = MessageType.Date;
                response.IsValid = false;
                return response;
            }

            _masterRequest.RenewContractRequestNavigations.ContractToDate = parsedDate;
            response.Message = SmartRequestRes.Commont;
            response.MessageType = MessageType.Text;
            // nameof(_masterRequest.Notes) gives "Notes", which the next call matches in the
            // branch below.
            response.PropertyName = nameof(_masterRequest.Notes);
            return response;
        }
        else if (propertyName.ToLower() == nameof(_masterRequest.Notes).ToLower())
        {
            if (!string.IsNullOrEmpty(message))
            {
                _masterRequest.Notes = message;
                // EmployeeCode is nullable on this model, so a missing value is sent to the track
                // lookup as 0. A missing track likewise becomes TrackCode 0 on the next line.
                var respTrack = await _apiWFService.GetEmployeeTrack(_masterRequest.EmployeeCode.GetValueOrDefault(), RequestType.RenewContract, false);
                _masterRequest.TrackCode = respTrack.Response?.TrackId ?? 0;
                // The header for the renewal request type is set on the shared service's
                // integration manager, not on the model, before the add call.
                _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData((int)RequestType.RenewContract);
                // The request is dated with today's local date, and its Hijri equivalent is stored
                // next to it.
                _masterRequest.RequestDate = DateTime.Now.Date;
                _masterRequest.RequestDateHijri = DateUtilities.ConvertDateToHijri(_masterRequest.RequestDate.GetValueOrDefault());

                var addNewRequest = await _apiWFService.AddRenewContractRequest(_masterRequest);
                if (addNewRequest.IsSucceded)
                {
                    response = MessageProcessor.ProcessSaveSuccess(ValidationMessageRes.SaveSuccess, RequestType.RenewContract);
                    return response;

                }
                else
                {
                    response = MessageProcessor.ProcessSaveFailed(addNewRequest.Message, RequestType.RenewContract);
                    return response;
                }
            }
        }


        // Reached by an empty contract list, unparsable dates, an empty note or an unknown step
        // name.
        response.Message = SmartRequestRes.InvalidData;
        response.MessageType = MessageType.Text;
        response.IsValid = false;
        return response;
    }
}
