/*
 * Manages evaluation types together with the rows that hang off them: categories, employees,
 * setup, repeat dates, allowed evaluators, category elements, and evaluation periods with their
 * months. Edit operations replace child collections by deleting every stored row for the parent
 * key and inserting the collection carried on the entity. Removal clears each dependent table by
 * the type or period code before deleting the parent row. Period operations are exposed on their
 * own and are reused by Remove.
 */
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;
using System.Collections.Generic;
using System.Linq;

namespace Domain.Appraisal.Services
{
    public class EvaluationTypeDomainService : IEvaluationTypeDomainService
    {
        private readonly IRepository<EvaluationType> _repository;
        private readonly IRepository<EvaluationTypeCategory> _evaluationTypeCategoryRepository;
        private readonly IRepository<EvaluationTypeEmployee> _evaluationTypeEmployeeRepository;
        private readonly IRepository<EvaluationPeriod> _evaluationPeriodRepository;
        private readonly IRepository<EvaluationPeriodMonth> _evaluationPeriodMonthRepository;
        private readonly IRepository<EvaluationRepeatDates> _evaluationRepeatDatesRepository;
        private readonly IRepository<EvaluationTypeAllowedEvaluate> _evaluationAllowedEvaluateRepository;
        private readonly IRepository<EvaluationTypeCategoryElement> _evaluationTypeCategoryRepositoryElement;
        private readonly IRepository<EvaluationTypeSetup> _evaluationTypeSetupRepository;

        public EvaluationTypeDomainService(IRepository<EvaluationType> repository,
            IRepository<EvaluationTypeCategory> evaluationTypeCategoryRepository, IRepository<EvaluationTypeEmployee> evaluationTypeEmployeeRepository,
            IRepository<EvaluationPeriod> evaluationPeriodRepository, IRepository<EvaluationPeriodMonth> evaluationPeriodMonthRepository, IRepository<EvaluationTypeSetup> evaluationTypeSetupRepository, IRepository<EvaluationRepeatDates> evaluationRepeatDatesRepository, IRepository<EvaluationTypeAllowedEvaluate> evaluationAllowedEvaluateRepository, IRepository<EvaluationTypeCategoryElement> evaluationTypeCategoryRepositoryElement)
        {
            _repository = repository;
            _evaluationTypeCategoryRepository = evaluationTypeCategoryRepository;
            _evaluationTypeEmployeeRepository = evaluationTypeEmployeeRepository;
            _evaluationPeriodRepository = evaluationPeriodRepository;
            _evaluationPeriodMonthRepository = evaluationPeriodMonthRepository;
            _evaluationTypeSetupRepository = evaluationTypeSetupRepository;
            _evaluationRepeatDatesRepository = evaluationRepeatDatesRepository;
            _evaluationAllowedEvaluateRepository = evaluationAllowedEvaluateRepository;
            _evaluationTypeCategoryRepositoryElement = evaluationTypeCategoryRepositoryElement;
        }

        public void Add(EvaluationType entity)
        {
            _repository.Insert(entity);
        }
        /// <summary>
        /// The type row is updated first. Its categories, employees and setup are then rebuilt from
        /// the entity, so any child missing from entity.EvaluationTypeCategories,
        /// EvaluationTypeEmployees or EvaluationTypeSetup ends up deleted. Repeat dates, allowed
        /// evaluators, category elements and periods are not touched here.
        /// </summary>
        public void Edit(EvaluationType entity)
        {
            _repository.Update(entity);

            _evaluationTypeCategoryRepository.Delete(p => p.EvaluationTypeCode == entity.EvaluationTypeCode);
            _evaluationTypeCategoryRepository.Insert(entity.EvaluationTypeCategories);

            _evaluationTypeEmployeeRepository.Delete(p => p.EvaluationTypeCode == entity.EvaluationTypeCode);
            _evaluationTypeEmployeeRepository.Insert(entity.EvaluationTypeEmployees);

            _evaluationTypeSetupRepository.Delete(p => p.EvaluationTypeCode == entity.EvaluationTypeCode);
            _evaluationTypeSetupRepository.Insert(entity.EvaluationTypeSetup);
        }

        /// <summary>
        /// Month rows are deleted before their periods, for every period code in idz. An empty list
        /// matches nothing.
        /// </summary>
        public void RemoveEvaluationPeriodRange(List<int> idz)
        {

            _evaluationPeriodMonthRepository.Delete(p => idz.Contains(p.EvaluationPeriodCode));
            _evaluationPeriodRepository.Delete(p => idz.Contains(p.EvaluationPeriodCode));

        }

        /// <summary>
        /// Dependents are removed before the type itself, and the type row is deleted last. Each
        /// period is removed together with its months, then the type's repeat dates, categories,
        /// employees, setup, allowed evaluators and category elements are deleted by type code.
        /// </summary>
        public void Remove(int id)
        {
            // ToList reads the period codes before any delete starts, so the loop does not query a
            // table it is changing.
            foreach (var item in _evaluationPeriodRepository.GetAll().Where(p => p.EvaluationTypeCode == id).Select(p => p.EvaluationPeriodCode).ToList())
            {
                RemoveEvaluationPeriod(item);
            }
            _evaluationRepeatDatesRepository.Delete(p => p.EvaluationTypeCode == id);
            _evaluationTypeCategoryRepository.Delete(p => p.EvaluationTypeCode == id);
            _evaluationTypeEmployeeRepository.Delete(p => p.EvaluationTypeCode == id);
            _evaluationTypeSetupRepository.Delete(p => p.EvaluationTypeCode == id);
            _evaluationAllowedEvaluateRepository.Delete(p => p.EvaluationTypeCode == id);
            _evaluationTypeCategoryRepositoryElement.Delete(p => p.EvaluationTypeCode == id);
            _repository.Delete(id);

        }





        public void AddEvaluationPeriod(EvaluationPeriod entity)
        {
            _evaluationPeriodRepository.Insert(entity);
        }
        public void AddRangeEvaluationPeriod(IEnumerable<EvaluationPeriod> entity)
        {
            _evaluationPeriodRepository.Insert(entity);
        }
        /// <summary>
        /// The months are rebuilt the same way as in Edit: every stored month for the period is
        /// deleted, then entity.EvaluationPeriodMonths is inserted.
        /// </summary>
        public void EditEvaluationPeriod(EvaluationPeriod entity)
        {
            _evaluationPeriodRepository.Update(entity);
            _evaluationPeriodMonthRepository.Delete(p => p.EvaluationPeriodCode == entity.EvaluationPeriodCode);
            _evaluationPeriodMonthRepository.Insert(entity.EvaluationPeriodMonths);

        }
        /// <summary>
        /// Deletes the months first and then the period row with that key.
        /// </summary>
        public void RemoveEvaluationPeriod(int evaluationPeriodCode)
        {
            _evaluationPeriodMonthRepository.Delete(p => p.EvaluationPeriodCode == evaluationPeriodCode);
            _evaluationPeriodRepository.Delete(evaluationPeriodCode);
        }


    }
}
