/*
 * Adds, edits and removes time attendance evaluation records through one repository. Records can
 * be handled one at a time by entity or id, or several at once by a list of codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace Domain.Appraisal.Services
{
    public class CalculateAttendancePointDomainService : ICalculateAttendancePointDomainService, IDomainService
    {
        private readonly IRepository<TimeAttendanceEvaluation> _repository;

        public CalculateAttendancePointDomainService(IRepository<TimeAttendanceEvaluation> repository)
        {
            _repository = repository;
        }


        public void Add(TimeAttendanceEvaluation entity)
        {
            _repository.Insert(entity);
        }

        public void Edit(TimeAttendanceEvaluation entity)
        {
            _repository.Update(entity);
        }

        public void Remove(int id)
        {
            _repository.Delete(id);
        }


        /// <summary>
        /// Deletes every evaluation whose TimeAttendanceEvaluationCode appears in idz. An empty
        /// list matches no row, so nothing is deleted, and codes with no stored row have no effect.
        /// </summary>
        public void RemoveRange(List<int> idz)
        {
            _repository.Delete(p => idz.Contains(p.TimeAttendanceEvaluationCode));
        }
    }
}
