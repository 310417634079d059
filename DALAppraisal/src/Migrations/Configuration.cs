/*
 * Migration settings for AppraisalContext. Automatic migrations are off, so schema changes are
 * applied only through the explicit migration classes.
 */
namespace DAL.Appraisal.Migrations
{
    using DAL.Appraisal.DbModel;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    public sealed class Configuration : DbMigrationsConfiguration<AppraisalContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            AutomaticMigrationDataLossAllowed = true;
            ContextKey = "AppraisalContext";
        }
    }
}
