/*
 * Manages attendance point setups and their five child rule collections: vacations, time
 * permissions, penalties, missing fingerprints, and short-and-late entries. Reads go through the
 * repositories and AutoMapper. Writes go through the domain service or repository deletes and are
 * then persisted by a single unit-of-work Commit, whose value becomes the method's result. Short
 * and late rows arrive as two separate model lists and are merged into one collection tagged by
 * TypeCode before mapping. The two Check methods report the first conflict as 1 with a resource
 * message and 0 otherwise; Save does not call them itself.
 */
using AutoMapper;
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Models.Appraisal;
using Models.Base;
using DALTATOArchitectureBase.Application.Services;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal.AppServices
{
    public class AttendancePointSetupAppService : IAttendancePointSetupAppService
    {
        /// <summary>
        /// Unit of work whose Commit persists everything queued through the domain service and the
        /// repositories in one call.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;

        private readonly IAttendancePointSetupDomainService _attendancePointSetupService;

        private readonly IRepository<AttendancePointSetup> _attendancePointSetupRepository;

        private readonly IRepository<AttendancePointVacation> _attendancePointVacationRepository;

        private readonly IRepository<AttendancePointTimePermission> _attendancePointTimePermissionRepository;

        private readonly IRepository<AttendancePointPenalty> _attendancePointPenaltyRepository;

        private readonly IRepository<AttendancePointMissingFingerprint> _pointMissingFingerprintRepository;

        private readonly IRepository<AttendancePointShortAndLate> _attendancePointShortAndLateRepository;

        /// <summary>
        /// Read only by Remove, as a guard: any evaluation type category that points at a setup
        /// blocks that setup's deletion.
        /// </summary>
        private readonly IRepository<EvaluationTypeCategory> _employeeEvaluation;

        public AttendancePointSetupAppService(
            IAppraisalUoW appraisalUoW,
            IAttendancePointSetupDomainService attendancePointSetupService,
            IRepository<AttendancePointSetup> attendancePointSetupRepository,
            IRepository<AttendancePointVacation> attendancePointVacationRepository,
            IRepository<AttendancePointTimePermission> attendancePointTimePermissionRepository,
            IRepository<AttendancePointPenalty> attendancePointPenaltyRepository,
            IRepository<AttendancePointMissingFingerprint> pointMissingFingerprintRepository,
            IRepository<AttendancePointShortAndLate> attendancePointShortAndLateRepository,
            IRepository<EvaluationTypeCategory> employeeEvaluation
            )
        {
            _appraisalUoW = appraisalUoW;
            _attendancePointSetupService = attendancePointSetupService;
            _attendancePointSetupRepository = attendancePointSetupRepository;
            _attendancePointVacationRepository = attendancePointVacationRepository;
            _attendancePointTimePermissionRepository = attendancePointTimePermissionRepository;
            _attendancePointPenaltyRepository = attendancePointPenaltyRepository;
            _pointMissingFingerprintRepository = pointMissingFingerprintRepository;
            _attendancePointShortAndLateRepository = attendancePointShortAndLateRepository;
            _employeeEvaluation = employeeEvaluation;
        }

        /// <summary>
        /// Loads the setup, then fills each of the five child collections with its own query
        /// filtered on AttendancePointSetupCode, before mapping the whole graph to the model.
        /// </summary>
        public AttendancePointSetupModel GetById(int id)
        {
            var attendancePointSetup = _attendancePointSetupRepository.GetById(id);
            attendancePointSetup.AttendancePointVacations = _attendancePointVacationRepository.Get(p => p.AttendancePointSetupCode == id).ToList(); // point Vacations
            attendancePointSetup.AttendancePointTimePermissions = _attendancePointTimePermissionRepository.Get(p => p.AttendancePointSetupCode == id).ToList(); //point Time Permissionss
            attendancePointSetup.AttendancePointPenalties = _attendancePointPenaltyRepository.Get(p => p.AttendancePointSetupCode == id).ToList(); //point Penalties
            attendancePointSetup.AttendancePointMissingFingerprints = _pointMissingFingerprintRepository.Get(p => p.AttendancePointSetupCode == id).ToList(); // point MissingFingerprint
            attendancePointSetup.AttendancePointShortAndLate = _attendancePointShortAndLateRepository.Get(p => p.AttendancePointSetupCode == id).ToList(); // point Short and Late


            return Mapper.Map<AttendancePointSetup, AttendancePointSetupModel>(attendancePointSetup);
        }

        /// <summary>
        /// Unlike GetById, this eager-loads the children through GetAllIncluding, then applies the
        /// optional quick search and pages the query before mapping each page item.
        /// </summary>
        public PagingResult<AttendancePointSetupModel> GetAll(QuickSearchModel search, Languages languageId, PagingRequest pagingRequest)
       {
            var attendancePointSetupList = _attendancePointSetupRepository.GetAllIncluding(p => p.AttendancePointVacations, p => p.AttendancePointTimePermissions, p => p.AttendancePointPenalties, p=> p.AttendancePointMissingFingerprints, p => p.AttendancePointShortAndLate);

            // The filter is applied only when quick search is switched on and its text is
            // non-empty; otherwise every setup is paged.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                attendancePointSetupList = ApplayQuickSearch(search, attendancePointSetupList);
            }

            return Mapper.Map<PagingResult<AttendancePointSetup>, PagingResult<AttendancePointSetupModel>>(attendancePointSetupList.ToPagingResult(pagingRequest));
        }

        private IQueryable<AttendancePointSetup> ApplayQuickSearch(QuickSearchModel search, IQueryable<AttendancePointSetup> query)
        {
            // A row matches when either its Arabic_Name or its Name contains the text. The result
            // stays an IQueryable, so the filter is composed before paging.
            query = query.Where(p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch));
            return query;
        }

        public int Save(AttendancePointSetupModel model)
        {
            // Short rows get TypeCode 2 and late rows TypeCode 1, so both can share one
            // collection. For example, two short rows and one late row add three rows to
            // AttendancePointShortAndLate. AttendancePointShortAndLate must already be non-null
            // for AddRange.
            if (model.AttendancePointShortList != null)
            {
                model.AttendancePointShortList.ForEach(p => { p.TypeCode = 2; });
                model.AttendancePointShortAndLate.AddRange(model.AttendancePointShortList);
            }
            if (model.AttendancePointLateList != null)
            {
                model.AttendancePointLateList.ForEach(p => { p.TypeCode = 1; });
                model.AttendancePointShortAndLate.AddRange(model.AttendancePointLateList);
            }

            // On edit, every child row is stamped with the existing setup's code so the mapped
            // children refer to it. On add, the code has no value yet, so the children are left as
            // they are.
            if (model.AttendancePointSetupCode.HasValue)
            {
                model.AttendancePointVacations.ForEach(p => { p.AttendancePointSetupCode = model.AttendancePointSetupCode.GetValueOrDefault(); }); // point VacationCode
                model.AttendancePointTimePermissions.ForEach(p => { p.AttendancePointSetupCode = model.AttendancePointSetupCode.GetValueOrDefault(); }); // point TimePermissionCode 
                model.AttendancePointPenalties.ForEach(p => { p.AttendancePointSetupCode = model.AttendancePointSetupCode.GetValueOrDefault(); }); // point Penalties 
                model.AttendancePointShortAndLate.ForEach(p => { p.AttendancePointSetupCode = model.AttendancePointSetupCode.GetValueOrDefault(); }); // Late + short
                model.AttendancePointMissingFingerprints.ForEach(p => { p.AttendancePointSetupCode = model.AttendancePointSetupCode.GetValueOrDefault(); }); // point MissingFingerprint

            }

            var attendancePointSetup = Mapper.Map<AttendancePointSetupModel, AttendancePointSetup>(model);

            var result = 0;
            // A code on the model means edit; no code means add.
            if (model.AttendancePointSetupCode.HasValue)
            {
                _attendancePointSetupService.Edit(attendancePointSetup);
                result = _appraisalUoW.Commit();
                // On edit, a Commit result of 0 is turned into 1, so an edit never reports 0. On
                // add, Commit's value is returned unchanged.
                if (result == 0)
                    result = 1;
            }
            else
            {
                _attendancePointSetupService.Add(attendancePointSetup);
                result = _appraisalUoW.Commit();
            }

            // Writes the entity's code back into the caller's model, so after an add the caller
            // can read the code the entity holds once Commit has run.
            model.AttendancePointSetupCode = attendancePointSetup.AttendancePointSetupCode;
           
            return result;
        }

        public int Remove(int id)
        {
            // Returns -1 and deletes nothing while any evaluation type category still uses this
            // setup.
            if (_employeeEvaluation.Any(p => p.AttendancePointSetupCode == id))
                return -1;

            // Children are deleted by their foreign key before the parent, and all deletes are
            // persisted together by the single Commit, whose result is returned.
            _attendancePointVacationRepository.Delete(p => p.AttendancePointSetupCode == id);
            _attendancePointTimePermissionRepository.Delete(p => p.AttendancePointSetupCode == id);
            _attendancePointPenaltyRepository.Delete(p => p.AttendancePointSetupCode == id);
            _pointMissingFingerprintRepository.Delete(p => p.AttendancePointSetupCode == id);
            _attendancePointShortAndLateRepository.Delete(p => p.AttendancePointSetupCode == id);
            _attendancePointSetupRepository.Delete(id);
            return _appraisalUoW.Commit();
        }

        public IList<AttendancePointSetupModel> GetAttendancePoint()
        {
            // Lists only active setups, projected to code and both names. The child collections of
            // these models are not filled.
            return _attendancePointSetupRepository.GetAll().Where(p => p.IsActive).Select(p => new AttendancePointSetupModel
            {
                AttendancePointSetupCode = p.AttendancePointSetupCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name
            }).ToList();
        }

        /// <summary>
        /// Each row is compared with every row of its own list, itself included. A row always
        /// matches itself through equal MinuteFrom, so a count above 1 means another row overlaps
        /// or touches it.
        /// </summary>
        public byte CheckDuplicateMinuts(AttendancePointSetupModel model, ref string errorMessage)
        {
            if (model.AttendancePointLateList != null)
                foreach (var pointLate in model.AttendancePointLateList)
                {
                    // Shared endpoints count as overlap. For late rows 0–10 and 10–20, the row
                    // 10–20 has MinuteFrom equal to the first row's MinuteTo, so the count is 2
                    // and the check fails. For rows 0–10 and 11–20, no condition holds either way,
                    // each count is 1, and the check passes.
                    var count = model.AttendancePointLateList.Count(p => ((p.MinuteFrom == pointLate.MinuteFrom || p.MinuteTo == pointLate.MinuteFrom) ||
                                                                          (p.MinuteFrom < pointLate.MinuteFrom && p.MinuteTo > pointLate.MinuteFrom) ||
                                                                          (p.MinuteTo == pointLate.MinuteTo || p.MinuteFrom == pointLate.MinuteTo) ||
                                                                          ((p.MinuteFrom < pointLate.MinuteTo && p.MinuteTo > pointLate.MinuteTo) ||
                                                                          (p.MinuteFrom >= pointLate.MinuteFrom && p.MinuteFrom <= pointLate.MinuteTo) ||
                                                                          (p.MinuteTo >= pointLate.MinuteFrom && p.MinuteTo <= pointLate.MinuteTo))));

                    if (count > 1)
                    {
                        errorMessage = Models.Appraisal.Resources.AttendancePointSetupRes.MsgOverlappingMinutesAreNotAllowedOnLate;
                        return 1;
                    }
                }
            // Short rows get the same test with their own message. The late and short lists are
            // checked apart, so a short range may equal a late range.
            if (model.AttendancePointShortList != null)
                foreach (var pointLate in model.AttendancePointShortList)
                {
                    var count = model.AttendancePointShortList.Count(p => ((p.MinuteFrom == pointLate.MinuteFrom || p.MinuteTo == pointLate.MinuteFrom) ||
                                                                          (p.MinuteFrom < pointLate.MinuteFrom && p.MinuteTo > pointLate.MinuteFrom) ||
                                                                          (p.MinuteTo == pointLate.MinuteTo || p.MinuteFrom == pointLate.MinuteTo) ||
                                                                          ((p.MinuteFrom < pointLate.MinuteTo && p.MinuteTo > pointLate.MinuteTo) ||
                                                                          (p.MinuteFrom >= pointLate.MinuteFrom && p.MinuteFrom <= pointLate.MinuteTo) ||
                                                                          (p.MinuteTo >= pointLate.MinuteFrom && p.MinuteTo <= pointLate.MinuteTo))));

                    if (count > 1)
                    {
                        errorMessage = Models.Appraisal.Resources.AttendancePointSetupRes.MsgOverlappingMinutesAreNotAllowedOnShort;
                        return 1;
                    }
                }


            // Also reached when both lists are null.
            return 0;
        }

        /// <summary>
        /// Rejects a repeated type within each of three lists, checked in order: vacations, time
        /// permissions, penalties. Missing fingerprint and short-and-late rows are not checked
        /// here. All three lists must be non-null, since Select throws on a null source.
        /// </summary>
        public byte CheckDuplicateTyps(AttendancePointSetupModel model, ref string errorMessage)
        {
            var vacationTypeIdList = model.AttendancePointVacations.Select(p => p.VacationTypeId).ToList();
            var result = vacationTypeIdList.Distinct();
            // A repeat shows up as a shorter distinct sequence. Vacation types 3, 5, 3 give a
            // count of 3 against 2 distinct, so the check returns 1.
            if (vacationTypeIdList.Count != result.Count())
            {
                errorMessage = Models.Appraisal.Resources.AttendancePointSetupRes.VacationTypeValidate;
                return 1;
            }

            var timePermissionCodeList = model.AttendancePointTimePermissions.Select(p => p.TimePermissionCode).ToList();
            var result2 = timePermissionCodeList.Distinct();
            if (timePermissionCodeList.Count != result2.Count())
            {
                errorMessage = Models.Appraisal.Resources.AttendancePointSetupRes.TimePermissionTypeValidate;
                return 1;
            }

            var penaltyCodeList = model.AttendancePointPenalties.Select(p => p.PenaltyCode).ToList();
            var result3 = penaltyCodeList.Distinct();
            if (penaltyCodeList.Count != result3.Count())
            {
                errorMessage = Models.Appraisal.Resources.AttendancePointSetupRes.PenaltyTypeValidate;
                return 1;
            }
            // Returned when every one of the three lists has distinct types, including when the
            // lists are empty.
            return 0;
        }
    }
}
