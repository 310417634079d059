/*
 * Entity Framework migration that adds the Appraisal.EvaluationPeriodMonth table. Up creates it
 * with an identity key, a required foreign key to Appraisal.EvaluationPeriod and an index on that
 * key. Down undoes these steps.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddEvaluationPeriodMonth : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "Appraisal.EvaluationPeriodMonth",
                c => new
                    {
                        EvaluationPeriodMonthCode = c.Int(nullable: false, identity: true),
                        EvaluationPeriodCode = c.Int(nullable: false),
                        EvaluationMonthPlaceCode = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EvaluationPeriodMonthCode)
                .ForeignKey("Appraisal.EvaluationPeriod", t => t.EvaluationPeriodCode)
                .Index(t => t.EvaluationPeriodCode);
            
        }
        
        public override void Down()
        {
            // Down reverses Up in the opposite order: constraint, then index, then table.
            DropForeignKey("Appraisal.EvaluationPeriodMonth", "EvaluationPeriodCode", "Appraisal.EvaluationPeriod");
            DropIndex("Appraisal.EvaluationPeriodMonth", new[] { "EvaluationPeriodCode" });
            DropTable("Appraisal.EvaluationPeriodMonth");
        }
    }
}
