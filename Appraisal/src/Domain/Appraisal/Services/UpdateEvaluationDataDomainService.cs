/*
 * Holds one EmployeeEvaluation repository and passes work to it. EditList sends a whole list of
 * evaluations to the repository's update, and Remove deletes a single evaluation by its key.
 */
using System.Collections.Generic;
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace Domain.Appraisal.Services
{

    /// <summary>
    /// خدمة دالة غئر معرفة لتنفيذ الوظائف الخاصة بكيان 
    /// 
    /// </summary>
    public class UpdateEvaluationDataDomainService : IUpdateEvaluationDataDomainService
    {
        private readonly IRepository<EmployeeEvaluation> _repository;

        public UpdateEvaluationDataDomainService(IRepository<EmployeeEvaluation> repository)
        {
            _repository = repository;
        }

        public void Edit(EmployeeEvaluation entity)
        {

        }

        /// <summary>
        /// The whole list goes to the repository in one call, not one call per evaluation.
        /// </summary>
        public void EditList(List<EmployeeEvaluation> entity)
        {
            _repository.Update(entity);
        }

        public void GetListCategory(int EmployeeEvaluationCode)
        {
            _repository.GetById(EmployeeEvaluationCode);
        }

        
        public void Remove(int id)
        {
            _repository.Delete(id);
        }
    }

}
