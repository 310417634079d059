/*
 * Inserts evaluation repeat dates in bulk and deletes them by a list of codes, all through one
 * repository.
 */
using System.Collections.Generic;
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace Domain.Appraisal.Services
{
    public class EvaluationRepeatDatesDomainService : IEvaluationRepeatDatesDomainService, IDomainService
    {
        private readonly IRepository<EvaluationRepeatDates> _repository;

        public EvaluationRepeatDatesDomainService(IRepository<EvaluationRepeatDates> repository)
        {
            _repository = repository;
        }


        public void Add(IEnumerable<EvaluationRepeatDates> entity)
        {
            _repository.Insert(entity);
        }


        /// <summary>
        /// Deletes rows whose EvaluationRepeatDateCode is in idz. With an empty list nothing
        /// matches, so nothing is removed.
        /// </summary>
        public void RemoveRange(List<int> idz)
        {
            _repository.Delete(p => idz.Contains(p.EvaluationRepeatDateCode));
        }
    }
}
