/*
 * Entity Framework migration that adds a nullable date column and a nullable double column to
 * Appraisal.EvaluationPeriod. Down removes them in reverse order.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationPeriodNotificationD : DbMigration
    {
        public override void Up()
        {
            // Both columns are nullable, so rows that already exist simply hold null.
            AddColumn("Appraisal.EvaluationPeriod", "StartNotificationDate", c => c.DateTime());
            AddColumn("Appraisal.EvaluationPeriod", "RepetitionRate", c => c.Double());
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationPeriod", "RepetitionRate");
            DropColumn("Appraisal.EvaluationPeriod", "StartNotificationDate");
        }
    }
}
