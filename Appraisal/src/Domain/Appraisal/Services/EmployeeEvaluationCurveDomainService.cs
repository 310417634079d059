/*
 * Manages an employee evaluation curve and its detail rows, which sit in their own repository and
 * point back to the curve through EmployeeEvaluationCurveCode. Edit saves the header and upserts
 * its details one by one, while EditEvaluationCurveDetail updates a single detail. The two getters
 * first find a curve by its type, period and curve codes, then read its details by that curve's
 * code.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace Domain.Appraisal.Services
{
    public class EmployeeEvaluationCurveDomainService : IEmployeeEvaluationCurveDomainService, IDomainService
    {
        private readonly IRepository<EmployeeEvaluationCurve> _repository;
        private readonly IRepository<EmployeeEvaluationCurveDetails> _repositoryEvaluationCurveDetails;

        public EmployeeEvaluationCurveDomainService(IRepository<EmployeeEvaluationCurve> repository, IRepository<EmployeeEvaluationCurveDetails> repositoryEvaluationCurveDetails)
        {
            _repository = repository;
            _repositoryEvaluationCurveDetails = repositoryEvaluationCurveDetails;
        }

        public void Add(EmployeeEvaluationCurve entity)
        {
            _repository.Insert(entity);
        }


        /// <summary>
        /// Details are merged here, not deleted and reinserted. A detail with code 12 is updated in
        /// place, and one with code 0, not yet saved, is inserted. Stored details that are missing
        /// from the entity's list are left as they are.
        /// </summary>
        public void Edit(EmployeeEvaluationCurve entity)
        {
            _repository.Update(entity);
            foreach (var evaluationCurveDetails in entity.EmployeeEvaluationCurveDetails)
            {
                if (evaluationCurveDetails.EmployeeEvaluationCurveDetailCode > 0)
                {
                    _repositoryEvaluationCurveDetails.Update(evaluationCurveDetails);
                }
                else
                {
                    _repositoryEvaluationCurveDetails.Insert(evaluationCurveDetails);
                }
            }
        }


        public void EditEvaluationCurveDetail(EmployeeEvaluationCurveDetails entity)
        {
            _repositoryEvaluationCurveDetails.Update(entity);
        }


        /// <summary>
        /// Looks up a curve by the same type, period and curve triple used by the incentive and
        /// increase batches. No ordering is applied, so if several curves matched, which one comes
        /// back is not fixed here.
        /// </summary>
        public EmployeeEvaluationCurve GetEmployeeEvaluationCurve(int evaluationTypeCode, int evaluationPeriodCode, int curveCode)
        {
            return _repository.FirstOrDefault(x => x.EvaluationTypeCode == evaluationTypeCode && x.EvaluationPeriodCode == evaluationPeriodCode && x.CurveCode == curveCode);
        }


        /// <summary>
        /// The filter runs on what GetAll returns, and ToList materialises the result. The method
        /// gives an empty list when the curve has no details.
        /// </summary>
        public IList<EmployeeEvaluationCurveDetails> GetEmployeeEvaluationCurveDetails(int employeeEvaluationCurveCode)
        {
            return _repositoryEvaluationCurveDetails.GetAll().Where(x => x.EmployeeEvaluationCurveCode == employeeEvaluationCurveCode).ToList();
        }


        public void Remove(int id)
        {
            _repository.Delete(id);
        }
    }
}
