/*
 * Adds required Hijri-date text columns, of at most ten characters each, next to the period's
 * DateTime bounds; Down drops them in reverse order.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationPeriodTable : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationPeriod", "PeriodFromDateHijri", c => c.String(nullable: false, maxLength: 10));
            AddColumn("Appraisal.EvaluationPeriod", "PeriodToDateHijri", c => c.String(nullable: false, maxLength: 10));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationPeriod", "PeriodToDateHijri");
            DropColumn("Appraisal.EvaluationPeriod", "PeriodFromDateHijri");
        }
    }
}
