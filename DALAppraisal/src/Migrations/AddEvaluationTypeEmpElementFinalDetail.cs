/*
 * Creates the Appraisal.EvaluationTypeEmployeeElementFinalDetails table and adds approval and
 * sent-to-employee tracking columns to Appraisal.EvaluationTypeEmployeeElement. Each row of the
 * new table links one EvaluationTypeEmployeeElement row to one AppraisalElement and one
 * AppraisalCategory. Down undoes Up step by step in reverse order. Later migrations in this folder
 * change the new table, so this one must run before them; its Id sorts first among them.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddEvaluationTypeEmpElementFinalDetail : DbMigration
    {
        public override void Up()
        {
            // FinalDetailCode is an identity key. Each of the three required foreign keys gets its
            // own index, so rows can be found by any one parent code through an index.
            CreateTable(
                "Appraisal.EvaluationTypeEmployeeElementFinalDetails",
                c => new
                    {
                        FinalDetailCode = c.Int(nullable: false, identity: true),
                        EvaluationTypeEmployeeElementCode = c.Int(nullable: false),
                        AppraisalElementCode = c.Int(nullable: false),
                        AppraisalCategoryCode = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.FinalDetailCode)
                .ForeignKey("Appraisal.AppraisalCategory", t => t.AppraisalCategoryCode)
                .ForeignKey("Appraisal.AppraisalElement", t => t.AppraisalElementCode)
                .ForeignKey("Appraisal.EvaluationTypeEmployeeElement", t => t.EvaluationTypeEmployeeElementCode)
                .Index(t => t.EvaluationTypeEmployeeElementCode)
                .Index(t => t.AppraisalElementCode)
                .Index(t => t.AppraisalCategoryCode);
            
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "ApprovedByTypeCode", c => c.Int(nullable: false));
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "ApprovedByUserCode", c => c.Int());
            // The false default gives every existing row a value for this non-nullable column.
            // ApprovedByUserCode and FinalSentToEmployeeDate are nullable, so existing rows hold
            // NULL in them.
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "IsFinalSentToEmployee", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "FinalSentToEmployeeDate", c => c.DateTime());
        }
        
        public override void Down()
        {
            // Foreign keys and indexes are removed first, then the four added columns, and the
            // table is dropped last. This mirrors Up in reverse.
            DropForeignKey("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "EvaluationTypeEmployeeElementCode", "Appraisal.EvaluationTypeEmployeeElement");
            DropForeignKey("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "AppraisalElementCode", "Appraisal.AppraisalElement");
            DropForeignKey("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "AppraisalCategoryCode", "Appraisal.AppraisalCategory");
            DropIndex("Appraisal.EvaluationTypeEmployeeElementFinalDetails", new[] { "AppraisalCategoryCode" });
            DropIndex("Appraisal.EvaluationTypeEmployeeElementFinalDetails", new[] { "AppraisalElementCode" });
            DropIndex("Appraisal.EvaluationTypeEmployeeElementFinalDetails", new[] { "EvaluationTypeEmployeeElementCode" });
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "FinalSentToEmployeeDate");
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "IsFinalSentToEmployee");
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "ApprovedByUserCode");
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "ApprovedByTypeCode");
            DropTable("Appraisal.EvaluationTypeEmployeeElementFinalDetails");
        }
    }
}
