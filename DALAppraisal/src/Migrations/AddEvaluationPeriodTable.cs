/*
 * Creates the Appraisal.EvaluationPeriod table, linked to Appraisal.EvaluationType by an indexed
 * foreign key, and makes EvaluationType.MinOptionalCategoriesDepartment a non-null integer; Down
 * undoes both.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddEvaluationPeriodTable : DbMigration
    {
        public override void Up()
        {
            // The database generates EvaluationPeriodCode, and each period belongs to one
            // evaluation type through a required start and end date.
            CreateTable(
                "Appraisal.EvaluationPeriod",
                c => new
                    {
                        EvaluationPeriodCode = c.Int(nullable: false, identity: true),
                        EvaluationTypeCode = c.Int(nullable: false),
                        PeriodFromDate = c.DateTime(nullable: false),
                        PeriodToDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.EvaluationPeriodCode)
                .ForeignKey("Appraisal.EvaluationType", t => t.EvaluationTypeCode)
                .Index(t => t.EvaluationTypeCode);
            
            AlterColumn("Appraisal.EvaluationType", "MinOptionalCategoriesDepartment", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // The constraint and index from Up are dropped before the table itself.
            DropForeignKey("Appraisal.EvaluationPeriod", "EvaluationTypeCode", "Appraisal.EvaluationType");
            DropIndex("Appraisal.EvaluationPeriod", new[] { "EvaluationTypeCode" });
            // Rolling back turns the column back into a non-null boolean.
            AlterColumn("Appraisal.EvaluationType", "MinOptionalCategoriesDepartment", c => c.Boolean(nullable: false));
            DropTable("Appraisal.EvaluationPeriod");
        }
    }
}
