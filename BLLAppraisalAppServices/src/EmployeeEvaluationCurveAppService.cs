/*
 * Exposes employee evaluation curves and their detail rows as models, mapping entities with the
 * static AutoMapper Mapper. Reads go to the curve repository or to the domain service. Save and
 * Remove hand changes to the domain service and persist them with a unit-of-work Commit, whose
 * result they return.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Models.Appraisal;
using DALTATO.Utilities;
using DALTATOArchitectureBase.Domain.Repositories;

namespace BLL.Appraisal.AppServices
{
    public class EmployeeEvaluationCurveAppService : IEmployeeEvaluationCurveAppService
    {
        #region "Private members"

        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IEmployeeEvaluationCurveDomainService _employeeEvaluationCurveService;
        private readonly IRepository<EmployeeEvaluationCurve> _employeeEvaluationCurveRepository;
        private readonly IRepository<EmployeeEvaluationCurveDetails> _employeeEvaluationCurveDetailsRepository;
        private readonly IRepository<Employee> _employeeRepository;

        #endregion

        #region "Constructors"

        public EmployeeEvaluationCurveAppService(IAppraisalUoW appraisalUoW
        , IEmployeeEvaluationCurveDomainService employeeEvaluationCurveService
        , IRepository<EmployeeEvaluationCurve> employeeEvaluationCurveRepository
        , IRepository<EmployeeEvaluationCurveDetails> employeeEvaluationCurveDetailsRepository
        , IRepository<Employee> employeeRepository
            )
        {
            _appraisalUoW = appraisalUoW;
            _employeeEvaluationCurveService = employeeEvaluationCurveService;
            _employeeEvaluationCurveRepository = employeeEvaluationCurveRepository;
            _employeeEvaluationCurveDetailsRepository = employeeEvaluationCurveDetailsRepository;
            _employeeRepository = employeeRepository;

        }

        #endregion

        #region "Public methods"

        public IList<EmployeeEvaluationCurveModel> GetAllEmployeeEvaluationCurve()
        {
            // Loads every curve into memory before mapping.
            return Mapper.Map<IList<EmployeeEvaluationCurve>, IList<EmployeeEvaluationCurveModel>>(_employeeEvaluationCurveRepository.GetAll().ToList());
        }


        public EmployeeEvaluationCurveModel GetById(int id)
        {
            return Mapper.Map<EmployeeEvaluationCurve, EmployeeEvaluationCurveModel>(_employeeEvaluationCurveRepository.GetById(id));
        }

        /// <summary>
        /// The domain service finds the curve by type, period and curve code, and its entity is
        /// mapped as returned.
        /// </summary>
        public EmployeeEvaluationCurveModel GetEmployeeEvaluationCurve(int evaluationTypeCode, int evaluationPeriodCode, int curveCode)
        {
            return Mapper.Map<EmployeeEvaluationCurve, EmployeeEvaluationCurveModel>(_employeeEvaluationCurveService.GetEmployeeEvaluationCurve(evaluationTypeCode, evaluationPeriodCode, curveCode));
        }

        public IList<EmployeeEvaluationCurveDetailsModel> GetEmployeeEvaluationCurveDetails(int employeeEvaluationCurveCode)
        {
            // Details of one curve, chosen by its code, are fetched by the domain service and
            // mapped as a list.
            var employeeEvaluationCurveDetails = _employeeEvaluationCurveService.GetEmployeeEvaluationCurveDetails(employeeEvaluationCurveCode);
            return Mapper.Map<IList<EmployeeEvaluationCurveDetails>, IList<EmployeeEvaluationCurveDetailsModel>>(employeeEvaluationCurveDetails);
        }

        /// <summary>
        /// حذف التوزيع
        /// </summary>
        public int Remove(int id)
        {
            // The removal takes effect only with the Commit below, whose result is returned.
            _employeeEvaluationCurveService.Remove(id);
            return _appraisalUoW.Commit();
        }

        /// <summary>
        /// حفظ التوزيع
        /// </summary>
        public int Save(EmployeeEvaluationCurveModel model)
        {
            EmployeeEvaluationCurve entity = Mapper.Map<EmployeeEvaluationCurveModel, EmployeeEvaluationCurve>(model);

            // A model that carries an EmployeeEvaluationCurveCode is treated as an update, and one
            // without it as a new curve.
            if (model.EmployeeEvaluationCurveCode.HasValue)
                _employeeEvaluationCurveService.Edit(entity);
            else
                _employeeEvaluationCurveService.Add(entity);


            int result = _appraisalUoW.Commit();
            // The code is copied back after Commit, so the caller's model ends with the code the
            // entity holds once saved.
            model.EmployeeEvaluationCurveCode = entity.EmployeeEvaluationCurveCode;

            return result;

        }
        #endregion

    }
}
