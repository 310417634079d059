/*
 * Reassigns or resets workflow approval signatures in bulk for one kind of request and saves them
 * through a single Entity Framework context owned by the repository. The public entry point picks
 * a per-type handler from the request type code. Each handler shown applies the same rule to every
 * listed signature: a non-zero delegated user takes over the signature and the previous holder is
 * recorded, while a zero delegated user clears the signature's Turn and Approved flags and zeroes
 * an approval flag on the parent request. All changes from one call are committed by one
 * SaveChanges at the end of the handler, and its result is stored in OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Transactions;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    public partial class ChangeRequestsSignaturesRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool) so the context is released at most once, even if Dispose is called
        /// repeatedly.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// One context shared by every save method on this instance; entities loaded in earlier
        /// calls stay tracked here until the repository is disposed.
        /// </summary>
        private readonly DAL.WorkFlow.WorkFlowEntities _dbContext;

        #region Constructors

        /// <summary>
        /// The same connection string goes to the base repository and to the workflow context, so
        /// both work against the same database.
        /// </summary>
        public ChangeRequestsSignaturesRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            _dbContext = new DAL.WorkFlow.WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// The context is disposed only when called with disposing true; the false path just marks
        /// the object as disposed without touching managed objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }

            // Set outside the check so repeated calls stay no-ops.
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime no finalization is needed, because the context has already been
            // released.
            System.GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// The list holds the signatures to change, each identified by RequestSignatureCode;
        /// delegatedUserCode selects the mode in every handler shown: non-zero reassigns the
        /// signatures to that user, zero resets them and their parent approval flag.
        /// </summary>
        public void SaveRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int requestTypeCode, int delegatedUserCode, int changedBy, DateTime changeDate)
        {
            // The type code is compared against the integer values of WorkFlowTypes, so a code
            // that matches no listed case is not rejected but treated as a master request.
            switch (requestTypeCode)
            {
                case (int)WorkFlowTypes.PermissionRequest:
                    SavePermissionRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.OverTimeRequest:
                    SaveOvertimeRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.AirTicketRequest:
                    SaveAirticketRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.NewHireRequest:
                    SaveNewHireRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.FingerPrintRequest:
                    SaveFingerprintRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.ResignationRequest:
                    SaveResignationRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.CasualRequest:
                    SaveCasualRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.LoanRequest:
                    SaveLoanRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.PromotionRequest:
                    SavePromotionRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.VacationRequest:
                    SaveVacationRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.PenaltyRequest:
                    SavePenaltyRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.NewEmployeesRequest:
                    SaveNewEmployeesRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.DisclaimerRequest:
                    SaveDisclaimerRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.ChangeDayoffRequest:
                    SaveChangeDayoffRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.FinalApprovalOvertimeRequest:
                    SaveFinalApprovalOvertimeRequestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.CompensationRequestForADayOfRest:
                    SaveCompensationRequestForADayOfRestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                case (int)WorkFlowTypes.FinalApprovalCompensationRequestForADayOfRest:
                    SaveFinalApprovalCompensationRequestForADayOfRestSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
                default:
                    // Any code not named above, including unknown or zero values, ends up updating
                    // WF_MasterRequestsSignature rows.
                    SaveMasterRequestsSignatures(lstRequestSignatures, delegatedUserCode, changedBy, changeDate);
                    break;
            }
        }

        /// <summary>
        /// Works on final approval signatures for day-of-rest compensation; the reset branch clears
        /// FinalApproval on the parent rather than DepartmentApproval, unlike the non-final handler
        /// below.
        /// </summary>
        private void SaveFinalApprovalCompensationRequestForADayOfRestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
        {
            foreach (var requestSignature in lstRequestSignatures)
            {
                // SingleOrDefault returns null when no row has this id, which makes the signature
                // skip both branches; it throws if more than one row matches.
                var model = _dbContext.WF_CompensationRequestFinalDayRestSignature.SingleOrDefault(p => p.CompensationRequestFinalDayRestSignatureId == requestSignature.RequestSignatureCode);
                // Delegation branch: the signature moves to the delegated user and OldUserCode is
                // taken from the caller's model, not read from the current UserId, so the caller
                // must supply the previous holder.
                if (model != null && delegatedUserCode != 0)
                {
                    model.UserId = delegatedUserCode;
                    // Recorded so the previous signer can still be identified after UserId is
                    // overwritten.
                    model.OldUserCode = requestSignature.OldUserCode;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    // Marking the tracked entity Modified makes EF write every mapped column, not
                    // just the four changed above.
                    _dbContext.Entry(model).State = EntityState.Modified;
                }
                else if (model != null && delegatedUserCode == 0)
                {
                    // Reset branch: the signature goes back to Turn 0 and Approved 0, and the
                    // parent request's approval flag is cleared so the approval state no longer
                    // counts this step.
                    model.Turn = 0;
                    model.Approved = 0;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                    // Lookup by the signature's foreign key; if several listed signatures share
                    // one parent, EF returns the same tracked instance each time, so the parent is
                    // updated once.
                    var parentModel = _dbContext.WF_CompensationRequestForADayOfRest.SingleOrDefault(p => p.CompensationRequestForADayOfRestId == model.CompensationRequestForADayOfRestId);
                    // Only the final approval flag is cleared here; the parent's department
                    // approval is left as it is.
                    parentModel.FinalApproval = 0;
                    _dbContext.Entry(parentModel).State = EntityState.Modified;
                }
            }
            // One SaveChanges per call commits every queued change together, so either all listed
            // signatures are updated or none are. Example: two signatures with the same parent
            // reset with delegatedUserCode 0 give three modified entities, so OperationResult
            // becomes 3; the same two delegated to user 42 give 2. An empty list or unmatched
            // codes give nothing to write.
            OperationResult = _dbContext.SaveChanges();
        }
        /// <summary>
        /// Department-level counterpart of the handler above: same signature-to-parent relation,
        /// but the reset clears DepartmentApproval on WF_CompensationRequestForADayOfRest.
        /// </summary>
        private void SaveCompensationRequestForADayOfRestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
        {
            foreach (var requestSignature in lstRequestSignatures)
            {
                var model = _dbContext.WF_CompensationRequestForADayOfRestSignature.SingleOrDefault(p => p.CompensationRequestForADayOfRestSignatureId == requestSignature.RequestSignatureCode);
                if (model != null && delegatedUserCode != 0)
                {
                    model.UserId = delegatedUserCode;
                    model.OldUserCode = requestSignature.OldUserCode;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                }
                else if (model != null && delegatedUserCode == 0)
                {
                    model.Turn = 0;
                    model.Approved = 0;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                    var parentModel = _dbContext.WF_CompensationRequestForADayOfRest.SingleOrDefault(p => p.CompensationRequestForADayOfRestId == model.CompensationRequestForADayOfRestId);
                    // Only the department approval is cleared; FinalApproval on the same parent is
                    // left untouched.
                    parentModel.DepartmentApproval = 0;
                    _dbContext.Entry(parentModel).State = EntityState.Modified;
                }
            }
            OperationResult = _dbContext.SaveChanges();
        }
        /// <summary>
        /// Final approval overtime signatures; the reset clears FinalApproval on the parent
        /// WF_OverTimeRequest.
        /// </summary>
        private void SaveFinalApprovalOvertimeRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
        {
            foreach (var requestSignature in lstRequestSignatures)
            {
                var model = _dbContext.WF_OverTimeRequestFinalSignature.SingleOrDefault(p => p.OverTimeRequestFinalSignatureId == requestSignature.RequestSignatureCode);
                if (model != null && delegatedUserCode != 0)
                {
                    model.UserId = delegatedUserCode;
                    model.OldUserCode = requestSignature.OldUserCode;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                }
                else if (model != null && delegatedUserCode == 0)
                {
                    model.Turn = 0;
                    model.Approved = 0;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                    var parentModel = _dbContext.WF_OverTimeRequest.SingleOrDefault(p => p.OverTimeRequestId == model.OverTimeRequestId);
                    // Clearing FinalApproval leaves any department-level approval on the overtime
                    // request unchanged.
                    parentModel.FinalApproval = 0;
                    _dbContext.Entry(parentModel).State = EntityState.Modified;
                }
            }
            OperationResult = _dbContext.SaveChanges();
        }
        /// <summary>
        /// Fallback handler for every type code not matched in the switch; it uses the master
        /// signature table, whose user column is UserCode rather than UserId.
        /// </summary>
        private void SaveMasterRequestsSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
        {
            foreach (var requestSignature in lstRequestSignatures)
            {
                // Master signatures are keyed by MasterRequestSignatureCode, so
                // RequestSignatureCode from the caller must hold that key for this path.
                var model = _dbContext.WF_MasterRequestsSignature.SingleOrDefault(p => p.MasterRequestSignatureCode == requestSignature.RequestSignatureCode);
                if (model != null && delegatedUserCode != 0)
                {
                    // The delegated user is written to UserCode; the typed handlers that use a
                    // UserId column assign the same value there instead.
                    model.UserCode = delegatedUserCode;
                    model.OldUserCode = requestSignature.OldUserCode;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                }
                else if (model != null && delegatedUserCode == 0)
                {
                    model.Turn = 0;
                    model.Approved = 0;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                    // The parent is found through MasterRequestCode; its DepartmentApproval is
                    // cleared in the reset branch.
                    var parentModel = _dbContext.WF_MasterRequests.SingleOrDefault(p => p.MasterRequestCode == model.MasterRequestCode);
                    parentModel.DepartmentApproval = 0;
                    _dbContext.Entry(parentModel).State = EntityState.Modified;
                }
            }
            OperationResult = _dbContext.SaveChanges();
        }
        /// <summary>
        /// Change-day-off signatures follow the same two branches, with the reset clearing
        /// DepartmentApproval on WF_ChangeDayoffRequest.
        /// </summary>
        private void SaveChangeDayoffRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
        {
            foreach (var requestSignature in lstRequestSignatures)
            {
                var model = _dbContext.WF_ChangeDayoffRequestSignature.SingleOrDefault(p => p.ChangeDayoffRequestSignatureId == requestSignature.RequestSignatureCode);
                if (model != null && delegatedUserCode != 0)
                {
                    model.UserId = delegatedUserCode;
                    model.OldUserCode = requestSignature.OldUserCode;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                }
                else if (model != null && delegatedUserCode == 0)
                {
                    model.Turn = 0;
                    model.Approved = 0;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                    var parentModel = _dbContext.WF_ChangeDayoffRequest.SingleOrDefault(p => p.ChangeDayoffRequestId == model.ChangeDayoffRequestId);
                    parentModel.DepartmentApproval = 0;
                    _dbContext.Entry(parentModel).State = EntityState.Modified;
                }
            }
            OperationResult = _dbContext.SaveChanges();
        }
        /// <summary>
        /// Disclaimer signatures have no table of their own as a parent: the reset branch updates
        /// the vacation request they belong to.
        /// </summary>
        private void SaveDisclaimerRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
        {
            foreach (var requestSignature in lstRequestSignatures)
            {
                // Rows are matched on DisclaimerRequestSignatureCode, and the user column is
                // UserCode.
                var model = _dbContext.WF_DisclaimerRequestSignature.SingleOrDefault(p => p.DisclaimerRequestSignatureCode == requestSignature.RequestSignatureCode);
                if (model != null && delegatedUserCode != 0)
                {
                    // Delegation here changes only the disclaimer signature; the linked vacation
                    // request is not modified in this branch.
                    model.UserCode = delegatedUserCode;
                    model.OldUserCode = requestSignature.OldUserCode;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                }
                else if (model != null && delegatedUserCode == 0)
                {
                    model.Turn = 0;
                    model.Approved = 0;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                    // The signature's RequestCode is compared against VacationRequestId, so a
                    // disclaimer signature points at a vacation request rather than a separate
                    // disclaimer row.
                    var parentModel = _dbContext.WF_VacationRequest.SingleOrDefault(p => p.VacationRequestId == model.RequestCode);
                    // Only the disclaimer-specific flag is cleared, so the vacation request's own
                    // DepartmentApproval, reset by SaveVacationRequestSignatures, is not affected.
                    parentModel.DisclaimerDepartmentApproval = 0;
                    _dbContext.Entry(parentModel).State = EntityState.Modified;
                }
            }
            OperationResult = _dbContext.SaveChanges();
        }
        /// <summary>
        /// New-employees signatures are keyed by NewEmployeesRequestSignatureCode and store the
        /// signer in UserCode; the reset clears DepartmentApproval on WF_NewEmployeesRequest.
        /// </summary>
        private void SaveNewEmployeesRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
        {
            foreach (var requestSignature in lstRequestSignatures)
            {
                var model = _dbContext.WF_NewEmployeesRequestSignature.SingleOrDefault(p => p.NewEmployeesRequestSignatureCode == requestSignature.RequestSignatureCode);
                if (model != null && delegatedUserCode != 0)
                {
                    model.UserCode = delegatedUserCode;
                    model.OldUserCode = requestSignature.OldUserCode;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                }
                else if (model != null && delegatedUserCode == 0)
                {
                    model.Turn = 0;
                    model.Approved = 0;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                    var parentModel = _dbContext.WF_NewEmployeesRequest.SingleOrDefault(p => p.NewEmployeesRequestCode == model.NewEmployeesRequestCode);
                    parentModel.DepartmentApproval = 0;
                    _dbContext.Entry(parentModel).State = EntityState.Modified;
                }
            }
            OperationResult = _dbContext.SaveChanges();
        }
        /// <summary>
        /// Penalty signatures are matched on PenaltyRequestSignatureCode and reach their parent
        /// through PenaltyRequestCode; the reset clears the parent's DepartmentApproval.
        /// </summary>
        private void SavePenaltyRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
        {
            foreach (var requestSignature in lstRequestSignatures)
            {
                var model = _dbContext.WF_PenaltyRequestSignature.SingleOrDefault(p => p.PenaltyRequestSignatureCode == requestSignature.RequestSignatureCode);
                if (model != null && delegatedUserCode != 0)
                {
                    model.UserCode = delegatedUserCode;
                    model.OldUserCode = requestSignature.OldUserCode;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                }
                else if (model != null && delegatedUserCode == 0)
                {
                    model.Turn = 0;
                    model.Approved = 0;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                    var parentModel = _dbContext.WF_PenaltyRequest.SingleOrDefault(p => p.PenaltyRequestCode == model.PenaltyRequestCode);
                    parentModel.DepartmentApproval = 0;
                    _dbContext.Entry(parentModel).State = EntityState.Modified;
                }
            }
            OperationResult = _dbContext.SaveChanges();
        }
        /// <summary>
        /// Vacation signatures use a UserId column and VacationRequestId links; the reset clears
        /// DepartmentApproval on the same WF_VacationRequest rows that disclaimer resets also
        /// update.
        /// </summary>
        private void SaveVacationRequestSignatures(List<ChangeRequestsSignaturesModel> lstRequestSignatures, int delegatedUserCode, int changedBy, DateTime changeDate)
        {
            foreach (var requestSignature in lstRequestSignatures)
            {
                var model = _dbContext.WF_VacationRequestSignature.SingleOrDefault(p => p.VacationRequestSignatureId == requestSignature.RequestSignatureCode);
                if (model != null && delegatedUserCode != 0)
                {
                    model.UserId = delegatedUserCode;
                    model.OldUserCode = requestSignature.OldUserCode;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                }
                else if (model != null && delegatedUserCode == 0)
                {
                    model.Turn = 0;
                    model.Approved = 0;
                    model.ChangedBy = changedBy;
                    model.ChangeDate = changeDate;
                    _dbContext.Entry(model).State = EntityState.Modified;
                    var parentModel = _dbContext.WF_VacationRequest.SingleOrDefault(p => p.VacationRequestId == model.VacationRequestId);
                    parentModel.DepartmentApproval = 0;
                    _dbContext.Entry(parentModel).State = EntityState.Modified;
                }
            }
            // As in the other handlers, the result of SaveChanges, a count of written entities,
            // becomes OperationResult for callers to inspect after SaveRequestSignatures returns.
            OperationResult = _dbContext.SaveChanges();
        }
    }
}
