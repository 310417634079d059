/*
 * Entity Framework context for a recruitment database. The constructor wraps the given SQL Server
 * connection string in an entity connection string whose metadata comes from the DAL.Recruitment
 * assembly's resources. Repositories and RecruitmentUoW each take an instance. Changes the
 * repositories make to tracked entities reach the database only when SaveChanges runs, as
 * RecruitmentUoW.Commit does.
 */
namespace DAL.Recruitment
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public partial class RecruitmentEntities : DbContext
    {
        /// <summary>
        /// Opens the branch database given, with the model read from the assembly's resources.
        /// </summary>
        public RecruitmentEntities(string connectionString)
            : base(string.Format("metadata=res://DAL.Recruitment;provider=System.Data.SqlClient;provider connection string='{0}'", connectionString))
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model comes from the EDMX metadata; reaching code-first model building throws so
            // a missing mapping fails loudly.
            throw new UnintentionalCodeFirstException();
        }

        /// <summary>
        /// Look-up lists. CompanyDomain, CompanySize, JobCategory and JobOfferParameterGroup are
        /// read by their repositories, which pick Name or Arabic_Name by language.
        /// </summary>
        public virtual DbSet<ContactType> ContactType { get; set; }
        public virtual DbSet<SkillLevel> SkillLevel { get; set; }
        public virtual DbSet<CompanyDomain> CompanyDomain { get; set; }
        public virtual DbSet<CompanySize> CompanySize { get; set; }
        public virtual DbSet<VisaStatus> VisaStatus { get; set; }
        public virtual DbSet<JobCategory> JobCategory { get; set; }
        public virtual DbSet<RejectHiring> RejectHiring { get; set; }
        public virtual DbSet<JobRole> JobRole { get; set; }
        public virtual DbSet<JobOfferParameterGroup> JobOfferParameterGroup { get; set; }
        public virtual DbSet<JobType> JobType { get; set; }
        public virtual DbSet<RecruitRequiredFile> RecruitRequiredFile { get; set; }
        public virtual DbSet<Endorsement> Endorsement { get; set; }
        /// <summary>
        /// JobRepository compares Job.JobCode with RecruitJob.PositionCode to leave out positions
        /// that have an online job.
        /// </summary>
        public virtual DbSet<Job> Job { get; set; }
        public virtual DbSet<RecruitEmployee> RecruitEmployee { get; set; }
        public virtual DbSet<RecruitEmployeeContact> RecruitEmployeeContact { get; set; }
        public virtual DbSet<RecruitEmployeeSkill> RecruitEmployeeSkill { get; set; }
        public virtual DbSet<RecruitEmployeeEducation> RecruitEmployeeEducation { get; set; }
        public virtual DbSet<RecruitEmployeeCertificate> RecruitEmployeeCertificate { get; set; }
        public virtual DbSet<RecruitEmployeeTraining> RecruitEmployeeTraining { get; set; }
        public virtual DbSet<RecruitEmployeeReference> RecruitEmployeeReference { get; set; }
        public virtual DbSet<RecruitEmployeeExperiance> RecruitEmployeeExperiance { get; set; }
        public virtual DbSet<RecruitEmployeeUndeclaredPosition> RecruitEmployeeUndeclaredPosition { get; set; }
        /// <summary>
        /// The ApplyForJob and JobOffer queries left-join RecruitJob to get the job name.
        /// </summary>
        public virtual DbSet<RecruitJob> RecruitJob { get; set; }
        public virtual DbSet<ApplyForJob> ApplyForJob { get; set; }
        /// <summary>
        /// QuestionTemplate holds number and date ranges, QuestionTemplateAnswer the choices with
        /// IsCorrect and OrderNo, RecruitJobQuestion links questions to jobs and flags killer
        /// questions, and JobQuestionAnswer holds a candidate's graded answer.
        /// </summary>
        public virtual DbSet<QuestionTemplate> QuestionTemplate { get; set; }
        public virtual DbSet<QuestionTemplateAnswer> QuestionTemplateAnswer { get; set; }
        public virtual DbSet<RecruitJobQuestion> RecruitJobQuestion { get; set; }
        public virtual DbSet<JobQuestionAnswer> JobQuestionAnswer { get; set; }
        /// <summary>
        /// JobOffer is an offer to a candidate for a RecruitJob, numbered by SerialNumber;
        /// JobOfferDetail holds the offer's value for each JobOfferParameter.
        /// </summary>
        public virtual DbSet<JobOfferParameter> JobOfferParameter { get; set; }
        public virtual DbSet<RecruitJobOfferParameter> RecruitJobOfferParameter { get; set; }
        public virtual DbSet<JobOffer> JobOffer { get; set; }
        public virtual DbSet<JobOfferDetail> JobOfferDetail { get; set; }
    }
}
