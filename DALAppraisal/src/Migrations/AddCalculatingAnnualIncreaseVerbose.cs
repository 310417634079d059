/*
 * Creates the Appraisal.CalculatingAnnualIncrease table, and Down removes it again. Each row is
 * keyed by an identity integer, and every column is required except EntryUser and ModifiedDate.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddCalculatingAnnualIncreaseVerbose : DbMigration
    {
        public override void Up()
        {
            // RatingPeriodBonusInc is declared single precision, unlike the other fractional
            // columns, which are double.
            CreateTable(
                "Appraisal.CalculatingAnnualIncrease",
                c => new
                    {
                        CalculatingAnnualIncreaseId = c.Int(nullable: false, identity: true),
                        UserId = c.Int(nullable: false),
                        Version = c.Int(nullable: false),
                        PeriodId = c.Int(nullable: false),
                        EmpNo = c.Int(nullable: false),
                        PeriodBonusInc = c.Int(nullable: false),
                        GradeValue = c.Double(nullable: false),
                        RatingPeriodBonusInc = c.Single(nullable: false),
                        EvaluationReviewRating = c.Double(nullable: false),
                        AnnualTb = c.Double(nullable: false),
                        AnnualTp = c.Double(nullable: false),
                        Reason = c.Int(nullable: false),
                        EntryDate = c.DateTime(nullable: false),
                        EntryUser = c.Int(),
                        ModifiedDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.CalculatingAnnualIncreaseId);
            
        }
        
        public override void Down()
        {
            // This drops the table with all its rows. Later migrations add columns to this table,
            // and those are reverted before this one when rolling back past it.
            DropTable("Appraisal.CalculatingAnnualIncrease");
        }
    }
}
