/*
 * Clears the appraisal module's stored data in one pass: evaluation types and their setups,
 * periods, categories, elements, employee evaluations, supervisor privileges, attendance point
 * rules, curves and levels. The constructor receives one repository per entity type plus an
 * appraisal unit of work and keeps them in readonly fields, the only state the class has.
 * DeleteAllAppraisal sends a predicate delete to each repository in a fixed sequence and then
 * calls Commit on the unit of work once. It takes no arguments, picks rows only by a positive
 * code, returns 1 when the sequence completes and lets any exception reach the caller unchanged.
 */
using BLL.Base;
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using System.Transactions;
using System;
using DALTATO.Utilities;
using Domain.Appraisal;
using AutoMapper;

namespace BLL.Appraisal.AppServices
{
    /// <summary>
    /// Each call to DeleteAllAppraisal acts on whatever the injected repositories and unit of work
    /// are bound to, since the class holds nothing else.
    /// </summary>
    public class DeleteAppraisalDomainService
    {
        #region private component

        /// <summary>
        /// Used only at the end of DeleteAllAppraisal, where its Commit follows every repository
        /// Delete call.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IRepository<AppraisalCategory> _appraisalCategoryRepository;
        private readonly IRepository<AppraisalCategoryDepartment> _appraisalCategoryDepartmentRepository;
        /// <summary>
        /// Holds the same entity type as the field at 32; DeleteAllAppraisal deletes through both,
        /// at two separate points in its sequence.
        /// </summary>
        private readonly IRepository<EmployeeEvaluationItem> _appraisalEmployeeEvaluationItemRepository;
        private readonly IRepository<AppraisalElementPosition> _appraisalElementPositionRepository;
        private readonly IRepository<AppraisalElementCategory> _appraisalElementCategoryRepository;
        private readonly IRepository<AppraisalElementSection> _appraisalElementSectionRepository;
        private readonly IRepository<DepartmentAppraisalElementDetail> _departmentAppraisalElementDetailRepository;
        private readonly IRepository<EvaluationTypeElementCategoryDetail> _evaluationTypeElementCategoryDetailRepository;
        private readonly IRepository<EvaluationTypeElementCategory> _evaluationTypeElementCategoryRepository;
        private readonly IRepository<EvaluationTypeEmployeeElement> _evaluationTypeEmployeeElementRepository;
        private readonly IRepository<EvaluationTypeEmployeeElementDetail> _evaluationTypeEmployeeElementDetailRepository;
        private readonly IRepository<EvaluationTypeEmployeeElementFinalDetail> _evaluationTypeEmployeeElementFinalDetailRepository;
        private readonly IRepository<AppraisalElementEmployee> _appraisalElementEmployeeRepository;
        private readonly IRepository<AppraisalElement> _appraisalElementRepository;
        /// <summary>
        /// Second repository of EmployeeEvaluationItem, alongside the field at 20.
        /// </summary>
        private readonly IRepository<EmployeeEvaluationItem> _employeeEvaluationItemRepository;
        private readonly IRepository<EvaluationTypeCategoryElement> _evaluationTypeCategoryElementRepository;
        private readonly IRepository<SupervisorPrivilegeEmployee> _supervisorPrivilegeEmployeeRepository;
        private readonly IRepository<SupervisorPrivilegeSection> _supervisorPrivilegeSectionRepository;
        private readonly IRepository<DepartmentEvaluationCategory> _departmentEvaluationCategoryRepository;
        private readonly IRepository<EvaluationTypeAllowedEvaluate> _evaluationTypeAllowedEvaluateRepository;
        private readonly IRepository<EvaluationTypeCategory> _evaluationTypeCategoryRepository;
        private readonly IRepository<EvaluationType> _evaluationTypeRepository;
        /// <summary>
        /// Written with its full namespace, which fixes the DomainModels type whatever else the
        /// imported namespaces contain; the next field is written the same way.
        /// </summary>
        private readonly IRepository<Domain.Appraisal.DomainModels.AppraisalCategoryType> _appraisalCategoryTypeRepository;
        private readonly IRepository<Domain.Appraisal.DomainModels.EmployeeEvaluationCategory> _employeeEvaluationCategoryRepository;
        private readonly IRepository<DepartmentAppraisalElement> _departmentAppraisalElementRepository;
        private readonly IRepository<EmployeeEvaluation> _employeeEvaluationRepository;
        private readonly IRepository<EvaluationPeriodMonth> _evaluationPeriodMonthRepository;
        private readonly IRepository<EvaluationPeriod> _evaluationPeriodRepository;
        private readonly IRepository<EvaluationTypeSetup> _evaluationTypeSetupRepository;
        private readonly IRepository<EvaluationTypeEmployee> _evaluationTypeEmployeeRepository;
        private readonly IRepository<DepartmentEvaluation> _departmentEvaluationRepository;
        private readonly IRepository<AppraisalElementGroup> _appraisalElementGroupRepository;
        private readonly IRepository<AttendancePointVacation> _attendancePointVacationRepository;
        private readonly IRepository<AttendancePointPenalty> _attendancePointPenaltyRepository;
        private readonly IRepository<AttendancePointTimePermission> _attendancePointTimePermissionRepository;
        private readonly IRepository<AttendancePointMissingFingerprint> _attendanceMissingFingerprintRepository;
        private readonly IRepository<AttendancePointSetup> _attendancePointSetupRepository;
        private readonly IRepository<AttendancePointShortAndLate> _attendancePointShortAndLateRepository;
        private readonly IRepository<EvaluationRepeatDates> _evaluationRepeatDatesRepository;
        /// <summary>
        /// Holds Curvedlevel rows; they are deleted just before the Curve rows at the end of the
        /// sequence.
        /// </summary>
        private readonly IRepository<Curvedlevel> _curvelevelRepository;
        private readonly IRepository<Curve> _curveRepository;
        private readonly IRepository<Appraisallevel> _appraisallevelRepository;
        /// <summary>
        /// Parameters come in a different order from the fields and each is assigned to its field
        /// by name. Because two parameters share the type
        /// IRepository&lt;EmployeeEvaluationItem&gt;, swapping them at a call site still compiles.
        /// No argument is checked for null, so a null repository only surfaces as a
        /// NullReferenceException when DeleteAllAppraisal reaches that repository's Delete call.
        /// </summary>
        public DeleteAppraisalDomainService( IAppraisalUoW appraisalUoW, IRepository<AppraisalCategory> appraisalCategoryRepository, IRepository<AppraisalCategoryDepartment> appraisalCategoryDepartmentRepository, IRepository<AppraisalElement> appraisalElementRepository, IRepository<EmployeeEvaluationItem> appraisalEmployeeEvaluationItemRepository, IRepository<AppraisalElementPosition> appraisalElementPositionRepository, IRepository<AppraisalElementCategory> appraisalElementCategoryRepository, IRepository<AppraisalElementSection> appraisalElementSectionRepository, IRepository<DepartmentAppraisalElementDetail> departmentAppraisalElementDetailRepository, IRepository<EmployeeEvaluationItem> employeeEvaluationItemRepository, IRepository<EvaluationTypeCategoryElement> evaluationTypeCategoryElementRepository, IRepository<SupervisorPrivilegeEmployee> supervisorPrivilegeEmployeeRepository, IRepository<SupervisorPrivilegeSection> supervisorPrivilegeSectionRepository, IRepository<DepartmentEvaluationCategory> departmentEvaluationCategoryRepository, IRepository<EvaluationTypeAllowedEvaluate> evaluationTypeAllowedEvaluateRepository, IRepository<EvaluationTypeCategory> evaluationTypeCategoryRepository, IRepository<EvaluationType> evaluationTypeRepository, IRepository<Domain.Appraisal.DomainModels.AppraisalCategoryType> appraisalCategoryTypeRepository, IRepository<Domain.Appraisal.DomainModels.EmployeeEvaluationCategory> employeeEvaluationCategoryRepository, IRepository<AppraisalElementEmployee> appraisalElementEmployeeRepository, IRepository<DepartmentAppraisalElement> departmentAppraisalElementRepository, IRepository<EmployeeEvaluation> employeeEvaluationRepository, IRepository<EvaluationPeriodMonth> evaluationPeriodMonthRepository, IRepository<EvaluationPeriod> evaluationPeriodRepository, IRepository<EvaluationTypeSetup> evaluationTypeSetupRepository, IRepository<EvaluationTypeEmployee> evaluationTypeEmployeeRepository, IRepository<DepartmentEvaluation> departmentEvaluationRepository, IRepository<AppraisalElementGroup> appraisalElementGroupRepository, IRepository<AttendancePointVacation> attendancePointVacationRepository, IRepository<AttendancePointPenalty> attendancePointPenaltyRepository, IRepository<AttendancePointTimePermission> attendancePointTimePermissionRepository, IRepository<AttendancePointMissingFingerprint> attendanceMissingFingerprintRepository, IRepository<AttendancePointSetup> attendancePointSetupRepository, IRepository<AttendancePointShortAndLate> attendancePointShortAndLateRepository, IRepository<EvaluationRepeatDates> evaluationRepeatDatesRepository, IRepository<Curvedlevel> curvelevelRepository, IRepository<Curve> curveRepository, IRepository<Appraisallevel> appraisallevelRepository, IRepository<EvaluationTypeElementCategoryDetail> evaluationTypeElementCategoryDetailRepository, IRepository<EvaluationTypeElementCategory> evaluationTypeElementCategoryRepository, IRepository<EvaluationTypeEmployeeElement> evaluationTypeEmployeeElementRepository, IRepository<EvaluationTypeEmployeeElementDetail> evaluationTypeEmployeeElementDetailRepository, IRepository<EvaluationTypeEmployeeElementFinalDetail> evaluationTypeEmployeeElementFinalDetailRepository )
        {
            // Stored first but used last, for the single Commit after all deletes.
            _appraisalUoW = appraisalUoW;
            _appraisalCategoryRepository = appraisalCategoryRepository;
            _appraisalCategoryDepartmentRepository = appraisalCategoryDepartmentRepository;
            _appraisalElementRepository = appraisalElementRepository;
            _appraisalEmployeeEvaluationItemRepository = appraisalEmployeeEvaluationItemRepository;
            _appraisalElementPositionRepository = appraisalElementPositionRepository;
            _appraisalElementCategoryRepository = appraisalElementCategoryRepository;
            _appraisalElementSectionRepository = appraisalElementSectionRepository;
            _departmentAppraisalElementDetailRepository = departmentAppraisalElementDetailRepository;
            _employeeEvaluationItemRepository = employeeEvaluationItemRepository;
            _evaluationTypeCategoryElementRepository = evaluationTypeCategoryElementRepository;
            _supervisorPrivilegeEmployeeRepository = supervisorPrivilegeEmployeeRepository;
            _supervisorPrivilegeSectionRepository = supervisorPrivilegeSectionRepository;
            _departmentEvaluationCategoryRepository = departmentEvaluationCategoryRepository;
            _evaluationTypeAllowedEvaluateRepository = evaluationTypeAllowedEvaluateRepository;
            _evaluationTypeCategoryRepository = evaluationTypeCategoryRepository;
            _evaluationTypeRepository = evaluationTypeRepository;
            _appraisalCategoryTypeRepository = appraisalCategoryTypeRepository;
            _employeeEvaluationCategoryRepository = employeeEvaluationCategoryRepository;
            _appraisalElementEmployeeRepository = appraisalElementEmployeeRepository;
            _departmentAppraisalElementRepository = departmentAppraisalElementRepository;
            _employeeEvaluationRepository = employeeEvaluationRepository;
            _evaluationPeriodMonthRepository = evaluationPeriodMonthRepository;
            _evaluationPeriodRepository = evaluationPeriodRepository;
            _evaluationTypeSetupRepository = evaluationTypeSetupRepository;
            _evaluationTypeEmployeeRepository = evaluationTypeEmployeeRepository;
            _departmentEvaluationRepository = departmentEvaluationRepository;
            _appraisalElementGroupRepository = appraisalElementGroupRepository;
            _attendancePointVacationRepository = attendancePointVacationRepository;
            _attendancePointPenaltyRepository = attendancePointPenaltyRepository;
            _attendancePointTimePermissionRepository = attendancePointTimePermissionRepository;
            _attendanceMissingFingerprintRepository = attendanceMissingFingerprintRepository;
            _attendancePointSetupRepository = attendancePointSetupRepository;
            _attendancePointShortAndLateRepository = attendancePointShortAndLateRepository;
            _evaluationRepeatDatesRepository = evaluationRepeatDatesRepository;
            _evaluationTypeElementCategoryDetailRepository = evaluationTypeElementCategoryDetailRepository;
            _evaluationTypeElementCategoryRepository = evaluationTypeElementCategoryRepository;
            _evaluationTypeEmployeeElementRepository = evaluationTypeEmployeeElementRepository;
            _evaluationTypeEmployeeElementDetailRepository = evaluationTypeEmployeeElementDetailRepository;
            _evaluationTypeEmployeeElementFinalDetailRepository = evaluationTypeEmployeeElementFinalDetailRepository;
            _curvelevelRepository = curvelevelRepository;
            _curveRepository = curveRepository;
            _appraisallevelRepository = appraisallevelRepository;
        }



        #endregion


        /// <summary>
        /// Runs the deletes against every repository field in a hard-coded order, then commits the
        /// unit of work. The result carries no count: it is 1 whenever no exception was thrown, so
        /// callers cannot tell from it how many rows went.
        /// </summary>
        public int DeleteAllAppraisal()
        {
            // The catch rethrows with a bare throw, which keeps the original stack trace; nothing
            // in it calls Commit or undoes earlier Delete calls.
            try
            {
                // Every predicate in this method has the form code > 0 and selects all rows whose
                // code is positive; for rows with codes 1, 5 and 0, rows 1 and 5 are deleted and
                // row 0 stays, as do negative codes.
                _appraisalCategoryTypeRepository.Delete(p => p.AppraisalCategoryTypeCode > 0);
                _evaluationTypeCategoryRepository.Delete(p => p.EvaluationTypeCategoryCode > 0);
                _departmentEvaluationCategoryRepository.Delete(p => p.DepartmentEvaluationCategoryCode > 0);
                // Deletes through the field at 20; the same entity type is deleted again through
                // the field at 32 further down.
                _appraisalEmployeeEvaluationItemRepository.Delete(p => p.EmployeeEvaluationItemCode > 0);
                _employeeEvaluationCategoryRepository.Delete(p => p.EmployeeEvaluationCategoryCode > 0);
                _evaluationTypeCategoryElementRepository.Delete(p => p.EvaluationTypeCategoryElementCode > 0);
                _appraisalElementCategoryRepository.Delete(p => p.AppraisalElementCategoryCode > 0);
                _appraisalElementPositionRepository.Delete(p => p.AppraisalElementPositionCode > 0);
                _departmentAppraisalElementDetailRepository.Delete(p => p.DepartmentAppraisalElementDetailCode > 0);
                _departmentAppraisalElementRepository.Delete(p => p.DepartmentAppraisalElementCode > 0);
                // Appraisal categories go here, after the element categories, element positions
                // and department element rows above.
                _appraisalCategoryRepository.Delete(p => p.AppraisalCategoryCode > 0);
                _appraisalCategoryDepartmentRepository.Delete(p => p.AppraisalCategoryDepartmentCode > 0);
                _appraisalElementSectionRepository.Delete(p => p.AppraisalElementSectionCode > 0);
                _employeeEvaluationItemRepository.Delete(p => p.EmployeeEvaluationItemCode > 0);
                _evaluationTypeAllowedEvaluateRepository.Delete(p => p.EvaluationTypeAllowedEvaluateCode > 0);
                // Employee evaluations are removed before the evaluation-type employee element
                // rows and the periods below.
                _employeeEvaluationRepository.Delete(p => p.EmployeeEvaluationCode > 0);
                _departmentEvaluationCategoryRepository.Delete(p => p.DepartmentEvaluationCategoryCode > 0);
                // Runs in order final detail, then detail, then employee element; keep that order
                // when adding related tables, since each table here is named as a finer level of
                // the next.
                _evaluationTypeEmployeeElementFinalDetailRepository.Delete(p => p.FinalDetailCode > 0);
                _evaluationTypeEmployeeElementDetailRepository.Delete(p => p.EvaluationTypeEmployeeElementDetailCode > 0);
                _evaluationTypeEmployeeElementRepository.Delete(p => p.EvaluationTypeEmployeeElementCode > 0);
                // Period months are deleted before the periods they are named after.
                _evaluationPeriodMonthRepository.Delete(p => p.EvaluationPeriodMonthCode > 0);
                _evaluationPeriodRepository.Delete(p => p.EvaluationPeriodCode > 0);
                // Filters on EvaluationTypeCode rather than a code of the setup row itself, so a
                // setup row is deleted only when its evaluation type code is positive; the next
                // line filters employee rows the same way.
                _evaluationTypeSetupRepository.Delete(p => p.EvaluationTypeCode > 0);
                _evaluationTypeEmployeeRepository.Delete(p => p.EvaluationTypeCode > 0);
                _departmentEvaluationRepository.Delete(p => p.DepartmentEvaluationCode > 0);
                _evaluationRepeatDatesRepository.Delete(p => p.EvaluationRepeatDateCode > 0);
                // Evaluation types come last in this group, after the setups, employees, periods,
                // repeat dates and category rows that carry or name them.
                _evaluationTypeRepository.Delete(p => p.EvaluationTypeCode > 0);

                // The attendance point tables follow, with AttendancePointSetup deleted after
                // vacation, penalty, time permission, missing fingerprint and short-and-late rows.
                _attendancePointVacationRepository.Delete(p => p.AttendancePointVacationCode > 0);
                _attendancePointPenaltyRepository.Delete(p => p.AttendancePointPenaltyCode > 0);
                _attendancePointTimePermissionRepository.Delete(p => p.AttendancePointTimePermissionCode > 0);
                _attendanceMissingFingerprintRepository.Delete(p => p.AttendancePointMissingFingerprintCode > 0);
                _attendancePointShortAndLateRepository.Delete(p => p.AttendancePointShortAndLateCode > 0);
                _attendancePointSetupRepository.Delete(p => p.AttendancePointSetupCode > 0);
                // Element category details are deleted before element categories, the same
                // fine-to-coarse order used above.
                _evaluationTypeElementCategoryDetailRepository.Delete(p => p.EvaluationTypeElementCategoryDetailCode > 0);
                _evaluationTypeElementCategoryRepository.Delete(p => p.EvaluationTypeElementCategoryCode > 0);
                // Element employees are deleted before appraisal elements; supervisor privileges
                // and element groups come after the elements.
                _appraisalElementEmployeeRepository.Delete(p => p.AppraisalElementEmployeeCode > 0);
                _appraisalElementRepository.Delete(p => p.AppraisalElementCode > 0);
                _supervisorPrivilegeEmployeeRepository.Delete(p => p.SupervisorPrivilegeEmployeeCode > 0);
                _supervisorPrivilegeSectionRepository.Delete(p => p.SupervisorPrivilegeSectionCode>0);
                _appraisalElementGroupRepository.Delete(p => p.AppraisalElementGroupCode > 0);
                // Curved levels go before curves, and appraisal levels are deleted last of all.
                _curvelevelRepository.Delete(p => p.CurvedlevelCode > 0);
                _curveRepository.Delete(p => p.CurveCode > 0);
                _appraisallevelRepository.Delete(p => p.AppraisallevelCode > 0);
                // The single Commit, reached only after every Delete call above has returned; an
                // exception from any of them skips it and goes to the catch, and an exception from
                // Commit itself goes there as well.
                _appraisalUoW.Commit();
            }
            catch (Exception ex) { throw; }
            // Fixed success value, reached only when the try block completed without an exception.
            return 1;
        }



        
    }
}
