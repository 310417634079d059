/*
 * Stores calculated annual increase rows in batches through one repository. AddRange inserts a
 * list and Edit updates a list. RemoveRange clears the rows that share an evaluation type, period
 * and curve.
 */
using System.Collections.Generic;
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace Domain.Appraisal.Services
{
    public class CalculatorAnnualIncreaseDomainService : ICalculatorAnnualIncreaseDomainService, IDomainService
    {
        private readonly IRepository<CalculatingAnnualIncrease> _repository;

        public CalculatorAnnualIncreaseDomainService(IRepository<CalculatingAnnualIncrease> repository)
        {
            _repository = repository;
        }


        public void AddRange(List<CalculatingAnnualIncrease> entity)
        {
            _repository.Insert(entity);
        }


        public void Edit(List<CalculatingAnnualIncrease> entity)
        {
            _repository.Update(entity);
        }


        /// <summary>
        /// The three codes must all match together, so rows that share the type and period but
        /// belong to another curve are kept. Running this and then AddRange recomputes one batch
        /// without touching the others.
        /// </summary>
        public void RemoveRange(int evaluationTypeCode, int evaluationPeriodCode, int curveCode)
        {
            _repository.Delete(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode && p.CurveCode == curveCode);
        }
        
    }
}
