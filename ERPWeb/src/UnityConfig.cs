/*
 * Builds Unity dependency-injection containers for the MVC application, mapping service and
 * repository interfaces to the classes Unity creates when a controller or another service asks for
 * them. Each of the three public entry points creates a fresh container, runs a chosen set of the
 * private Register helpers on it, and installs it as MVC's global DependencyResolver. Only the
 * parameterless RegisterComponents also stores the container in Container and returns it. Helpers
 * that take a connection string bind their data context class to that string with a hierarchical
 * lifetime. Every other mapping has no lifetime manager, so Unity builds a new instance on each
 * resolve. Registration order matters only where the same type is mapped twice, and then the later
 * mapping wins; resolution itself happens later, when MVC asks the resolver.
 */
using BLL.Appraisal;
using BLL.Appraisal.AppServices;
using BLL.Archive;
using BLL.Archive.Repositories;
using BLL.Archive.Services;
using BLL.Housing;
using BLL.Housing.Repositories;
using BLL.Housing.Services;
using BLL.Recruitment;
using BLL.Recruitment.Repositories;
using BLL.Recruitment.Services;
using DAL.Appraisal;
using DAL.Archive;
using DAL.Archive.Repositories;
using DAL.Housing;
using DAL.Housing.Repositories;
using DAL.Recruitment;
using DAL.Recruitment.Repositories;
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using ERPWeb.Areas.Appraisal.IServices;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Areas.AdminComm.Services;
using ERPWeb.Areas.Appraisal.Services;
using ERPWeb.Areas.Archive;
using ERPWeb.Areas.Attendance.IServices;
using ERPWeb.Areas.Attendance.Services;
using ERPWeb.Areas.Budget;
using ERPWeb.Areas.BasicData;
using ERPWeb.Areas.WFAcademic;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Areas.Inventory.Services;
using ERPWeb.Areas.Meeting;
using ERPWeb.Areas.PUR.IServices;
using ERPWeb.Areas.PUR.Services;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Areas.GenerlLedger.Services;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Areas.PMS.Services;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Areas.Recruitment.Services;
using ERPWeb.Areas.Training.IServices;
using ERPWeb.Areas.Training.Services;
using ERPWeb.Areas.Personal.Services;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Areas.Payroll.IServices;
using ERPWeb.Areas.Payroll.Services;
using ERPWeb.Areas.SAL.IServices;
using ERPWeb.Areas.SAL.Services;
using ERPWeb.Areas.Survey;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Hubs;
using ERPWeb.IntegrationService;
using Microsoft.AspNet.SignalR;
using DALTATO.Integration;
using System.Web.Mvc;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Mvc5;
using Unity.RegistrationByConvention;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace ERPWeb
{
    /// <summary>
    /// Static holder whose only state is the Container property. Each entry point builds its own
    /// container, and whichever entry point runs last decides the resolver MVC uses.
    /// </summary>
    public static class UnityConfig
    {
        /// <summary>
        /// Only the parameterless RegisterComponents sets this. After the other two entry points it
        /// still holds null, or whatever container an earlier call stored. Code outside this class
        /// can read it to resolve types directly but cannot replace it.
        /// </summary>
        public static IUnityContainer Container
        {
            get; private set;
        }
        /// <summary>
        /// Builds a container with only the recruitment BLL/DAL mappings and a RecruitmentEntities
        /// context bound to connectionString. A controller that needs an API service or a service
        /// from another area cannot be resolved through this container, because none of those
        /// helpers run here.
        /// </summary>
        public static void RegisterOnlineRecruitment(string connectionString)
        {
            var container = new UnityContainer();

            RegisterRecruitmentComponents(container, connectionString);


            // SetResolver replaces MVC's process-wide resolver. Calling this after another entry
            // point therefore drops that container from MVC resolution.
            DependencyResolver.SetResolver(new UnityDependencyResolver(container));


        }
        /// <summary>
        /// Registers the set that needs no connection string: the integration manager, the
        /// WorkFlow, Inventory, PUR, GenerlLedger, SAL and Personal API services, and ChatHub. No
        /// data context is registered, so nothing resolved from this container gets a context from
        /// Unity.
        /// </summary>
        public static UnityContainer RegisterComponents()
        {
            UnityContainer container = new UnityContainer();

            // Each helper maps different interfaces, so reordering these calls does not change
            // what resolves.
            RegisterIntegrationManagerComponents(container);
            RegisterWorkFlowComponents(container);
            RegisterInventoryComponents(container);
            RegisterApiPURComponents(container);
            RegisterApiGenerlLedgerComponents(container);
            RegisterApiSALComponents(container);
            RegisterPersonalApiComponents(container);



            // The resolver and Container refer to the same container object. Types registered on
            // it after this method returns can therefore also be resolved through MVC.
            DependencyResolver.SetResolver(new UnityDependencyResolver(container));

            Container = container;

            // Returning the container lets the caller add more registrations to it after this
            // method.
            return container;

        }

        /// <summary>
        /// Registers every area. The four helpers that take connectionString each bind their own
        /// context class: RecruitmentEntities, HousingEntities, ArchiveEntities and
        /// AppraisalContext. The remaining helpers map API and integration services. Unlike the
        /// parameterless overload, this one neither assigns Container nor returns the container, so
        /// afterwards MVC's DependencyResolver is the only handle to it.
        /// </summary>
        public static void RegisterComponents(string connectionString)
        {
            UnityContainer container = new UnityContainer();

            // All four context constructors receive the identical connectionString value.
            RegisterRecruitmentComponents(container, connectionString);
            RegisterHousingComponents(container, connectionString);
            RegisterArchiveComponents(container, connectionString);
            RegisterAppraisalComponents(container, connectionString);
            // RegisterBudgetComponents, RegisterBasicDataComponents and
            // RegisterAttendanceComponents map IIntegrationManager to IntegrationManager again.
            // Each repeat replaces the mapping with an identical one, so the result is unchanged.
            RegisterIntegrationManagerComponents(container);
            RegisterBudgetComponents(container);
            RegisterBasicDataComponents(container);
            RegisterAttendanceComponents(container);
            RegisterInventoryComponents(container);
            RegisterWorkFlowComponents(container);
            RegisterSurveyComponents(container);
            RegisterWorkFlowAcademicComponents(container);
            RegisterEmpArchiveComponents(container);
            RegisterMeetingComponents(container);
            RegisterApiGenerlLedgerComponents(container);
            RegisterApiPURComponents(container);
            RegisterApiSALComponents(container);
            RegisterApiPMSComponents(container);
            RegisterApiRecruitmentComponents(container);
            RegisterTrainingApiComponents(container);
            RegisterPersonalApiComponents(container);
            RegisterPayrollApiComponents(container);
            RegisterApiAdminCommComponents(container);
            RegisterCommonComponents(container);



            // Becomes MVC's process-wide resolver and replaces any resolver set by an earlier
            // entry point.
            DependencyResolver.SetResolver(new UnityDependencyResolver(container));
      
        }

   
        
        /// <summary>
        /// Maps each recruitment service interface to a BLL implementation and each repository
        /// interface to a DAL implementation, mostly in service/repository pairs.
        /// RecruitmentEntities is bound to connectionString. Every mapping except the context is
        /// transient.
        /// </summary>
        private static void RegisterRecruitmentComponents(IUnityContainer container, string connectionString)
        {
            // The unit of work is transient, so each resolve gets a new one. Within one container,
            // any of these classes that takes RecruitmentEntities as a constructor dependency
            // receives the single context instance that container holds.
            container.RegisterType<IRecruitmentUoW, RecruitmentUoW>();

            // Mapping the concrete type to itself lets a lifetime and a constructor be attached.
            // HierarchicalLifetimeManager keeps one instance per container; a child container gets
            // its own instance and disposes it along with itself. InjectionConstructor makes Unity
            // call the constructor taking one string and pass connectionString, instead of picking
            // the constructor with the most parameters.
            container.RegisterType<RecruitmentEntities, RecruitmentEntities>(new HierarchicalLifetimeManager(), new InjectionConstructor(connectionString));



            // These names are written in full, so each binds to the BLL or DAL type even if
            // another imported namespace has a type with the same name.
            container.RegisterType<BLL.Recruitment.Services.IRecDashboardService, BLL.Recruitment.Services.RecDashboardService>();
            container.RegisterType<DAL.Recruitment.Repositories.IRecDashboardRepository, DAL.Recruitment.Repositories.RecDashboardRepository>();

            // The generic service interface is closed over a model type, so each model gets its
            // own key: asking for IRecruitmentServiceWithQuickSearch<JobCategoryModel> yields
            // JobCategoryService. The global:: prefix makes Models bind to the root namespace, not
            // to any Models namespace nested under ERPWeb.
            container.RegisterType<IRecruitmentServiceWithQuickSearch<global::Models.Recruitment.JobCategoryModel>, JobCategoryService>();
            container.RegisterType<IJobCategoryRepository, JobCategoryRepository>();

            container.RegisterType<BLL.Recruitment.Services.IJobService, BLL.Recruitment.Services.JobService>();
            container.RegisterType<DAL.Recruitment.Repositories.IJobRepository, DAL.Recruitment.Repositories.JobRepository>();

            // Only the service class is qualified here; the repository interface and class resolve
            // through the using directives.
            container.RegisterType<IRecruitmentServiceWithQuickSearch<global::Models.Recruitment.RejectHiringModel>, BLL.Recruitment.Services.RejectHiringService>();
            container.RegisterType<IRejectHiringRepository, RejectHiringRepository>();


            // Same closed-generic pattern: VisaStatusModel is the key for VisaStatusService.
            container.RegisterType<IRecruitmentServiceWithQuickSearch<global::Models.Recruitment.VisaStatusModel>, BLL.Recruitment.Services.VisaStatusService>();
            container.RegisterType<IVisaStatusRepository, VisaStatusRepository>();



            // Plain, non-generic service/repository pairs continue from here, each pair written
            // out in full.
            container.RegisterType<BLL.Recruitment.Services.ICompanySizeService, BLL.Recruitment.Services.CompanySizeService>();
            container.RegisterType<DAL.Recruitment.Repositories.ICompanySizeRepository, DAL.Recruitment.Repositories.CompanySizeRepository>();

            container.RegisterType<BLL.Recruitment.Services.ICompanyDomainService, BLL.Recruitment.Services.CompanyDomainService>();
            container.RegisterType<DAL.Recruitment.Repositories.ICompanyDomainRepository, DAL.Recruitment.Repositories.CompanyDomainRepository>();

            container.RegisterType<BLL.Recruitment.Services.IWorkSiteService, BLL.Recruitment.Services.WorkSiteService>();
            container.RegisterType<DAL.Recruitment.Repositories.IWorkSiteRepository, DAL.Recruitment.Repositories.WorkSiteRepository>();

            // QuestionTemplateService and QuestionTemplateRepository are registered here under
            // generic interfaces and again below under their own interfaces. These are separate
            // keys with no lifetime manager, so each key yields its own new instance and the two
            // never share state through the container.
            container.RegisterType<IRecruitmentService<global::Models.Recruitment.QuestionTemplateModel>, QuestionTemplateService>();
            container.RegisterType<IRecruitmentRepository<global::Models.Recruitment.QuestionTemplateModel>, QuestionTemplateRepository>();


            // Lookup service and repository pair; like the others, each is transient.
            container.RegisterType<IRecruitmentLookupService, RecruitmentLookupService>();
            container.RegisterType<IRecruitmentLookupRepository, RecruitmentLookupRepository>();

            // Second registration of the question template classes, this time under their
            // dedicated interfaces.
            container.RegisterType<IQuestionTemplateService, QuestionTemplateService>();
            container.RegisterType<IQuestionTemplateRepository, QuestionTemplateRepository>();

            // Job, job-question and employee pairs. Each interface must be mapped here, or Unity
            // cannot resolve it, because an interface with no registration cannot be constructed.
            container.RegisterType<IRecruitJobService, RecruitJobService>();
            container.RegisterType<IRecruitJobRepository, RecruitJobRepository>();

            container.RegisterType<IRecruitJobQuestionService, RecruitJobQuestionService>();
            container.RegisterType<IRecruitJobQuestionRepository, RecruitJobQuestionRepository>();

            container.RegisterType<IRecruitEmployeeService, RecruitEmployeeService>();
            container.RegisterType<IRecruitEmployeeRepository, RecruitEmployeeRepository>();




            // Each RecruitEmployee sub-entity below gets a service interface and a repository
            // interface. Adding another sub-entity needs both lines; names such as Experiance must
            // match the declared types exactly.
            container.RegisterType<IRecruitEmployeeContactService, RecruitEmployeeContactService>();
            container.RegisterType<IRecruitEmployeeContactRepository, RecruitEmployeeContactRepository>();

            container.RegisterType<IRecruitEmployeeExperianceService, RecruitEmployeeExperianceService>();
            container.RegisterType<IRecruitEmployeeExperianceRepository, RecruitEmployeeExperianceRepository>();


            container.RegisterType<IRecruitEmployeeEducationService, RecruitEmployeeEducationService>();
            container.RegisterType<IRecruitEmployeeEducationRepository, RecruitEmployeeEducationRepository>();

            container.RegisterType<IRecruitEmployeeSkillService, RecruitEmployeeSkillService>();
            container.RegisterType<IRecruitEmployeeSkillRepository, RecruitEmployeeSkillRepository>();

            container.RegisterType<IRecruitEmployeeReferenceService, RecruitEmployeeReferenceService>();
            container.RegisterType<IRecruitEmployeeReferenceRepository, RecruitEmployeeReferenceRepository>();

            container.RegisterType<IRecruitEmployeeTrainingService, RecruitEmployeeTrainingService>();
            container.RegisterType<IRecruitEmployeeTrainingRepository, RecruitEmployeeTrainingRepository>();


            container.RegisterType<IRecruitEmployeeCertificateService, RecruitEmployeeCertificateService>();
            container.RegisterType<IRecruitEmployeeCertificateRepository, RecruitEmployeeCertificateRepository>();

            container.RegisterType<IRecruitEmployeeUndeclaredPositionService, RecruitEmployeeUndeclaredPositionService>();
            container.RegisterType<IRecruitEmployeeUndeclaredPositionRepository, RecruitEmployeeUndeclaredPositionRepository>();

            // Answer, application and candidate pairs follow the same one-service, one-repository
            // layout.
            container.RegisterType<IJobQuestionAnswerService, JobQuestionAnswerService>();
            container.RegisterType<IJobQuestionAnswerRepository, JobQuestionAnswerRepository>();

            container.RegisterType<IApplyForJobService, ApplyForJobService>();
            container.RegisterType<IApplyForJobRepository, ApplyForJobRepository>();

            container.RegisterType<IRecruitJobCandidatesService, RecruitJobCandidatesService>();
            container.RegisterType<IRecruitJobCandidatesRepository, RecruitJobCandidatesRepository>();


            // Interview-stage and applying-stage pairs, then job offer and offer parameter pairs.
            container.RegisterType<IPersonalInterviewStagesService, PersonalInterviewStagesService>();
            container.RegisterType<IPersonalInterviewStagesRepository, PersonalInterviewStagesRepository>();

            container.RegisterType<ICandidateApplyingStagesService, CandidateApplyingStagesService>();
            container.RegisterType<ICandidateApplyingStagesRepository, CandidateApplyingStagesRepository>();

            container.RegisterType<IJobOfferService, JobOfferService>();
            container.RegisterType<IJobOfferRepository, JobOfferRepository>();

            container.RegisterType<IJobOfferParameterService, JobOfferParameterService>();
            container.RegisterType<IJobOfferParameterRepository, JobOfferParameterRepository>();


            // Back to closed generics keyed by model type: JobRoleModel,
            // JobOfferParameterGroupModel and JobTypeModel each select their own quick-search
            // service.
            container.RegisterType<IRecruitmentServiceWithQuickSearch<global::Models.Recruitment.JobRoleModel>, JobRoleService>();
            container.RegisterType<IJobRoleRepository, JobRoleRepository>();

            container.RegisterType<IRecruitmentServiceWithQuickSearch<global::Models.Recruitment.JobOfferParameterGroupModel>, JobOfferParameterGroupService>();
            container.RegisterType<IJobOfferParameterGroupRepository, JobOfferParameterGroupRepository>();

            container.RegisterType<IRecruitmentServiceWithQuickSearch<global::Models.Recruitment.JobTypeModel>, JobTypeService>();
            container.RegisterType<IJobTypeRepository, JobTypeRepository>();

            // Evaluation parameter and endorsement pairs use dedicated interfaces rather than the
            // generic ones.
            container.RegisterType<IEvaluationParameterService, EvaluationParameterService>();
            container.RegisterType<IEvaluationParameterRepository, EvaluationParameterRepository>();

            container.RegisterType<IEndorsementService, EndorsementService>();
            container.RegisterType<IEndorsementRepository, EndorsementRepository>();


            // Last recruitment mapping. RecruitRequiredFileModel keys the quick-search service,
            // and its repository has a dedicated interface.
            container.RegisterType<IRecruitmentServiceWithQuickSearch<global::Models.Recruitment.RecruitRequiredFileModel>, BLL.Recruitment.Services.RecruitRequiredFileService>();
            container.RegisterType<IRecruitRequiredFileRepository, RecruitRequiredFileRepository>();



        }


        /// <summary>
        /// Single transient mapping for the AdminComm API service. Only the connection-string
        /// overload calls it.
        /// </summary>
        private static void RegisterApiAdminCommComponents(IUnityContainer container)
        {
            container.RegisterType<IApiAdminCommService, ApiAdminCommService>();
        }
        /// <summary>
        /// Same pattern as recruitment: a transient unit of work and two service/repository pairs,
        /// with HousingEntities held once per container and built from connectionString.
        /// </summary>
        private static void RegisterHousingComponents(IUnityContainer container, string connectionString)
        {
            container.RegisterType<IHousingUoW, HousingUoW>();

            // Without InjectionConstructor, Unity would choose the constructor itself and
            // connectionString would not reach the context.
            container.RegisterType<HousingEntities, HousingEntities>(new HierarchicalLifetimeManager(), new InjectionConstructor(connectionString));
            container.RegisterType<IHousingTransactionService, HousingTransactionService>();
            container.RegisterType<IHousingTransactionRepository, HousingTransactionRepository>();
            container.RegisterType<IHousingLookupService, HousingLookupService>();
            container.RegisterType<IHousingLookupRepository, HousingLookupRepository>();

          
        }

        /// <summary>
        /// Registers the Folder, File, UsersArchiveStorage, ArcDelegation and Tage
        /// service/repository pairs over an ArchiveEntities context, bound in the same way as the
        /// other contexts.
        /// </summary>
        private static void RegisterArchiveComponents(IUnityContainer container, string connectionString)
        {
            container.RegisterType<IArchiveUoW, ArchiveUoW>();

            // One ArchiveEntities per container, constructed with connectionString like the other
            // contexts.
            container.RegisterType<ArchiveEntities, ArchiveEntities>(new HierarchicalLifetimeManager(), new InjectionConstructor(connectionString));


         

            container.RegisterType<IFolderService, FolderService>();
            container.RegisterType<IFolderRepository, FolderRepository>();
            container.RegisterType<IFileService,FileService>();
            container.RegisterType<IFileRepository, FileRepository>();
            container.RegisterType<IUsersArchiveStorageService, UsersArchiveStorageService>();
            container.RegisterType<IUsersArchiveStorageRepository, UsersArchiveStorageRepository>();
            container.RegisterType<IArcDelegationService, ArcDelegationService>();
            container.RegisterType<IArcDelegationRepository, ArcDelegationRepository>();
            container.RegisterType<ITageService, TageService>();
            container.RegisterType<ITageRepository, TageRepository>();



        }
        /// <summary>
        /// Unlike the other areas, repositories here are one generic AppraisalRepository&lt;T&gt;
        /// closed over each domain model and registered per entity under IRepository&lt;T&gt;. App
        /// services and domain services are registered separately. An entity that needs a
        /// repository must have its own IRepository&lt;T&gt; line, because only closed types are
        /// registered.
        /// </summary>
        private static void RegisterAppraisalComponents(IUnityContainer container, string connectionString)
        {
            container.RegisterType<IAppraisalUoW, AppraisalUoW>();

            // The context is named by its full DAL.Appraisal.DbModel path. It gets the same
            // per-container lifetime and string constructor as the other contexts.
            container.RegisterType<DAL.Appraisal.DbModel.AppraisalContext, DAL.Appraisal.DbModel.AppraisalContext>(new HierarchicalLifetimeManager(), new InjectionConstructor(connectionString));

            // The lookup app service takes no matching domain service registration in this helper.
            container.RegisterType<IAppraisalLookupAppService, AppraisalLookupAppService>();

            // IRepository<T> and AppraisalRepository<T> close over the same T, so for example
            // IRepository<CalculationMethod> resolves to AppraisalRepository<CalculationMethod>.
            container.RegisterType<IRepository<CalculationMethod>, AppraisalRepository<CalculationMethod>>();
            container.RegisterType<IRepository<CategoryType>, AppraisalRepository<CategoryType>>();

            container.RegisterType<IAppraisalCategoryAppService, AppraisalCategoryAppService>();
            container.RegisterType<IAppraisalCategoryDepartmentAppService, AppraisalCategoryDepartmentAppService>();


            // Category domain service plus repositories for categories, category types and
            // category departments.
            container.RegisterType<IAppraisalCategoryDomainService, AppraisalCategoryDomainService>();
            container.RegisterType<IRepository<AppraisalCategory>, AppraisalRepository<AppraisalCategory>>();
            container.RegisterType<IRepository<AppraisalCategoryType>, AppraisalRepository<AppraisalCategoryType>>();
            container.RegisterType<IRepository<AppraisalCategoryDepartment>, AppraisalRepository<AppraisalCategoryDepartment>>();


            // Element app and domain services, with one repository per element link entity
            // (category, section, level, position, employee) and per department element entity.
            container.RegisterType<IAppraisalElementAppService, AppraisalElementAppService>();
            container.RegisterType<IDepartmentAppraisalElementAppService, DepartmentAppraisalElementAppService>();
            container.RegisterType<IAppraisalElementDomainService, AppraisalElementDomainService>();
            container.RegisterType<IRepository<AppraisalElement>, AppraisalRepository<AppraisalElement>>();
            container.RegisterType<IRepository<AppraisalElementCategory>, AppraisalRepository<AppraisalElementCategory>>();
            container.RegisterType<IRepository<AppraisalElementSection>, AppraisalRepository<AppraisalElementSection>>();
            container.RegisterType<IRepository<AppraisalElementLevel>, AppraisalRepository<AppraisalElementLevel>>();
            container.RegisterType<IRepository<AppraisalElementPosition>, AppraisalRepository<AppraisalElementPosition>>();
            container.RegisterType<IRepository<AppraisalElementEmployee>, AppraisalRepository<AppraisalElementEmployee>>();
            container.RegisterType<IRepository<DepartmentAppraisalElement>, AppraisalRepository<DepartmentAppraisalElement>>();
            container.RegisterType<IRepository<DepartmentAppraisalElementDetail>, AppraisalRepository<DepartmentAppraisalElementDetail>>();

            // Department relationship app service with department and section relationship
            // repositories.
            container.RegisterType<IDepartmentRelationshipAppService, DepartmentRelationshipAppService>();
            container.RegisterType<IRepository<DepartmentRelationship>, AppraisalRepository<DepartmentRelationship>>();
            container.RegisterType<IRepository<SectionRelationship>, AppraisalRepository<SectionRelationship>>();
            

            // Evaluation type services and repositories for positions, levels, evaluation types,
            // their categories, elements and employees, and evaluation periods and months.
            container.RegisterType<IEvaluationTypeAppService, EvaluationTypeAppService>();
            container.RegisterType<IUpdateEvaluationDataService, UpdateEvaluationDataService>();
            container.RegisterType<IEvaluationTypeDomainService, EvaluationTypeDomainService>();
            container.RegisterType<IRepository<Position>, AppraisalRepository<Position>>();
            container.RegisterType<IRepository<Level>, AppraisalRepository<Level>>();
            // EmployeeEvaluationCategory is mapped again further down with the same target. The
            // later call replaces this one with an identical mapping.
            container.RegisterType<IRepository<EmployeeEvaluationCategory>, AppraisalRepository<EmployeeEvaluationCategory>>();
            container.RegisterType<IRepository<EvaluationType>, AppraisalRepository<EvaluationType>>();
            container.RegisterType<IRepository<EvaluationTypeCategory>, AppraisalRepository<EvaluationTypeCategory>>();
            container.RegisterType<IRepository<EvaluationTypeCategoryElement>, AppraisalRepository<EvaluationTypeCategoryElement>>();
            container.RegisterType<IRepository<EvaluationTypeEmployee>, AppraisalRepository<EvaluationTypeEmployee>>();
            container.RegisterType<IRepository<EvaluationPeriod>, AppraisalRepository<EvaluationPeriod>>();
            container.RegisterType<IRepository<EvaluationPeriodMonth>, AppraisalRepository<EvaluationPeriodMonth>>();


            // Repeat-dates domain service and its repository; no app service is registered for it
            // here.
            container.RegisterType<IEvaluationRepeatDatesDomainService, EvaluationRepeatDatesDomainService>();
            container.RegisterType<IRepository<EvaluationRepeatDates>, AppraisalRepository<EvaluationRepeatDates>>();


            // Department and employee evaluation app services, domain services and repositories.
            container.RegisterType<IDepartmentEvaluationAppService, DepartmentEvaluationAppService>();
            container.RegisterType<IDepartmentEvaluationDomainService, DepartmentEvaluationDomainService>();
            container.RegisterType<IRepository<DepartmentEvaluation>, AppraisalRepository<DepartmentEvaluation>>();
            container.RegisterType<IRepository<DepartmentEvaluationCategory>, AppraisalRepository<DepartmentEvaluationCategory>>();
            container.RegisterType<IEmployeeEvaluationAppService, EmployeeEvaluationAppService>();
            container.RegisterType<IEmployeeEvaluationDomainService, EmployeeEvaluationDomainService>();
            container.RegisterType<IRepository<EmployeeEvaluation>, AppraisalRepository<EmployeeEvaluation>>();
            // Second, identical mapping for EmployeeEvaluationCategory; this later registration is
            // the one in effect.
            container.RegisterType<IRepository<EmployeeEvaluationCategory>, AppraisalRepository<EmployeeEvaluationCategory>>();
            // Evaluation item services and the item, employee, comment, course, setup and
            // allowed-evaluate repositories.
            container.RegisterType<IEmployeeEvaluationItemAppService, EmployeeEvaluationItemAppService>();
            container.RegisterType<IEmployeeEvaluationItemDomainService, EmployeeEvaluationItemDomainService>();
            container.RegisterType<IRepository<EmployeeEvaluationItem>, AppraisalRepository<EmployeeEvaluationItem>>();
            container.RegisterType<IRepository<Employee>, AppraisalRepository<Employee>>();

            container.RegisterType<IRepository<EvaluationItemComment>, AppraisalRepository<EvaluationItemComment>>();
            container.RegisterType<IRepository<EvaluationItemCourse>, AppraisalRepository<EvaluationItemCourse>>();
            container.RegisterType<IRepository<EvaluationTypeSetup>, AppraisalRepository<EvaluationTypeSetup>>();
            container.RegisterType<IRepository<EvaluationTypeAllowedEvaluate>, AppraisalRepository<EvaluationTypeAllowedEvaluate>>();


            // Element group app service, domain service and repository.
            container.RegisterType<IAppraisalElementGroupAppService, AppraisalElementGroupAppService>();
            container.RegisterType<IAppraisalElementGroupDomainService, AppraisalElementGroupDomainService>();
            container.RegisterType<IRepository<AppraisalElementGroup>, AppraisalRepository<AppraisalElementGroup>>();



            // Privilege services with supervisor section and supervisor employee repositories.
            // UpdateEvaluationDataDomainService sits in this group, which has no effect on
            // resolution.
            container.RegisterType<IEmployeePrivilegeAppService, EmployeePrivilegeAppService>();
            container.RegisterType<IEmployeePrivilegeDomainService, EmployeePrivilegeDomainService>();
            container.RegisterType<IRepository<SupervisorPrivilegeSection>, AppraisalRepository<SupervisorPrivilegeSection>>();
            container.RegisterType<ISupervisorPrivilegeEmployeeDomainService, SupervisorPrivilegeEmployeeDomainService>();
            container.RegisterType<IUpdateEvaluationDataDomainService, UpdateEvaluationDataDomainService>();
            container.RegisterType<IRepository<SupervisorPrivilegeEmployee>, AppraisalRepository<SupervisorPrivilegeEmployee>>();


            // Attendance point setup services and one repository per attendance point rule type,
            // plus time attendance evaluation.
            container.RegisterType<IAttendancePointSetupAppService, AttendancePointSetupAppService>();          
            container.RegisterType<IRepository<AttendancePointSetup>, AppraisalRepository<AttendancePointSetup>>();
            container.RegisterType<IAttendancePointSetupDomainService, AttendancePointSetupDomainService>();
            container.RegisterType<IRepository<AttendancePointVacation>, AppraisalRepository<AttendancePointVacation>>();
            container.RegisterType<IRepository<AttendancePointTimePermission>, AppraisalRepository<AttendancePointTimePermission>>();
            container.RegisterType<IRepository<AttendancePointPenalty>, AppraisalRepository<AttendancePointPenalty>>();
            container.RegisterType<IRepository<AttendancePointMissingFingerprint>, AppraisalRepository<AttendancePointMissingFingerprint>>();
            container.RegisterType<IRepository<AttendancePointShortAndLate>, AppraisalRepository<AttendancePointShortAndLate>>();
            container.RegisterType<IRepository<TimeAttendanceEvaluation>, AppraisalRepository<TimeAttendanceEvaluation>>();


            // No repository is registered with these calculation services. Any repository they
            // take in a constructor comes from the IRepository<AttendancePoint...> and other
            // registrations above.
            container.RegisterType<ICalculateAttendancePointAppService, CalculateAttendancePointAppService>();
            container.RegisterType<ICalculateAttendancePointDomainService, CalculateAttendancePointDomainService>();

            // Curvelevel services use the repository for Appraisallevel; the names must match the
            // declared types exactly, including case.
            container.RegisterType<ICurvelevelAppService, CurvelevelAppService>();
            container.RegisterType<IRepository<Appraisallevel>, AppraisalRepository<Appraisallevel>>();
            container.RegisterType<ICurvelevelDomainService, CurvelevelDomainService>();
           


            // Curve services use two repositories, one for Curve and one for Curvedlevel.
            container.RegisterType<ICurveAppService, CurveAppService>();
            container.RegisterType<IRepository<Curve>, AppraisalRepository<Curve>>();
            container.RegisterType<IRepository<Curvedlevel>, AppraisalRepository<Curvedlevel>>();
            container.RegisterType<ICurveDomainService, CurveDomainService>();





            //Promotion Status
            container.RegisterType<IPromotionStatusAppService, PromotionStatusAppService>();
            // Promotion status repository and domain service complete the group whose app service
            // is registered on the line above.
            container.RegisterType<IRepository<PromotionStatus>, AppraisalRepository<PromotionStatus>>();
            container.RegisterType<IPromotionStatusDomainService, PromotionStatusDomainService>();


            //Employee Evaluation Curve
            container.RegisterType<IEmployeeEvaluationCurveAppService, EmployeeEvaluationCurveAppService>();
            // Employee evaluation curve domain service and repositories for the curve header and
            // its details.
            container.RegisterType<IEmployeeEvaluationCurveDomainService, EmployeeEvaluationCurveDomainService>();
            container.RegisterType<IRepository<EmployeeEvaluationCurve>, AppraisalRepository<EmployeeEvaluationCurve>>();
            container.RegisterType<IRepository<EmployeeEvaluationCurveDetails>, AppraisalRepository<EmployeeEvaluationCurveDetails>>();


            //CalcAnnualWorkIncentive
            container.RegisterType<ICalculationAnnualWorkIncentiveAppService, CalculationAnnualWorkIncentiveAppService>();
          
            // The domain service names use CalcAnnualWorkIncentive while the app service uses
            // CalculationAnnualWorkIncentive. Each line must use the exact declared type names.
            container.RegisterType<ICalcAnnualWorkIncentiveDomainService, CalcAnnualWorkIncentiveDomainService>();

            // Repository for the stored annual work incentive calculation entity.
            container.RegisterType<IRepository<CalcAnnualWorkIncentive>, AppraisalRepository<CalcAnnualWorkIncentive>>();


            //CalculatingAnnualIncrease
            container.RegisterType<ICalculatingAnnualIncreaseAppService, CalculatingAnnualIncreaseAppService>();

            // Again, the interface and class names differ in form from the app service names
            // above.
            container.RegisterType<ICalculatorAnnualIncreaseDomainService, CalculatorAnnualIncreaseDomainService>();

            // Repository for the annual increase calculation entity.
            container.RegisterType<IRepository<CalculatingAnnualIncrease>, AppraisalRepository<CalculatingAnnualIncrease>>();


            // Element category services with repositories for the category and its detail rows.
            container.RegisterType<IEvaluationTypeElementCategoryAppService, EvaluationTypeElementCategoryAppService>();
            container.RegisterType<IEvaluationTypeElementCategoryDomainService, EvaluationTypeElementCategoryDomainService>();
            container.RegisterType<IRepository<EvaluationTypeElementCategory>, AppraisalRepository<EvaluationTypeElementCategory>>();
            container.RegisterType<IRepository<EvaluationTypeElementCategoryDetail>, AppraisalRepository<EvaluationTypeElementCategoryDetail>>();

            // Employee element services with repositories for the element, its details and its
            // final details.
            container.RegisterType<IEvaluationTypeEmployeeElementAppService, EvaluationTypeEmployeeElementAppService>();
            container.RegisterType<IEvaluationTypeEmployeeElementDomainService, EvaluationTypeEmployeeElementDomainService>();
            container.RegisterType<IRepository<EvaluationTypeEmployeeElement>, AppraisalRepository<EvaluationTypeEmployeeElement>>();
            container.RegisterType<IRepository<EvaluationTypeEmployeeElementDetail>, AppraisalRepository<EvaluationTypeEmployeeElementDetail>>();
            container.RegisterType<IRepository<EvaluationTypeEmployeeElementFinalDetail>, AppraisalRepository<EvaluationTypeEmployeeElementFinalDetail>>();

            
            // These two repositories have no matching app or domain service in this helper. Any
            // resolved class that takes them as constructor parameters can still receive them.
            container.RegisterType<IRepository<NotifEvaluationStage>, AppraisalRepository<NotifEvaluationStage>>();

            // Last appraisal mapping. If this line is missing, a class depending on
            // IRepository<EvaluationItemPromotionStatus> fails to resolve.
            container.RegisterType<IRepository<EvaluationItemPromotionStatus>, AppraisalRepository<EvaluationItemPromotionStatus>>();

        }

        /// <summary>
        /// Both RegisterComponents overloads call this. RegisterOnlineRecruitment does not, so
        /// IIntegrationManager is unmapped in its container.
        /// </summary>
        private static void RegisterIntegrationManagerComponents(IUnityContainer container)
        {

            container.RegisterType<IIntegrationManager, IntegrationManager>();

        }

        /// <summary>
        /// The IIntegrationManager line repeats the earlier mapping. As an unnamed registration it
        /// replaces that mapping with the same target, so resolution is unchanged.
        /// </summary>
        private static void RegisterBudgetComponents(IUnityContainer container)
        {
            container.RegisterType<IIntegrationManager, IntegrationManager>();
            container.RegisterType<IApiBudgetService, ApiBudgetService>();

        }

        /// <summary>
        /// Repeats the IIntegrationManager mapping and adds the BasicData API service.
        /// </summary>
        private static void RegisterBasicDataComponents(IUnityContainer container)
        {
            container.RegisterType<IIntegrationManager, IntegrationManager>();
            container.RegisterType<IApiBasicDataService, ApiBasicDataService>();

        }

        /// <summary>
        /// Besides the API service, this also maps the policy and shift services. These are
        /// registered only in the connection-string overload.
        /// </summary>
        private static void RegisterAttendanceComponents(IUnityContainer container)
        {
            container.RegisterType<IIntegrationManager, IntegrationManager>();
            container.RegisterType<IApiAttendanceService, ApiAttendanceService>();
            container.RegisterType<IPolicyService, PolicyService>();
            container.RegisterType<IShiftsService, ShiftsService>();

        }

        /// <summary>
        /// Both RegisterComponents overloads call this.
        /// </summary>
        private static void RegisterInventoryComponents(IUnityContainer container)
        {
            container.RegisterType<IApiInventoryService, ApiInventoryService>();
        }

        /// <summary>
        /// Both RegisterComponents overloads call this.
        /// </summary>
        private static void RegisterWorkFlowComponents(IUnityContainer container)
        {
            container.RegisterType<IApiWorkFlowService, ApiWorkFlowService>();
        }

        /// <summary>
        /// Only the connection-string overload registers the survey API service.
        /// </summary>
        private static void RegisterSurveyComponents(IUnityContainer container)
        {
            container.RegisterType<IApiSurveyService, ApiSurveyService>();
        }

        /// <summary>
        /// Called last in the connection-string overload. Its position does not matter, because
        /// IApiCommonService is mapped nowhere else.
        /// </summary>
        private static void RegisterCommonComponents(IUnityContainer container)
        {
            container.RegisterType<IApiCommonService, ApiCommonService>();
        }

        /// <summary>
        /// Only the connection-string overload calls this.
        /// </summary>
        private static void RegisterWorkFlowAcademicComponents(IUnityContainer container)
        {
            container.RegisterType<IApiWFAcademicService, ApiWFAcademicService>();
        }

        /// <summary>
        /// Two archive API services. They are separate from the Archive BLL mappings, which come
        /// from RegisterArchiveComponents.
        /// </summary>
        private static void RegisterEmpArchiveComponents(IUnityContainer container)
        {
            container.RegisterType<IApiArchiveService, ApiArchiveService>();
            container.RegisterType<IApiArchiveCompanyService, ApiArchiveCompanyService>();
        }

        /// <summary>
        /// Only the connection-string overload calls this.
        /// </summary>
        private static void RegisterMeetingComponents(IUnityContainer container)
        {
            container.RegisterType<IApiMeetingService, ApiMeetingService>();
        }

        /// <summary>
        /// Both RegisterComponents overloads call this.
        /// </summary>
        private static void RegisterApiGenerlLedgerComponents(IUnityContainer container)
        {
            container.RegisterType<IApiGenerlLedgerService, ApiGenerlLedgerService>();
        }

        /// <summary>
        /// Both RegisterComponents overloads call this.
        /// </summary>
        private static void RegisterApiPURComponents(IUnityContainer container)
        {
            container.RegisterType<IApiServicePUR, ApiServicePUR>();
        }

        /// <summary>
        /// Both RegisterComponents overloads call this.
        /// </summary>
        private static void RegisterApiSALComponents(IUnityContainer container)
        {
            container.RegisterType<IApiServiceSAL, ApiServiceSAL>();
        }

        /// <summary>
        /// Maps three API services under one helper: PMS, appraisal and performance system. Only
        /// the connection-string overload calls it.
        /// </summary>
        private static void RegisterApiPMSComponents(IUnityContainer container)
        {
            container.RegisterType<IApiPMSService, ApiPMSService>();
            container.RegisterType<IApiAppraisalService, ApiAppraisalService>();
            container.RegisterType<IApiPerformanceSystemService, ApiPerformanceSystemService>();
        }

        /// <summary>
        /// Maps the recruitment API service. It is separate from the BLL recruitment mappings,
        /// which RegisterRecruitmentComponents adds.
        /// </summary>
        private static void RegisterApiRecruitmentComponents(IUnityContainer container)
        {
            container.RegisterType<IApiRecruitmentService, ApiRecruitmentService>();
        }

        /// <summary>
        /// Only the connection-string overload calls this.
        /// </summary>
        private static void RegisterTrainingApiComponents(IUnityContainer container)
        {
            container.RegisterType<IApiTrainingService, ApiTrainingService>();
        }

        /// <summary>
        /// Both RegisterComponents overloads call this, so either container can resolve ChatHub.
        /// </summary>
        private static void RegisterPersonalApiComponents(IUnityContainer container)
        {
            container.RegisterType<IApiPersonalService, ApiPersonalService>();

            // Registers ChatHub under its own concrete type with no lifetime manager, so each
            // resolve creates a new instance. Unity can build an unregistered concrete class, but
            // this entry lists ChatHub among the container's registrations.
            container.RegisterType<ChatHub>();
        }


        /// <summary>
        /// Only the connection-string overload registers the payroll API service.
        /// </summary>
        private static void RegisterPayrollApiComponents(IUnityContainer container)
        {
            container.RegisterType<IApiPayrollService, ApiPayrollService>();
        }

    }

}
