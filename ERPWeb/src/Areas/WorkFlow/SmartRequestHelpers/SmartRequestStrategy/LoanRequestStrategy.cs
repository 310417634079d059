/*
 * Runs the chat conversation for a loan request (request type 9), keeping every answer on the
 * shared LoanRequestApiModel between calls. The order is loan type, then request date, then
 * attachments only when the loan type requires them, then amount, then number of installments,
 * which submits the request. Each reply names the next property to send back, and a failed parse
 * falls through to the invalid-data reply without advancing.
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

namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy
{
    public class LoanRequestStrategy : IRequestStrategy
    {
        private readonly IApiWorkFlowService _apiWFService;
        private readonly LoanRequestApiModel _loanRequest;

        public LoanRequestStrategy(IApiWorkFlowService apiWFService, LoanRequestApiModel loanRequest)
        {
            _apiWFService = apiWFService;
            _loanRequest = loanRequest;
        }

        public async Task<BotResponse> ProcessRequest(string choiceValue, string message, string propertyName, List<string> filesName, string currentUserFolderName = null, string ConnectionString = null)
        {
            // Every reply is tagged with request type 9.
            var response = new BotResponse(9); // Request Type 9

            // Step 1
            if (propertyName == "start")
            {
                // An unsuccessful fetch of loan types stops the flow before any choice is shown.
                var loanTypesResponse = await _apiWFService.GetLoanTypeList();
                if (!loanTypesResponse.IsSucceded)
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }

                response.Message = SmartRequestRes.LoanRequestSelectLoanType;
                response.MessageType = MessageType.ChoiceList;
                response.Choices = loanTypesResponse.Response.Select(p =>
                    new ChoiceOption
                    {
                        Text = CommonHelper.IsRtl ? p.Arabic_Name : p.Name,
                        Value = p.LoanTypeCode.ToString(),
                        Icon = "fa-solid fa-money-bill"
                    }).ToList();
                response.PropertyName = "LoanTypeCode";
                response.RequestType = 9;
                // The current user's employee code becomes the loan's employee id, or 0 when
                // missing.
                _loanRequest.EmployeeId = CommonHelper.CurrentUser.EmployeeCode.GetValueOrDefault();
                return response;
            }

            // Step 2
            else if (propertyName.ToLower() == "LoanTypeCode".ToLower())
            {
                // The loan type code is parsed as an int, so "abc" is rejected here.
                if (!int.TryParse(choiceValue, out int loanTypeCode))
                {
                    response.Message = SmartRequestRes.InvalidData;
                    response.MessageType = MessageType.Text;
                    response.IsValid = false;
                    return response;
                }

                _loanRequest.LoanTypeCode = loanTypeCode;
                response.Message = SmartRequestRes.LoanRequestInsertDate;
                response.MessageType = MessageType.Text;
                response.PropertyName = "RequestDate";
                return response;
            }

            // Step 3
            else if (propertyName.ToLower() == "RequestDate".ToLower())
            {
                if (DateTime.TryParse(message, out DateTime loanRequestDate))
                {
                    _loanRequest.RequestDate = loanRequestDate;

                    // Reads the loan type saved at the LoanTypeCode step to decide whether
                    // attachments are needed; either path leads to the amount.
                    var attachmenteResponse = await _apiWFService.CheckIsLoanTypeAttachmentMandotary(_loanRequest.LoanTypeCode.Value);
                    bool isAttachmentMandotary = attachmenteResponse.Response;
                    if (isAttachmentMandotary)
                    {
                        response.Message = SmartRequestRes.Attachement;
                        response.MessageType = MessageType.Attachement;
                        response.PropertyName = "RequestsFiles";
                    }
                    else
                    {
                        response.Message = SmartRequestRes.LoanRequestInsertLoanAmount;
                        response.MessageType = MessageType.Text;
                        response.PropertyName = "LoanAmount";
                    }

                    return response;
                }
            }

            // Step 4
            else if (propertyName.ToLower() == "RequestsFiles".ToLower())
            {
                // With no files the block is skipped and the invalid-data reply follows.
                if ((filesName != null) && (filesName.Count > 0))
                {
                    // Any earlier file list is replaced, and each name becomes one entry in order.
                    _loanRequest.RequestsFiles = new List<RequestsFileModel>();
                    for (int i = 0; i < filesName.Count; i++)
                    {
                        _loanRequest.RequestsFiles.Add(new RequestsFileModel());
                        _loanRequest.RequestsFiles[i].FileName = filesName[i];
                    }

                    response.Message = SmartRequestRes.LoanRequestInsertLoanAmount;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = "LoanAmount";
                    return response;
                }
            }

            // Step 5
            else if (propertyName.ToLower() == "LoanAmount".ToLower())
            {
                // The amount is parsed as a double with no range check, so "1500.5" and "-10" are
                // both accepted.
                if (double.TryParse(message, out double loanAmount))
                {
                    _loanRequest.LoanAmount = loanAmount;

                    response.Message = SmartRequestRes.LoanRequestInsertNumberOfInstallments;
                    response.MessageType = MessageType.Text;
                    response.PropertyName = "NumberOfInstallments";
                    return response;
                }
            }

            // Step 6
            else if (propertyName.ToLower() == "NumberOfInstallments".ToLower())
            {
                // A whole number is required: "12" parses and goes straight to the save call,
                // while "12.5" is rejected.
                if (Int32.TryParse(message, out Int32 numberOfInsalment))
                {
                    _loanRequest.NumberOfInstallments = numberOfInsalment;

                    var loanRequestResponse = await _apiWFService.AddLoanRequest(_loanRequest);
                    if (loanRequestResponse.IsSucceded)
                    {
                        response = MessageProcessor.ProcessSaveSuccess(ValidationMessageRes.SaveSuccess, 9);
                        return response;
                    }
                    else
                    {
                        response = MessageProcessor.ProcessSaveFailed(loanRequestResponse.Message, 9);
                        return response;
                    }
                }
            }

            // Reached for unknown property names and for any rejected answer in the steps above.
            response.Message = SmartRequestRes.InvalidData;
            response.MessageType = MessageType.Text;
            response.IsValid = false;
            return response;
        }
    }
}
