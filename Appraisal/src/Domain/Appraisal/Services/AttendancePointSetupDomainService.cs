/*
 * Saves an attendance point setup together with five kinds of child rule rows: vacation, time
 * permission, penalty, missing fingerprint and short-and-late. Each kind is held in its own
 * repository. Add hands the whole setup to the setup repository alone, and Remove deletes by id
 * through that same repository. Edit updates the setup row and then replaces every child
 * collection wholesale.
 */
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace Domain.Appraisal.Services
{
    public class AttendancePointSetupDomainService : IAttendancePointSetupDomainService, IDomainService
    {
        private readonly IRepository<AttendancePointSetup> _repository;
        private readonly IRepository<AttendancePointVacation> _pointVacationRepository;
        private readonly IRepository<AttendancePointTimePermission> _pointTimePermissionRepository;
        private readonly IRepository<AttendancePointPenalty> _pointPenaltyRepository;
        private readonly IRepository<AttendancePointMissingFingerprint> _pointMissingFingerprintRepository;
        private readonly IRepository<AttendancePointShortAndLate> _pointShortAndLateRepository;
        /// <summary>
        /// All six repositories are injected, but the five child repositories are used only by
        /// Edit.
        /// </summary>
        public AttendancePointSetupDomainService(IRepository<AttendancePointSetup> repository, IRepository<AttendancePointVacation> pointVacationRepository, IRepository<AttendancePointTimePermission> pointTimePermissionRepository, IRepository<AttendancePointPenalty> pointPenaltyRepository, IRepository<AttendancePointMissingFingerprint> pointMissingFingerprintRepository, IRepository<AttendancePointShortAndLate> pointShortAndLateRepository)
        {
            _repository = repository;
            _pointVacationRepository = pointVacationRepository;
            _pointTimePermissionRepository = pointTimePermissionRepository;
            _pointPenaltyRepository = pointPenaltyRepository;
            _pointMissingFingerprintRepository = pointMissingFingerprintRepository;
            _pointShortAndLateRepository = pointShortAndLateRepository;
        }
        public void Add(AttendancePointSetup entity)
        {
            _repository.Insert(entity);
        }

        /// <summary>
        /// Edit replaces children rather than merging them. For each kind it deletes the stored
        /// rows whose AttendancePointSetupCode equals the entity's, then inserts the collection
        /// carried on the entity. If a setup had three penalty rows and the edited entity carries
        /// one, the three are deleted and the one is inserted. An empty collection leaves no rows
        /// of that kind.
        /// </summary>
        public void Edit(AttendancePointSetup entity)
        {
            _repository.Update(entity);
            // Delete must come before Insert for each kind. The predicate matches by setup code
            // alone, so rows inserted first would be swept away with the old ones.
            _pointVacationRepository.Delete(p => p.AttendancePointSetupCode == entity.AttendancePointSetupCode);
            _pointVacationRepository.Insert(entity.AttendancePointVacations);

            _pointTimePermissionRepository.Delete(p => p.AttendancePointSetupCode == entity.AttendancePointSetupCode);
            _pointTimePermissionRepository.Insert(entity.AttendancePointTimePermissions);

            _pointPenaltyRepository.Delete(p => p.AttendancePointSetupCode == entity.AttendancePointSetupCode);
            _pointPenaltyRepository.Insert(entity.AttendancePointPenalties);

            _pointMissingFingerprintRepository.Delete(p => p.AttendancePointSetupCode == entity.AttendancePointSetupCode);
            _pointMissingFingerprintRepository.Insert(entity.AttendancePointMissingFingerprints);

            _pointShortAndLateRepository.Delete(p => p.AttendancePointSetupCode == entity.AttendancePointSetupCode);
            _pointShortAndLateRepository.Insert(entity.AttendancePointShortAndLate);
        }

        public void Remove(int id)
        {
            _repository.Delete(id);
        }
    }
}
