/*
 * Creates Appraisal.EvaluationTypeSetup, which holds weights, minimum evaluator counts and feature
 * flags for each evaluation type and is linked one-to-one to Appraisal.EvaluationType. Down
 * removes the foreign key, then the index, then the table, in the reverse of the order Up creates
 * them.
 */
namespace DAL.Appraisal.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddEvaluationTypeSetup : DbMigration
    {
        public override void Up()
        {
            // The primary key is not an identity and is also the foreign key, so each row must
            // reuse the code of an existing EvaluationType row, and there can be at most one setup
            // row per type.
            CreateTable(
                "Appraisal.EvaluationTypeSetup",
                c => new
                    {
                        EvaluationTypeCode = c.Int(nullable: false),
                        StaffEvalUplineWeight = c.Double(nullable: false),
                        StaffEvalDirectorWeight = c.Double(nullable: false),
                        StaffEvalMultiLevelWeight = c.Double(nullable: false),
                        MinStaffEvalBySameDepartment = c.Int(nullable: false),
                        MinManagerEvalByOtherDepartment = c.Int(nullable: false),
                        ShowIndependentEvaluateTab = c.Boolean(nullable: false),
                        AdjustScoreByMarketApproach = c.Boolean(nullable: false),
                        ApplyCommitteeBalancedFinalGrade = c.Boolean(nullable: false),
                        ApplyGeneralManagerBalancedFinalGrade = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.EvaluationTypeCode)
                .ForeignKey("Appraisal.EvaluationType", t => t.EvaluationTypeCode)
                .Index(t => t.EvaluationTypeCode);
            
        }
        
        public override void Down()
        {
            // The constraint goes first, mirroring Up, where it was added after the table.
            DropForeignKey("Appraisal.EvaluationTypeSetup", "EvaluationTypeCode", "Appraisal.EvaluationType");
            DropIndex("Appraisal.EvaluationTypeSetup", new[] { "EvaluationTypeCode" });
            DropTable("Appraisal.EvaluationTypeSetup");
        }
    }
}
