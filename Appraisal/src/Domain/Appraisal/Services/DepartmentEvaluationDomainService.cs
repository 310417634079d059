/*
 * Stores department evaluations and their category rows, which are tied to a parent evaluation
 * through DepartmentEvaluationCode. Edit replaces the parent's category set by deleting and
 * re-inserting it, and Remove clears the categories before deleting the parent. SaveRange swaps
 * one evaluation's whole category set for the list it is given.
 */
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;
using System.Collections.Generic;
using Domain.Appraisal.DomainModels;

namespace Domain.Appraisal.Services
{
    public class DepartmentEvaluationDomainService : IDepartmentEvaluationDomainService
    {
        private readonly IRepository<DepartmentEvaluation> _repository;
        private readonly IRepository<DepartmentEvaluationCategory> _departmentEvaluationCategoryRepository;

        public DepartmentEvaluationDomainService(IRepository<DepartmentEvaluation> repository, IRepository<DepartmentEvaluationCategory> departmentEvaluationCategoryRepository)
        {
            _repository = repository;
            _departmentEvaluationCategoryRepository = departmentEvaluationCategoryRepository;
        }

        public void Add(DepartmentEvaluation entity)
        {
            _repository.Insert(entity);
        }

        public void Edit(DepartmentEvaluation entity)
        {
            // Updates the evaluation, then swaps its category rows for
            // entity.DepartmentEvaluationCategories, so any category absent from that collection
            // is dropped.
            _repository.Update(entity);
            _departmentEvaluationCategoryRepository.Delete(p => p.DepartmentEvaluationCode == entity.DepartmentEvaluationCode);
            _departmentEvaluationCategoryRepository.Insert(entity.DepartmentEvaluationCategories);
        }

        public void Remove(int id)
        {
            // Categories are deleted before the evaluation they refer to, matched on
            // DepartmentEvaluationCode equal to id.
            _departmentEvaluationCategoryRepository.Delete(p => p.DepartmentEvaluationCode == id);
            _repository.Delete(id);
        }

        public void SaveRange(List<DepartmentEvaluationCategory> lstDepartmentEvaluationCategory)
        {
            // Only the first item's code selects the rows to delete, so all items must belong to
            // the same evaluation. An empty list throws ArgumentOutOfRangeException here, before
            // any delete.
            int departmentEvaluationCode = lstDepartmentEvaluationCategory[0].DepartmentEvaluationCode;
            _departmentEvaluationCategoryRepository.Delete(p => p.DepartmentEvaluationCode == departmentEvaluationCode);
            _departmentEvaluationCategoryRepository.Insert(lstDepartmentEvaluationCategory);
        }
    }
}
