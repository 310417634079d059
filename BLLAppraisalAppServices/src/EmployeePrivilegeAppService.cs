/*
 * Manages which employees a supervisor may appraise. Each section privilege row holds a
 * supervisor, a section, an optional location and an AllEmployee flag, and child rows name
 * individual employees. The read methods project these rows into models, filtered by supervisor,
 * location or both. GetSupervisorPrivilegEmployeeLst flattens them into one list of employee
 * codes. SupervisorPrivilegeSections replaces one supervisor's privileges at one location inside a
 * TransactionScope: it deletes the old rows, commits, then adds the new sections and commits
 * again, and both commits are kept only when the scope completes.
 */
using Domain.Appraisal;
using Domain.Appraisal.Services;
using Models.Appraisal;
using DALTATOArchitectureBase.Application.Services;
using DALTATOArchitectureBase.Domain.Repositories;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace BLL.Appraisal.AppServices
{

    public class EmployeePrivilegeAppService : IEmployeePrivilegeAppService, IApplicationService
    {
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IEmployeePrivilegeDomainService _supervisorPrivilegeSectionService;
        private readonly ISupervisorPrivilegeEmployeeDomainService _supervisorPrivilegeEmployeeService;
        private readonly IRepository<Domain.Appraisal.DomainModels.SupervisorPrivilegeSection> _supervisorPrivilegeSectionRepository;
        private readonly IRepository<Domain.Appraisal.DomainModels.SupervisorPrivilegeEmployee> _supervisorPrivilegeEmployeeRepository;
        private readonly IRepository<Domain.Appraisal.DomainModels.Employee> _employeeRepository;

        public EmployeePrivilegeAppService(IAppraisalUoW appraisalUoW, IEmployeePrivilegeDomainService supervisorPrivilegeSectionService, ISupervisorPrivilegeEmployeeDomainService supervisorPrivilegeEmployeeService,
                                                              IRepository<Domain.Appraisal.DomainModels.SupervisorPrivilegeSection> supervisorPrivilegeSectionRepository, IRepository<Domain.Appraisal.DomainModels.SupervisorPrivilegeEmployee> supervisorPrivilegeEmployeeRepository,
                                                              IRepository<Domain.Appraisal.DomainModels.Employee> employeeRepository)
        {
            this._appraisalUoW = appraisalUoW;
            this._supervisorPrivilegeSectionService = supervisorPrivilegeSectionService;
            this._supervisorPrivilegeSectionRepository = supervisorPrivilegeSectionRepository;
            this._supervisorPrivilegeEmployeeRepository = supervisorPrivilegeEmployeeRepository;
            this._supervisorPrivilegeEmployeeService = supervisorPrivilegeEmployeeService;
            this._employeeRepository = employeeRepository;
        }

        /// <summary>
        /// Returns the section privileges of every supervisor, without filtering.
        /// </summary>
        public IList<SupervisorPrivilegeSectionModel> GetAll()
        {
            return _supervisorPrivilegeSectionRepository.GetAll().Select(p => new SupervisorPrivilegeSectionModel
            {
                SupervisorPrivilegeSectionCode = p.SupervisorPrivilegeSectionCode,
                SupervisorEmployeeCode = p.SupervisorEmployeeCode,
                SectionCode = p.SectionCode,
                AllEmployee = p.AllEmployee
            }).ToList();
        }

        public List<int> GetSupervisorPrivilegEmployeeLst(int id)
        {
            // Starts with employees granted one by one, found through the supervisor code on each
            // grant's parent section.
            var lstSupervisorPrivilegEmployee = _supervisorPrivilegeEmployeeRepository.GetAll().Where(p => p.SupervisorPrivilegeSection.SupervisorEmployeeCode
                                                                                                            == id).Select(p => p.EmployeeCode).ToList();

            // A section flagged AllEmployee grants every employee whose SectionCode matches, so
            // those employees are looked up and appended. Nothing is deduplicated. For example,
            // explicit codes [5, 7] plus an AllEmployee section holding 7 and 9 give [5, 7, 7, 9].
            var sectionCodes = _supervisorPrivilegeSectionRepository.GetAll().Where(p => p.SupervisorEmployeeCode == id && p.AllEmployee).Select(p => p.SectionCode).ToList();

            if (sectionCodes != null && sectionCodes.Count > 0)
            {
                var lstEmployeeCode = _employeeRepository.GetAll().Where(x => sectionCodes.Contains(x.SectionCode)).Select(x => x.EmployeeCode).ToList();

                if (lstEmployeeCode != null && lstEmployeeCode.Count > 0)
                {
                    lstSupervisorPrivilegEmployee.AddRange(lstEmployeeCode);
                }
            }

            return lstSupervisorPrivilegEmployee;
        }

        /// <summary>
        /// Lists the supervisor's individual employee grants across all of their sections and
        /// locations.
        /// </summary>
        public IList<SupervisorPrivilegeEmployeeModel> GetAllEmployee(int id)
        {
            return _supervisorPrivilegeEmployeeRepository.GetAll().Where(p => p.SupervisorPrivilegeSection.SupervisorEmployeeCode
                                                                                                            == id).Select(p => new SupervisorPrivilegeEmployeeModel
                                                                                                            {
                                                                                                                SupervisorPrivilegeSectionCode = p.SupervisorPrivilegeSectionCode,
                                                                                                                EmployeeCode = p.EmployeeCode
                                                                                                            }).ToList();
        }

        public IList<SupervisorPrivilegeSectionModel> GetAll(int id)
        {
            return _supervisorPrivilegeSectionRepository.GetAll().Where(p => p.SupervisorEmployeeCode == id).Select(p => new SupervisorPrivilegeSectionModel
            {
                SupervisorPrivilegeSectionCode = p.SupervisorPrivilegeSectionCode,
                SupervisorEmployeeCode = p.SupervisorEmployeeCode,
                SectionCode = p.SectionCode,
                AllEmployee = p.AllEmployee
            }).ToList();
        }

        public IList<SupervisorPrivilegeSectionModel> GetAllByLocation(int id, byte locationCode)
        {
            // A section with a null LocationCode applies at every location, so it is returned
            // alongside the sections stored for locationCode.
            return _supervisorPrivilegeSectionRepository.GetAll().Where(p => p.SupervisorEmployeeCode == id).Where(p => p.LocationCode == locationCode || p.LocationCode == null).Select(p => new SupervisorPrivilegeSectionModel
            {
                SupervisorPrivilegeSectionCode = p.SupervisorPrivilegeSectionCode,
                SupervisorEmployeeCode = p.SupervisorEmployeeCode,
                SectionCode = p.SectionCode,
                AllEmployee = p.AllEmployee
            }).ToList();
        }

        public int SupervisorPrivilegeSections(List<SupervisorPrivilegeSectionModel> supervisorPrivilegeSections, byte locationCode, List<SupervisorPrivilegeEmployeeModel> supervisorPrivilegeEmployees)
        {
            // The supervisor code comes from the first section, so every section in the list is
            // expected to belong to the same supervisor.
            var employeeCode = supervisorPrivilegeSections.Select(x => x.SupervisorEmployeeCode).FirstOrDefault();

            using (var scope = new TransactionScope())
            {
                // Only rows of this exact location, matching the section delete below.
                var SupervisorPrivilegeSectionCode = _supervisorPrivilegeSectionRepository.GetAll().Where(p => p.LocationCode == locationCode).Where(p => p.SupervisorEmployeeCode == employeeCode).Select(p => p.SupervisorPrivilegeSectionCode).ToList();

                // Employee grants are deleted before their sections so that no grant is left
                // referring to a deleted section.
                foreach (var item in SupervisorPrivilegeSectionCode)
                {
                    _supervisorPrivilegeEmployeeRepository.Delete(p => p.SupervisorPrivilegeSectionCode == item);
                }

                // Sections with a null location are left in place, because null never equals
                // locationCode, so those grants survive every replacement.
                _supervisorPrivilegeSectionRepository.Delete(p => p.LocationCode == locationCode && p.SupervisorEmployeeCode == employeeCode);
                // The deletions are committed before the inserts, inside the same transaction; if
                // an insert later fails, the old privileges are restored.
                _appraisalUoW.Commit();

                foreach (var model in supervisorPrivilegeSections)
                {

                    // Each new section is stamped with the location being replaced, overriding any
                    // value the caller set.
                    model.LocationCode = locationCode;
                    // Employee grants attach to the section with the same SectionCode. Grants
                    // whose section is not in supervisorPrivilegeSections are dropped.
                    model.SupervisorPrivilegeEmployees = supervisorPrivilegeEmployees.Where(p => p.SectionCode == model.SectionCode).ToList();


                    var section = AutoMapper.Mapper.Map<Models.Appraisal.SupervisorPrivilegeSectionModel, Domain.Appraisal.DomainModels.SupervisorPrivilegeSection>(model);

                    // Sections are only staged here; the single Commit after the loop writes all
                    // of them.
                    _supervisorPrivilegeSectionService.Add(section);

                }


                // The returned count covers only the inserted rows, not the earlier deletions.
                // Complete must come after the last Commit: if any step throws, the scope is
                // disposed without Complete and the deletions are rolled back as well.
                var result = _appraisalUoW.Commit();
                scope.Complete();
                return result;
            }
        }
    }
}
