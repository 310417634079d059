/*
 * Persists appraisal categories and two kinds of child rows through three injected repositories.
 * Add inserts only the category. Edit and Remove also handle the category's type rows, which are
 * linked by AppraisalCategoryCode: Edit rewrites them and Remove deletes them before the category
 * itself. SaveRange replaces a department's whole set of category-department rows in one
 * delete-then-insert pass.
 */
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;
using System.Collections.Generic;
using Domain.Appraisal.DomainModels;

namespace Domain.Appraisal.Services
{
    public class AppraisalCategoryDomainService : IAppraisalCategoryDomainService
    {
        private readonly IRepository<AppraisalCategory> _repository;
        private readonly IRepository<AppraisalCategoryType> _appraisalCategoryTypeRepository;
        private readonly IRepository<AppraisalCategoryDepartment> _appraisalCategoryDepartmentRepository;

        public AppraisalCategoryDomainService(IRepository<AppraisalCategory> repository, IRepository<AppraisalCategoryType> appraisalCategoryTypeRepository, IRepository<AppraisalCategoryDepartment> appraisalCategoryDepartmentRepository)
        {
            _repository = repository;
            _appraisalCategoryTypeRepository = appraisalCategoryTypeRepository;
            _appraisalCategoryDepartmentRepository = appraisalCategoryDepartmentRepository;
        }

        public void Add(AppraisalCategory entity)
        {
            _repository.Insert(entity);
        }

        public void Edit(AppraisalCategory entity)
        {
            // Updates the category, then replaces its type rows wholesale: every type row with
            // this code is deleted and entity.AppraisalCategoryTypes is inserted, so a type left
            // out of that collection is gone after the call.
            _repository.Update(entity);
            _appraisalCategoryTypeRepository.Delete(p => p.AppraisalCategoryCode == entity.AppraisalCategoryCode);
            _appraisalCategoryTypeRepository.Insert(entity.AppraisalCategoryTypes);
        }

        public void Remove(int id)
        {
            // Type rows are deleted before the category because they refer to it through
            // AppraisalCategoryCode, which here is the same int as id.
            _appraisalCategoryTypeRepository.Delete(p => p.AppraisalCategoryCode == id);
            _repository.Delete(id);
        }

        public void SaveRange(List<AppraisalCategoryDepartment> lstAppraisalCategoryDepartment)
        {
            // The department code comes from the first item only, so every item must share it. An
            // empty list throws ArgumentOutOfRangeException here, before anything is deleted.
            string departmentCode = lstAppraisalCategoryDepartment[0].DepartmentCode;
            _appraisalCategoryDepartmentRepository.Delete(p => p.DepartmentCode == departmentCode);
            _appraisalCategoryDepartmentRepository.Insert(lstAppraisalCategoryDepartment);
        }
    }
}
