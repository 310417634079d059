/*
 * Reassigns or resets approval signatures for several kinds of workflow request, and gathers
 * signature rows for one request type or for every type in use. Each Save method walks the
 * caller's list, loads the signature entity whose key equals RequestSignatureCode, and takes one
 * of two paths. A nonzero delegatedUserCode moves the signature to that user. Zero clears the
 * signature's Turn and Approved and sets DepartmentApproval on its parent request to 0. Every
 * change is tracked on the shared _dbContext and written by one SaveChanges per call, and
 * OperationResult holds its return value.
 */
using BLL.Base;
using DAL.WorkFlow;
using Models.WorkFlow;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.WorkFlow
{
	public partial class ChangeRequestsSignaturesRepository : BaseRepository, IDisposable
	{
		/// <summary>
		/// Promotion signatures: keys on PromotionRequestSignatureCode and stores the delegate in
		/// UserCode. The other Save methods repeat this shape, so a change to the rules here
		/// usually has to be made in each of them.
		/// </summary>
		private void SavePromotionRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
		{
			foreach (ChangeRequestsSignaturesModel requestSignature in lstRequestSignatures)
			{
				// SingleOrDefault returns null when no row matches, so such list entries are
				// skipped without error. It throws if more than one row shares the code.
				WF_PromotionRequestSignature val = _dbContext.WF_PromotionRequestSignature.SingleOrDefault((WF_PromotionRequestSignature p) => p.PromotionRequestSignatureCode == requestSignature.RequestSignatureCode);
				// delegatedUserCode doubles as a mode switch: any nonzero value means delegate to
				// that user, and 0 means reset the signature instead.
				if (val != null && delegatedUserCode != 0)
				{
					val.UserCode = delegatedUserCode;
					// OldUserCode is taken from the incoming model, not from the entity's current
					// user, so the caller decides which previous signer is recorded.
					val.OldUserCode = requestSignature.OldUserCode;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					// Setting the state to Modified explicitly makes Entity Framework write every
					// column of the row, not only the ones assigned above.
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
				}
				else if (val != null && delegatedUserCode == 0)
				{
					// Reset path: Turn and Approved both go to 0 on the signature, and
					// ChangedBy/ChangeDate are stamped just as in the delegation path.
					val.Turn = 0;
					val.Approved = 0;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
					// The parent request is found through the signature's own
					// PromotionRequestCode. Its DepartmentApproval is zeroed so the request no
					// longer shows department approval once this signature is reset.
					WF_PromotionRequest wF_PromotionRequest = _dbContext.WF_PromotionRequest.SingleOrDefault((WF_PromotionRequest p) => p.PromotionRequestCode == val.PromotionRequestCode);
					wF_PromotionRequest.DepartmentApproval = 0;
					_dbContext.Entry(wF_PromotionRequest).State = System.Data.Entity.EntityState.Modified;
				}
			}
			// All entities marked above are saved together here, after the loop. With an empty
			// list, or no matching rows, nothing is written and OperationResult becomes 0.
			// Example: two delegated signatures give 2, and one reset signature plus its parent
			// gives 2.
			OperationResult = _dbContext.SaveChanges();
		}

		/// <summary>
		/// Loan signatures: keyed on LoanRequestSignatureId and the delegate goes into UserId
		/// rather than UserCode; otherwise identical to the promotion logic.
		/// </summary>
		private void SaveLoanRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
		{
			foreach (ChangeRequestsSignaturesModel requestSignature in lstRequestSignatures)
			{
				WF_LoanRequestSignature val = _dbContext.WF_LoanRequestSignature.SingleOrDefault((WF_LoanRequestSignature p) => p.LoanRequestSignatureId == requestSignature.RequestSignatureCode);
				if (val != null && delegatedUserCode != 0)
				{
					val.UserId = delegatedUserCode;
					val.OldUserCode = requestSignature.OldUserCode;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
				}
				else if (val != null && delegatedUserCode == 0)
				{
					val.Turn = 0;
					val.Approved = 0;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
					// The parent loan request is matched on LoanRequestId copied from the
					// signature.
					WF_LoanRequest wF_LoanRequest = _dbContext.WF_LoanRequest.SingleOrDefault((WF_LoanRequest p) => p.LoanRequestId == val.LoanRequestId);
					wF_LoanRequest.DepartmentApproval = 0;
					_dbContext.Entry(wF_LoanRequest).State = System.Data.Entity.EntityState.Modified;
				}
			}
			OperationResult = _dbContext.SaveChanges();
		}

		/// <summary>
		/// Casual request signatures: keyed on CasualRequestSignatureCode with the delegate in
		/// UserCode.
		/// </summary>
		private void SaveCasualRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
		{
			foreach (ChangeRequestsSignaturesModel requestSignature in lstRequestSignatures)
			{
				WF_CasualRequestSignature val = _dbContext.WF_CasualRequestSignature.SingleOrDefault((WF_CasualRequestSignature p) => p.CasualRequestSignatureCode == requestSignature.RequestSignatureCode);
				if (val != null && delegatedUserCode != 0)
				{
					val.UserCode = delegatedUserCode;
					val.OldUserCode = requestSignature.OldUserCode;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
				}
				else if (val != null && delegatedUserCode == 0)
				{
					val.Turn = 0;
					val.Approved = 0;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
					// The parent casual request is matched on CasualRequestCode from the loaded
					// signature.
					WF_CasualRequest wF_CasualRequest = _dbContext.WF_CasualRequest.SingleOrDefault((WF_CasualRequest p) => p.CasualRequestCode == val.CasualRequestCode);
					wF_CasualRequest.DepartmentApproval = 0;
					_dbContext.Entry(wF_CasualRequest).State = System.Data.Entity.EntityState.Modified;
				}
			}
			OperationResult = _dbContext.SaveChanges();
		}

		/// <summary>
		/// Resignation signatures: keyed on ResignationRequestSignatureCode with the delegate in
		/// UserCode.
		/// </summary>
		private void SaveResignationRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
		{
			foreach (ChangeRequestsSignaturesModel requestSignature in lstRequestSignatures)
			{
				WF_ResignationRequestSignature val = _dbContext.WF_ResignationRequestSignature.SingleOrDefault((WF_ResignationRequestSignature p) => p.ResignationRequestSignatureCode == requestSignature.RequestSignatureCode);
				if (val != null && delegatedUserCode != 0)
				{
					val.UserCode = delegatedUserCode;
					val.OldUserCode = requestSignature.OldUserCode;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
				}
				else if (val != null && delegatedUserCode == 0)
				{
					val.Turn = 0;
					val.Approved = 0;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
					// The parent resignation request is matched on ResignationRequestCode from the
					// loaded signature.
					WF_ResignationRequest wF_ResignationRequest = _dbContext.WF_ResignationRequest.SingleOrDefault((WF_ResignationRequest p) => p.ResignationRequestCode == val.ResignationRequestCode);
					wF_ResignationRequest.DepartmentApproval = 0;
					_dbContext.Entry(wF_ResignationRequest).State = System.Data.Entity.EntityState.Modified;
				}
			}
			OperationResult = _dbContext.SaveChanges();
		}

		/// <summary>
		/// Fingerprint signatures: keyed on FingerPrintRequestSignatureId with the delegate in
		/// UserId.
		/// </summary>
		private void SaveFingerprintRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
		{
			foreach (ChangeRequestsSignaturesModel requestSignature in lstRequestSignatures)
			{
				WF_FingerPrintRequestSignature val = _dbContext.WF_FingerPrintRequestSignature.SingleOrDefault((WF_FingerPrintRequestSignature p) => p.FingerPrintRequestSignatureId == requestSignature.RequestSignatureCode);
				if (val != null && delegatedUserCode != 0)
				{
					val.UserId = delegatedUserCode;
					val.OldUserCode = requestSignature.OldUserCode;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
				}
				else if (val != null && delegatedUserCode == 0)
				{
					val.Turn = 0;
					val.Approved = 0;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
					// The parent fingerprint request is matched on FingerPrintRequestId from the
					// loaded signature.
					WF_FingerPrintRequest wF_FingerPrintRequest = _dbContext.WF_FingerPrintRequest.SingleOrDefault((WF_FingerPrintRequest p) => p.FingerPrintRequestId == val.FingerPrintRequestId);
					wF_FingerPrintRequest.DepartmentApproval = 0;
					_dbContext.Entry(wF_FingerPrintRequest).State = System.Data.Entity.EntityState.Modified;
				}
			}
			OperationResult = _dbContext.SaveChanges();
		}

		/// <summary>
		/// New-hire signatures: keyed on NewHireRequestSignatureCode with the delegate in UserCode.
		/// </summary>
		private void SaveNewHireRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
		{
			foreach (ChangeRequestsSignaturesModel requestSignature in lstRequestSignatures)
			{
				WF_NewHireRequestSignature val = _dbContext.WF_NewHireRequestSignature.SingleOrDefault((WF_NewHireRequestSignature p) => p.NewHireRequestSignatureCode == requestSignature.RequestSignatureCode);
				if (val != null && delegatedUserCode != 0)
				{
					val.UserCode = delegatedUserCode;
					val.OldUserCode = requestSignature.OldUserCode;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
				}
				else if (val != null && delegatedUserCode == 0)
				{
					val.Turn = 0;
					val.Approved = 0;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
					// The parent new-hire request is matched on NewHireRequestCode from the loaded
					// signature.
					WF_NewHireRequest wF_NewHireRequest = _dbContext.WF_NewHireRequest.SingleOrDefault((WF_NewHireRequest p) => p.NewHireRequestCode == val.NewHireRequestCode);
					wF_NewHireRequest.DepartmentApproval = 0;
					_dbContext.Entry(wF_NewHireRequest).State = System.Data.Entity.EntityState.Modified;
				}
			}
			OperationResult = _dbContext.SaveChanges();
		}

		/// <summary>
		/// Air-ticket signatures: keyed on AirTicketRequestSignatureCode with the delegate in
		/// UserCode.
		/// </summary>
		private void SaveAirticketRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
		{
			foreach (ChangeRequestsSignaturesModel requestSignature in lstRequestSignatures)
			{
				WF_AirTicketRequestSignature val = _dbContext.WF_AirTicketRequestSignature.SingleOrDefault((WF_AirTicketRequestSignature p) => p.AirTicketRequestSignatureCode == requestSignature.RequestSignatureCode);
				if (val != null && delegatedUserCode != 0)
				{
					val.UserCode = delegatedUserCode;
					val.OldUserCode = requestSignature.OldUserCode;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
				}
				else if (val != null && delegatedUserCode == 0)
				{
					val.Turn = 0;
					val.Approved = 0;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
					// The parent air-ticket request is matched on AirTicketRequestCode from the
					// loaded signature.
					WF_AirTicketRequest wF_AirTicketRequest = _dbContext.WF_AirTicketRequest.SingleOrDefault((WF_AirTicketRequest p) => p.AirTicketRequestCode == val.AirTicketRequestCode);
					wF_AirTicketRequest.DepartmentApproval = 0;
					_dbContext.Entry(wF_AirTicketRequest).State = System.Data.Entity.EntityState.Modified;
				}
			}
			OperationResult = _dbContext.SaveChanges();
		}

		/// <summary>
		/// Overtime signatures can live in either of two table pairs. A configuration row decides
		/// which pair this call updates, and the same delegate or reset rules apply to both.
		/// </summary>
		private void SaveOvertimeRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
		{
			// Single throws when the WFOvertimeTable key is missing or duplicated, so that row
			// must exist exactly once. Only the exact string "1" selects
			// WF_OverTimeRequestSignature; any other value, including "0" or an empty string,
			// falls to the Symphony tables.
			if (_dbContext.ConfigParameters.Single((ConfigParameter p) => p.ConfigKey == "WFOvertimeTable").ConfigValue == "1")
			{
				foreach (ChangeRequestsSignaturesModel requestSignature in lstRequestSignatures)
				{
					// In this table pair the key is OverTimeRequestSignatureId and the delegate
					// goes into UserId.
					WF_OverTimeRequestSignature val = _dbContext.WF_OverTimeRequestSignature.SingleOrDefault((WF_OverTimeRequestSignature p) => p.OverTimeRequestSignatureId == requestSignature.RequestSignatureCode);
					if (val != null && delegatedUserCode != 0)
					{
						val.UserId = delegatedUserCode;
						val.OldUserCode = requestSignature.OldUserCode;
						val.ChangedBy = changedBy;
						val.ChangeDate = changeDate;
						_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
					}
					else if (val != null && delegatedUserCode == 0)
					{
						val.Turn = 0;
						val.Approved = 0;
						val.ChangedBy = changedBy;
						val.ChangeDate = changeDate;
						_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
						// The parent overtime request is matched on OverTimeRequestId from the
						// loaded signature.
						WF_OverTimeRequest wF_OverTimeRequest = _dbContext.WF_OverTimeRequest.SingleOrDefault((WF_OverTimeRequest p) => p.OverTimeRequestId == val.OverTimeRequestId);
						wF_OverTimeRequest.DepartmentApproval = 0;
						_dbContext.Entry(wF_OverTimeRequest).State = System.Data.Entity.EntityState.Modified;
					}
				}
			}
			else
			{
				// Symphony variant: same column names as the branch above, but against
				// WF_OverTimeSymphonyRequestSignature and WF_OverTimeSymphonyRequest.
				foreach (ChangeRequestsSignaturesModel requestSignature2 in lstRequestSignatures)
				{
					WF_OverTimeSymphonyRequestSignature val2 = _dbContext.WF_OverTimeSymphonyRequestSignature.SingleOrDefault((WF_OverTimeSymphonyRequestSignature p) => p.OverTimeRequestSignatureId == requestSignature2.RequestSignatureCode);
					if (val2 != null && delegatedUserCode != 0)
					{
						val2.UserId = delegatedUserCode;
						val2.OldUserCode = requestSignature2.OldUserCode;
						val2.ChangedBy = changedBy;
						val2.ChangeDate = changeDate;
						_dbContext.Entry(val2).State = System.Data.Entity.EntityState.Modified;
					}
					else if (val2 != null && delegatedUserCode == 0)
					{
						val2.Turn = 0;
						val2.Approved = 0;
						val2.ChangedBy = changedBy;
						val2.ChangeDate = changeDate;
						_dbContext.Entry(val2).State = System.Data.Entity.EntityState.Modified;
						// The parent is looked up in the Symphony request table, keeping the reset
						// inside the same table pair as the signature.
						WF_OverTimeSymphonyRequest wF_OverTimeSymphonyRequest = _dbContext.WF_OverTimeSymphonyRequest.SingleOrDefault((WF_OverTimeSymphonyRequest p) => p.OverTimeRequestId == val2.OverTimeRequestId);
						wF_OverTimeSymphonyRequest.DepartmentApproval = 0;
						_dbContext.Entry(wF_OverTimeSymphonyRequest).State = System.Data.Entity.EntityState.Modified;
					}
				}
			}
			// One save covers whichever branch ran.
			OperationResult = _dbContext.SaveChanges();
		}

		/// <summary>
		/// Permission signatures: keyed on PermissionRequestSignatureId with the delegate in
		/// UserId.
		/// </summary>
		private void SavePermissionRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
		{
			foreach (ChangeRequestsSignaturesModel requestSignature in lstRequestSignatures)
			{
				WF_PermissionRequestSignature val = _dbContext.WF_PermissionRequestSignature.SingleOrDefault((WF_PermissionRequestSignature p) => p.PermissionRequestSignatureId == requestSignature.RequestSignatureCode);
				if (val != null && delegatedUserCode != 0)
				{
					val.UserId = delegatedUserCode;
					val.OldUserCode = requestSignature.OldUserCode;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
				}
				else if (val != null && delegatedUserCode == 0)
				{
					val.Turn = 0;
					val.Approved = 0;
					val.ChangedBy = changedBy;
					val.ChangeDate = changeDate;
					_dbContext.Entry(val).State = System.Data.Entity.EntityState.Modified;
					// The parent permission request is matched on PermissionRequestId from the
					// loaded signature.
					WF_PermissionRequest wF_PermissionRequest = _dbContext.WF_PermissionRequest.SingleOrDefault((WF_PermissionRequest p) => p.PermissionRequestId == val.PermissionRequestId);
					wF_PermissionRequest.DepartmentApproval = 0;
					_dbContext.Entry(wF_PermissionRequest).State = System.Data.Entity.EntityState.Modified;
				}
			}
			OperationResult = _dbContext.SaveChanges();
		}

		/// <summary>
		/// Returns signature rows matching the search filters. A request type of 0 means search
		/// every type flagged IsUsed; any other value searches just that type. The remaining
		/// filters are passed unchanged to GetRequestSignaturesByRequestType.
		/// </summary>
		public List<ChangeRequestsSignaturesModel> GetRequestSignatures(int srchRequestTypeCode, int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode)
		{
			List<ChangeRequestsSignaturesModel> lstRequestSignatures = new List<ChangeRequestsSignaturesModel>();
			// A specific type short-circuits straight to the per-type search, and the empty list
			// created above is not used on this path.
			if (srchRequestTypeCode != 0)
			{
				return GetRequestSignaturesByRequestType(srchRequestTypeCode, srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
			}
			// ToList runs the IsUsed query first, so the projection to RequestTypeId happens in
			// memory. The ids come back in whatever order the database returns them.
			List<int> list = (from p in _dbContext.WF_RequestType.Where((WF_RequestType p) => p.IsUsed).ToList()
			select p.RequestTypeId).ToList();
			// With no types in use the loop is skipped and an empty list is returned.
			if (list.Count > 0)
			{
				foreach (int item in list)
				{
					// Each type is searched separately with the same filters. Example: with types
					// 1 and 3 in use, results for type 1 are followed by those for type 3.
					List<ChangeRequestsSignaturesModel> requestSignaturesByRequestType = GetRequestSignaturesByRequestType(item, srchTurn, srchUserCode, srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode);
					if (requestSignaturesByRequestType.Count > 0)
					{
						// Results are appended without removing duplicates, so a row returned by
						// two per-type searches would appear twice.
						lstRequestSignatures.AddRange(requestSignaturesByRequestType);
					}
				}
			}
			// The caller always gets a list, empty when nothing matched.
			return lstRequestSignatures;
		}
	}
}
