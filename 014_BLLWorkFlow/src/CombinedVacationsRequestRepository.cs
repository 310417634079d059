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
    /// The vacation requests.
    /// </summary>
    public class CombinedVacationsRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public CombinedVacationsRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// The combined request whose id (its unit number) is given, with its vacation lines (GetBylongId).
        /// </summary>
        public CombinedVacationsRequestModel GetDetailsById(long id)
        {
            return GetBylongId(id);
        }

        /// <summary>
        /// The combined request of this unit number for the audit log, as GetBylongId gives it.
        /// </summary>
        public CombinedVacationsRequestModel GetByIdForLog(long unitNumber)
        {
            return GetBylongId(unitNumber);
        }

        /// <summary>
        /// The combined request of this unit number, as GetBylongId gives it.
        /// </summary>
        public CombinedVacationsRequestModel GetDetailByUnitNumber(long unitNumber)
        {
            return GetBylongId(unitNumber);
        }

        /// <summary>
        /// The combined request of this unit number: its first vacation row as the request, spanning
        /// from the earliest to the latest day of its rows, and every row as a vacation line; with the
        /// track, the replacement employee's name and whether any signer has acted. Null when the unit
        /// has no rows.
        /// </summary>
        public CombinedVacationsRequestModel GetBylongId(long unitNumber)
        {
            var rows = _dbContext.WF_VacationRequest.Include(p => p.VacationType).Include(p => p.WF_Track)
                .Where(p => p.UnitNumber == unitNumber).OrderBy(p => p.VacationRequestId).ToList();
            if (!rows.Any())
                return null;

            var model = Mapper.Map<WF_VacationRequest, CombinedVacationsRequestModel>(rows[0]);
            model.CombinedVacationsRequestDetails = Mapper.Map<List<WF_VacationRequest>, List<CombinedVacationsRequestDetailModel>>(rows);
            model.FromDate = rows.Min(p => p.FromDate);
            model.ToDate = rows.Max(p => p.ToDate);
            model.SumDaysCount = rows.Sum(p => p.DaysCount);
            model.VacationTypeName = string.Join(", ", rows.Select(p => p.VacationType.Name).Distinct());
            model.VacationTypeNameAr = string.Join(", ", rows.Select(p => p.VacationType.Arabic_Name).Distinct());
            model.TrackName = LanguageId == Languages.Arabic ? rows[0].WF_Track.TrackName : rows[0].WF_Track.TrackNameEn;
            model.TrackIsOrdered = rows[0].WF_Track.IsOrdered;

            var requestIdz = rows.Select(p => p.VacationRequestId).ToList();
            model.HaveAnyApproval = _dbContext.WF_VacationRequestSignature.Any(p => requestIdz.Contains(p.VacationRequestId)
                                                                                    && (p.Approved == (int)RequestStatus.Approved || p.Approved == (int)RequestStatus.Refused));
            if (model.ReplacementEmployeeCode.HasValue)
                model.RepacementName = _dbContext.Employees.Where(p => p.EmployeeCode == model.ReplacementEmployeeCode)
                    .Select(p => LanguageId == Languages.Arabic ? p.Arabic_Name : p.Name).FirstOrDefault();
            return model;
        }

        /// <summary>
        /// The vacation rows of the unit number, each as a request.
        /// </summary>
        public List<CombinedVacationsRequestModel> GetVacationsByUnitNumber(int unitNumber)
        {
            return Mapper.Map<List<WF_VacationRequest>, List<CombinedVacationsRequestModel>>(_dbContext.WF_VacationRequest.Where(p => p.UnitNumber == unitNumber).ToList());
        }

        /// <summary>
        /// The vacation rows of all the unit numbers, each as a request.
        /// </summary>
        public List<CombinedVacationsRequestModel> GetVacationsByUnitNumberLst(List<double> unitNumbers)
        {
            var units = unitNumbers.Select(p => (int)p).ToList();
            return Mapper.Map<List<WF_VacationRequest>, List<CombinedVacationsRequestModel>>(_dbContext.WF_VacationRequest.Where(p => units.Contains(p.UnitNumber)).ToList());
        }

        /// <summary>
        /// True when the employee has a leave transaction whose days overlap the days of any of the
        /// vacation lines.
        /// </summary>
        public bool CheckDuplicateLeaveTransactionForListDetailsVacation(List<CombinedVacationsRequestDetailModel> details, int employeeId)
        {
            foreach (var detail in details)
            {
                var fromDay = detail.FromDate.Date;
                var toDay = detail.ToDate.Date;
                if (_dbContext.LeaveTransactions.Any(p => p.EmployeeCode == employeeId && DbFunctions.TruncateTime(p.FromDate) <= toDay && DbFunctions.TruncateTime(p.ToDate) >= fromDay))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The days the employee has already asked for in vacations of this collect code: the
        /// requests that are neither cancelled nor refused.
        /// </summary>
        public double GetVacationCount(int employeeCode, byte vacationCollectCode)
        {
            return _dbContext.WF_VacationRequest
                .Where(p => p.EmployeeId == employeeCode && !p.Canceled && p.DepartmentApproval != (int)RequestStatus.Refused)
                .Where(p => p.VacationType.VacationCollectCode == vacationCollectCode)
                .Select(p => (double?)p.DaysCount)
                .Sum() ?? 0;
        }

        /// <summary>
        /// True when the employee has a vacation request, neither cancelled nor refused, whose days
        /// overlap the period from..to.
        /// </summary>
        public bool CheckEmpHaveVacationRequestInDate(DateTime from, DateTime to, int employeeId)
        {
            var fromDay = from.Date;
            var toDay = to.Date;
            return _dbContext.WF_VacationRequest.Any(p => p.EmployeeId == employeeId && !p.Canceled && p.DepartmentApproval != (int)RequestStatus.Refused
                                                          && DbFunctions.TruncateTime(p.FromDate) <= toDay && DbFunctions.TruncateTime(p.ToDate) >= fromDay);
        }

        /// <summary>
        /// For a resignation on from..to: true when the employee has a vacation request, neither
        /// cancelled nor refused, that overlaps the period or runs past it.
        /// </summary>
        public bool CheckEmpHaveVacationRequestInDateForResignation(DateTime from, DateTime to, int employeeId)
        {
            var fromDay = from.Date;
            return _dbContext.WF_VacationRequest.Any(p => p.EmployeeId == employeeId && !p.Canceled && p.DepartmentApproval != (int)RequestStatus.Refused
                                                          && DbFunctions.TruncateTime(p.ToDate) >= fromDay);
        }

        /// <summary>
        /// True while any vacation request on the track is still pending department approval.
        /// </summary>
        public bool CheckHavePendingRequestByTrackId(int trackId)
        {
            return _dbContext.WF_VacationRequest.Any(w => w.TrackCode == trackId && w.DepartmentApproval == (int)RequestStatus.Pending);
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
