/*
 * Maintains an evaluation type employee element with two kinds of child rows, ordinary details and
 * final details, each in its own repository. Edit clears both kinds and re-inserts just one,
 * chosen by ApprovedByTypeCode. AddElementFinalDetail and EditElementFinalDetail update the
 * element and work on final details only, by plain insert or by insert-or-update.
 */
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace Domain.Appraisal.Services
{
    public class EvaluationTypeEmployeeElementDomainService : IEvaluationTypeEmployeeElementDomainService, IDomainService
    {
        private readonly IRepository<EvaluationTypeEmployeeElement> _repository;
        /// <summary>
        /// These two fields hold the employee element detail and final detail repositories,
        /// whatever their names suggest.
        /// </summary>
        private readonly IRepository<EvaluationTypeEmployeeElementDetail> _evaluationTypeElementCategoryDetailRepository;
        private readonly IRepository<EvaluationTypeEmployeeElementFinalDetail> _evaluationTypeElementCategoryFinalDetailRepository;
        public EvaluationTypeEmployeeElementDomainService(IRepository<EvaluationTypeEmployeeElement> repository, IRepository<EvaluationTypeEmployeeElementDetail> evaluationTypeElementCategoryDetailRepository, IRepository<EvaluationTypeEmployeeElementFinalDetail> evaluationTypeElementCategoryFinalDetailRepository)
        {
            _repository = repository;
            _evaluationTypeElementCategoryDetailRepository = evaluationTypeElementCategoryDetailRepository;
            _evaluationTypeElementCategoryFinalDetailRepository = evaluationTypeElementCategoryFinalDetailRepository;
        }

        public void Add(EvaluationTypeEmployeeElement entity)
        {
            _repository.Insert(entity);
        }

        /// <summary>
        /// Both child tables are emptied for this element before either is refilled, so after Edit
        /// the element keeps rows of at most one kind. With ApprovedByTypeCode 1, final details are
        /// inserted and ordinary details stay empty. With any other value, say 2, the reverse
        /// holds.
        /// </summary>
        public void Edit(EvaluationTypeEmployeeElement entity)
        {
            _repository.Update(entity);
            _evaluationTypeElementCategoryFinalDetailRepository.Delete(p => p.EvaluationTypeEmployeeElementCode == entity.EvaluationTypeEmployeeElementCode);
            _evaluationTypeElementCategoryDetailRepository.Delete(p => p.EvaluationTypeEmployeeElementCode == entity.EvaluationTypeEmployeeElementCode);
            if (entity.ApprovedByTypeCode == 1)
            {
                _evaluationTypeElementCategoryFinalDetailRepository.Insert(entity.EvaluationTypeEmployeeElementFinalDetails);
            }
            else
            {
                _evaluationTypeElementCategoryDetailRepository.Insert(entity.EvaluationTypeEmployeeElementDetails);
            }
        }

        public void Remove(int id)
        {
            _repository.Delete(id);
        }

        public void AddElementFinalDetail(EvaluationTypeEmployeeElement entity)
        {
            _repository.Update(entity);
            _evaluationTypeElementCategoryFinalDetailRepository.Insert(entity.EvaluationTypeEmployeeElementFinalDetails);
        }

        /// <summary>
        /// Nothing is deleted here. Stored final details are updated or added through
        /// InsertOrUpdate, and stored rows absent from the list remain. AddElementFinalDetail, by
        /// contrast, inserts the whole list.
        /// </summary>
        public void EditElementFinalDetail(EvaluationTypeEmployeeElement entity)
        {
            _repository.Update(entity);
            _evaluationTypeElementCategoryFinalDetailRepository.InsertOrUpdate(entity.EvaluationTypeEmployeeElementFinalDetails);
        }
    }
}
