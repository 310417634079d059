/*
 * Stores annual work incentive results in batches through one repository. AddRange inserts a list
 * and Edit updates a list. RemoveRange deletes by the evaluation type, period and curve codes that
 * identify a batch.
 */
using System.Collections.Generic;
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace Domain.Appraisal.Services
{
    public class CalcAnnualWorkIncentiveDomainService : ICalcAnnualWorkIncentiveDomainService, IDomainService
    {
        private readonly IRepository<CalcAnnualWorkIncentive> _repository;

        public CalcAnnualWorkIncentiveDomainService(IRepository<CalcAnnualWorkIncentive> repository)
        {
            _repository = repository;
        }


        public void AddRange(List<CalcAnnualWorkIncentive> entity)
        {
            _repository.Insert(entity);
        }


        public void Edit(List<CalcAnnualWorkIncentive> entity)
        {
            _repository.Update(entity);
        }


        /// <summary>
        /// A row is deleted only when all three codes match, so removing (1, 4, 2) leaves rows for
        /// (1, 4, 3). Calling this and then AddRange replaces one batch.
        /// </summary>
        public void RemoveRange(int evaluationTypeCode, int evaluationPeriodCode, int curveCode)
        {
            _repository.Delete(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode && p.CurveCode == curveCode);
        }
    }
}
