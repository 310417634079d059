/*
 * Maintains appraisal elements, their five child collections and the assignment of elements to
 * departments. The five collections are categories, sections, levels, positions and employees,
 * each linked to the element by AppraisalElementCode. Edit rewrites each child collection by
 * deleting every row for the element and inserting what the entity carries, and Remove deletes
 * those children before the element. AssignAppraisalElementsToDepartment upserts one
 * DepartmentAppraisalElement header matched on six codes and, on update, replaces its detail rows.
 * All work goes through the injected repositories, and nothing is kept between calls.
 */
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;
using System.Linq;
using Domain.Appraisal.DomainModels;

namespace Domain.Appraisal.Services
{
    public class AppraisalElementDomainService : IAppraisalElementDomainService
    {
        private readonly IRepository<AppraisalElement> _repository;
        private readonly IRepository<AppraisalElementCategory> _appraisalElementCategoryRepository;
        private readonly IRepository<AppraisalElementSection> _appraisalElementSectionRepository;
        private readonly IRepository<AppraisalElementLevel> _appraisalElementlevelRepository;
        private readonly IRepository<AppraisalElementPosition> _appraisalElementPositionRepository;
        private readonly IRepository<AppraisalElementEmployee> _appraisalElementEmployeeRepository;
        private readonly IRepository<DepartmentAppraisalElement> _departmentAppraisalElementRepository;
        private readonly IRepository<DepartmentAppraisalElementDetail> _departmentAppraisalElementDetailRepository;
        /// <summary>
        /// The level repository is the last constructor parameter, apart from the other child
        /// repositories, so anything wiring this constructor by position must pass it last.
        /// </summary>
        public AppraisalElementDomainService(IRepository<AppraisalElement> repository, IRepository<AppraisalElementCategory> appraisalElementCategoryRepository, IRepository<AppraisalElementSection> appraisalElementSectionRepository, IRepository<AppraisalElementPosition> appraisalElementPositionRepository, IRepository<AppraisalElementEmployee> appraisalElementEmployeeRepository, IRepository<DepartmentAppraisalElement> departmentAppraisalElementRepository, IRepository<DepartmentAppraisalElementDetail> departmentAppraisalElementDetailRepository,IRepository<AppraisalElementLevel> appraisalElementlevelRepository)
        {
            _repository = repository;
            _appraisalElementCategoryRepository = appraisalElementCategoryRepository;
            _appraisalElementSectionRepository = appraisalElementSectionRepository;
            _appraisalElementPositionRepository = appraisalElementPositionRepository;
            _departmentAppraisalElementRepository = departmentAppraisalElementRepository;
            _departmentAppraisalElementDetailRepository = departmentAppraisalElementDetailRepository;
            _appraisalElementEmployeeRepository = appraisalElementEmployeeRepository;
            _appraisalElementlevelRepository = appraisalElementlevelRepository;
        }

        public void Add(AppraisalElement entity)
        {
            _repository.Insert(entity);
        }

        public void Edit(AppraisalElement entity)
        {
            _repository.Update(entity);
            // After the element itself is updated, each of the five child sets is cleared by
            // element code and refilled from the entity's matching collection. The entity must
            // therefore carry the complete wanted set of every kind, because any child missing
            // from its collection ends up deleted.
            _appraisalElementCategoryRepository.Delete(p => p.AppraisalElementCode  == entity.AppraisalElementCode);
            _appraisalElementCategoryRepository.Insert(entity.AppraisalElementCategories);
            _appraisalElementSectionRepository.Delete(p => p.AppraisalElementCode == entity.AppraisalElementCode);
            _appraisalElementSectionRepository.Insert(entity.AppraisalElementSections);
            _appraisalElementlevelRepository.Delete(p => p.AppraisalElementCode == entity.AppraisalElementCode);
            _appraisalElementlevelRepository.Insert(entity.AppraisalElementLevels);
            _appraisalElementPositionRepository.Delete(p => p.AppraisalElementCode == entity.AppraisalElementCode);
            _appraisalElementPositionRepository.Insert(entity.AppraisalElementPositions);
            _appraisalElementEmployeeRepository.Delete(p => p.AppraisalElementCode == entity.AppraisalElementCode);
            _appraisalElementEmployeeRepository.Insert(entity.AppraisalElementEmployees);
        }

        public void Remove(int id)
        {
            // All five child kinds are deleted first because they refer to the element by
            // AppraisalElementCode, the same int as id; the element row is deleted last.
            _appraisalElementCategoryRepository.Delete(p => p.AppraisalElementCode == id);
            _appraisalElementSectionRepository.Delete(p => p.AppraisalElementCode == id);
            _appraisalElementlevelRepository.Delete(p => p.AppraisalElementCode == id);
            _appraisalElementPositionRepository.Delete(p => p.AppraisalElementCode == id);
            _appraisalElementEmployeeRepository.Delete(p => p.AppraisalElementCode == id);
            _repository.Delete(id);
        }



        /// <summary>
        /// Upserts the element assignment for one combination of department, section, position,
        /// evaluation type, evaluation period and appraisal category.
        /// </summary>
        public void AssignAppraisalElementsToDepartment(DepartmentAppraisalElement deptAppraisalElement)
        {
            // The match needs all six codes to be equal. For example, the same department and
            // position with a different evaluation period finds no row, so a new assignment is
            // inserted and the existing one is left unchanged. If several rows match, the first is
            // used.
            DepartmentAppraisalElement currentDepartmentAppraisalElement = _departmentAppraisalElementRepository.GetAll().Where(p => 
                                                                            p.DepartmentCode == deptAppraisalElement.DepartmentCode
                                                                         && p.SectionCode == deptAppraisalElement.SectionCode
                                                                         && p.PositionCode == deptAppraisalElement.PositionCode
                                                                         && p.EvaluationTypeCode == deptAppraisalElement.EvaluationTypeCode
                                                                         && p.EvaluationPeriodCode == deptAppraisalElement.EvaluationPeriodCode
                                                                         && p.AppraisalCategoryCode == deptAppraisalElement.AppraisalCategoryCode
                                                                         ).FirstOrDefault();
            if (currentDepartmentAppraisalElement == null)
            {
                // A row being inserted has never been modified, so any modification audit values
                // sent by the caller are cleared first.
                deptAppraisalElement.ModifiedBy = null;
                deptAppraisalElement.ModificationDate = null;
                deptAppraisalElement.ModificationDateHijri = null;
                _departmentAppraisalElementRepository.Insert(deptAppraisalElement);
            }
            else
            {
                // The caller's object replaces the stored row, so the stored key and creation
                // audit values are copied onto it first. Without this copy, the update would not
                // carry the stored row's key and would drop who created the row and when.
                deptAppraisalElement.DepartmentAppraisalElementCode = currentDepartmentAppraisalElement.DepartmentAppraisalElementCode;
                deptAppraisalElement.CreatedBy = currentDepartmentAppraisalElement.CreatedBy;
                deptAppraisalElement.CreationDate = currentDepartmentAppraisalElement.CreationDate;
                deptAppraisalElement.CreationDateHijri = currentDepartmentAppraisalElement.CreationDateHijri;
                _departmentAppraisalElementRepository.Update(deptAppraisalElement);

                //Delete Current Department Appraisal Element Details
                _departmentAppraisalElementDetailRepository.Delete(p => p.DepartmentAppraisalElementCode == currentDepartmentAppraisalElement.DepartmentAppraisalElementCode);
               
                //Insert deptAppraisalElement.DepartmentAppraisalElementDetails
                _departmentAppraisalElementDetailRepository.Insert(deptAppraisalElement.DepartmentAppraisalElementDetails);
            }
        }
    }
}
