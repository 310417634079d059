/*
 * Stores and reads the approval signatures of overtime requests, and applies a signer's decision
 * to the request they belong to. AddRange inserts signatures one at a time and skips any that are
 * already stored. The read methods return a request's signatures, a request by id, or a signer's
 * worklist, with user and status names looked up inside the database query in the current
 * language. SaveSignature loads the signature, its request and the request's track, writes the
 * decision, and then either passes the turn to the next step, approves the request, refuses it, or
 * leaves it pending. One context, opened from the connection string, serves every method until
 * Dispose, and each save's row count goes to OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The signatures of the overtime requests from the attendance integration.
    /// </summary>
    public class OverTimeSymphonyRequestSignatureRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// Created in the constructor and disposed in Dispose. Because it tracks every entity that
        /// SaveSignature changes, the signature, the next step and the request are all written by
        /// one SaveChanges.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public OverTimeSymphonyRequestSignatureRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        public void AddRange(List<OverTimeSymphonyRequestSignatureModel> lstRequestSignatures)
        {
            foreach (var requestSignature in lstRequestSignatures)
            {
                // A signature counts as a duplicate when it has the same request, step and user.
                // Each added item is saved before the next one is checked, so a repeat within the
                // same list is also skipped.
                if (_dbContext.WF_OverTimeSymphonyRequestSignature.Any(x => x.OverTimeRequestId == requestSignature.OverTimeRequestId && x.StepNumber == requestSignature.StepNumber
                && x.UserId == requestSignature.UserId))
                    continue;

                var requestSignatureEntity = Mapper.Map<OverTimeSymphonyRequestSignatureModel, WF_OverTimeSymphonyRequestSignature>(requestSignature);
                _dbContext.WF_OverTimeSymphonyRequestSignature.Add(requestSignatureEntity);
                // Saving once per item means that a failure partway through leaves the earlier
                // items stored. OperationResult holds only the last save's count, and it is left
                // unchanged when every item is skipped.
                OperationResult = _dbContext.SaveChanges();
            }
        }

        public List<OverTimeSymphonyRequestSignatureModel> GetAll(long id)
        {
            // Reads the same rows as GetAllByOverTimeSymphonyRequest, but through AutoMapper, in
            // no set order and without the name lookups.
            return Mapper.Map<List<WF_OverTimeSymphonyRequestSignature>, List<OverTimeSymphonyRequestSignatureModel>>(_dbContext.WF_OverTimeSymphonyRequestSignature.Where(p => p.OverTimeRequestId == id).ToList());
        }

        /// <summary>
        /// Signature history of one request, by step. User and status names follow the current language.
        /// </summary>
        public List<OverTimeSymphonyRequestSignatureModel> GetAllByOverTimeSymphonyRequest(long id)
        {
            // The nested lookups are translated into the same SQL query. When no user or status
            // row matches, FirstOrDefault leaves that name null.
            return _dbContext.WF_OverTimeSymphonyRequestSignature.Where(p => p.OverTimeRequestId == id).OrderBy(p => p.StepNumber).Select(p => new OverTimeSymphonyRequestSignatureModel
            {
                OverTimeRequestSignatureId = p.OverTimeRequestSignatureId,
                OverTimeRequestId = p.OverTimeRequestId,
                UserId = p.UserId,
                StepNumber = p.StepNumber,
                Turn = p.Turn,
                Approved = (byte)p.Approved,
                UserName = _dbContext.SecurityUsers.Where(u => u.SecurityUserCode == p.UserId).Select(u => LanguageId == Languages.Arabic ? u.Arabic_Name : u.Name).FirstOrDefault(),
                ApprovalName = _dbContext.WF_RequestStatus.Where(r => r.RequestStatusCode == p.Approved).Select(r => LanguageId == Languages.Arabic ? r.RequestStatusName : r.RequestStatusNameEn).FirstOrDefault(),
                SignatureDate = p.SignatureDate,
                SignatureDateHijri = p.SignatureDateHijri,
                SignatureTime = p.SignatureTime,
                SignatureComment = p.SignatureComment
            }).ToList();
        }

        public OverTimeSymphonyRequestModel GetOvertimeSymphonyRequestById(long id)
        {
            // Single throws when no request, or more than one, has this id.
            return Mapper.Map<WF_OverTimeSymphonyRequest, OverTimeSymphonyRequestModel>(_dbContext.WF_OverTimeSymphonyRequest.Single(p => p.OverTimeRequestId == id));
        }

        /// <summary>
        /// The signer's worklist: the requests whose signature of the user is open (turn 0) or
        /// signed (turn 1), filtered by the decision on that signature; newest first.
        /// </summary>
        public List<OverTimeSymphonyRequestModel> GetOverTimeSymphonyRequestByUser(RequestSearch searchModel)
        {
            // The three status flags are joined with OR. With DeptPending and DeptRefused set, for
            // example, signatures with Approved 0 or 2 match, and with no flag set nothing is
            // returned. Filters left null are skipped, and a null RequestDate becomes
            // DateTime.MinValue.
            return _dbContext.WF_OverTimeSymphonyRequestSignature.Join(_dbContext.WF_OverTimeSymphonyRequest,
                    signature => signature.OverTimeRequestId,
                    request => request.OverTimeRequestId,
                    (signature, request) => new { signature, request })
                .Where(h => (h.signature.Turn == 0 || h.signature.Turn == 1) &&
                            h.signature.UserId == searchModel.SrchUserId &&
                            (!searchModel.SrchMainType.HasValue || h.request.MainType == searchModel.SrchMainType) &&
                            (!searchModel.SrchFromDate.HasValue || h.request.RecordAddDate >= searchModel.SrchFromDate) &&
                            (!searchModel.SrchToDate.HasValue || h.request.RecordAddDate <= searchModel.SrchToDate) &&
                            (!searchModel.SrchEmployeeId.HasValue || h.request.EmployeeId == searchModel.SrchEmployeeId) &&
                            ((searchModel.DeptPending && h.signature.Approved == 0)
                             || (searchModel.DeptAccepted && h.signature.Approved == 1)
                             || (searchModel.DeptRefused && h.signature.Approved == 2)))
                .Select(x => new OverTimeSymphonyRequestModel
                {
                    OverTimeRequestId = x.request.OverTimeRequestId,
                    OverTimeRequestSignatureId = x.signature.OverTimeRequestSignatureId,
                    Approved = (byte)x.signature.Approved,
                    EmployeeId = x.request.EmployeeId,
                    EmployeeName = _dbContext.Employees.Where(e => e.EmployeeCode == x.request.EmployeeId).Select(e => LanguageId == Languages.Arabic ? e.Arabic_Name : e.Name).FirstOrDefault(),
                    GenderCode = x.request.GenderCode,
                    RequestTypeCode = x.request.RequestTypeCode,
                    RequestDate = x.request.RequestDate ?? DateTime.MinValue,
                    RecordAddDate = x.request.RecordAddDate,
                    RecordAddBy = x.request.RecordAddBy,
                    SectionCodeRequest = x.request.SectionCodeRequest,
                    EventName = x.request.EventName,
                    TimeFrom = x.request.TimeFrom,
                    TimeTo = x.request.TimeTo,
                    Cost = x.request.Cost,
                    DepartmentApproval = (byte)x.request.DepartmentApproval,
                    DepartmentApprovalName = _dbContext.WF_RequestStatus.Where(r => r.RequestStatusCode == x.request.DepartmentApproval).Select(r => LanguageId == Languages.Arabic ? r.RequestStatusName : r.RequestStatusNameEn).FirstOrDefault(),
                    MainType = x.request.MainType,
                    Closed = x.request.Closed,
                    UnitNumber = x.request.UnitNumber
                }).OrderByDescending(p => p.OverTimeRequestSignatureId).ToList();
        }

        /// <summary>
        /// Records the decision on the user's signature (1 approved, 2 refused) and moves the request
        /// along its track: in an ordered track the next step takes the turn; the last approval, or
        /// the first in an unordered track unless every user must approve (WFAllUserMustApprove),
        /// approves the request; a refusal refuses it. Returns the user whose turn it is, or 0.
        /// </summary>
        public int SaveSignature(OverTimeSymphonyRequestSignatureModel model)
        {
            var relatedUserCode = 0;
            // The signature is matched on both its id and the user, so a user can only sign a
            // signature row that carries their own UserId. Otherwise Single throws and nothing is
            // saved.
            var signature = _dbContext.WF_OverTimeSymphonyRequestSignature.Single(p => p.OverTimeRequestSignatureId == model.OverTimeRequestSignatureId && p.UserId == model.UserId);
            var request = _dbContext.WF_OverTimeSymphonyRequest.Single(p => p.OverTimeRequestId == signature.OverTimeRequestId);
            // Throws when the request's TrackCode has no track.
            var track = _dbContext.WF_Track.Single(p => p.TrackId == request.TrackCode);

            signature.Turn = model.Turn;
            signature.Approved = model.Approved;
            signature.SignatureComment = model.SignatureComment;
            signature.SignatureDate = model.SignatureDate;
            signature.SignatureDateHijri = model.SignatureDateHijri;
            signature.SignatureTime = model.SignatureTime;
            _dbContext.Entry(signature).State = EntityState.Modified;

            if (model.Approved == (byte)EmployeeSignType.Approved)
            {
                // Counts the request's other signatures whose Turn is not 1. The current signature
                // is excluded because its new Turn is not saved yet. For example, in a three-step
                // track where step 2 approves while step 3 is still open, the count is 1.
                var openSignatures = _dbContext.WF_OverTimeSymphonyRequestSignature.Count(p => p.OverTimeRequestId == signature.OverTimeRequestId && p.Turn != 1
                                                                                             && p.OverTimeRequestSignatureId != signature.OverTimeRequestSignatureId);
                // In an ordered track, if no signature has StepNumber + 1, nothing changes on the
                // request and 0 is returned.
                if (openSignatures > 0 && track.IsOrdered)
                {
                    var nextSign = _dbContext.WF_OverTimeSymphonyRequestSignature.FirstOrDefault(p => p.OverTimeRequestId == signature.OverTimeRequestId && p.StepNumber == signature.StepNumber + 1);
                    if (nextSign != null)
                    {
                        // Setting Turn 0 and Approved 0 puts the next step into its signer's
                        // pending worklist.
                        nextSign.Turn = 0;
                        nextSign.Approved = 0;
                        _dbContext.Entry(nextSign).State = EntityState.Modified;
                        // Returned so the caller knows whose turn it now is.
                        relatedUserCode = nextSign.UserId;
                    }
                }
                else if (openSignatures > 0)
                {
                    // In an unordered track, the request is approved only when this setting exists
                    // and reads false. When the setting is missing or empty the request stays
                    // pending, and Convert.ToBoolean throws on text that is not a boolean.
                    var approveAllUsers = _dbContext.ConfigParameters.Where(w => w.ConfigKey == "WFAllUserMustApprove").Select(a => a.ConfigValue).FirstOrDefault();
                    if (!string.IsNullOrEmpty(approveAllUsers) && !Convert.ToBoolean(approveAllUsers))
                        request.DepartmentApproval = 1;
                }
                else
                {
                    // No other signature is open, so this approval is the last one needed.
                    request.DepartmentApproval = 1;
                }
            }
            else if (model.Approved == (byte)EmployeeSignType.Refused)
            {
                // A refusal at any step refuses the request, however many signatures are still
                // open.
                request.DepartmentApproval = 2;
            }
            // The request is marked modified even when the decision is neither approve nor refuse,
            // so it is written back with its values unchanged.
            _dbContext.Entry(request).State = EntityState.Modified;

            _dbContext.ChangeTracker.DetectChanges();
            // A single save commits the signature, the next step and the request status together.
            OperationResult = _dbContext.SaveChanges();
            // Stays 0 unless an ordered track handed the turn to a next step.
            return relatedUserCode;
        }

        public void Dispose()
        {
            // Releases the context, so the repository cannot be used after this call.
            _dbContext.Dispose();
        }
    }
}
