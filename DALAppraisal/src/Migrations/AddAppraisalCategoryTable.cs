/*
 * Entity Framework 6 migration that creates AppraisalCategory with a required link to
 * CalculationMethod, and drops it again in Down.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddAppraisalCategoryTable : DbMigration
    {
        public override void Up()
        {
            // AppraisalCategoryCode is an identity int. ParentAppraisalCategoryCode is a nullable
            // short, and no foreign key is declared for it here.
            CreateTable(
                "Appraisal.AppraisalCategory",
                c => new
                    {
                        AppraisalCategoryCode = c.Int(nullable: false,identity:true),
                        Arabic_Name = c.String(nullable: false, maxLength: 150),
                        Name = c.String(nullable: false, maxLength: 150),
                        IsMaster = c.Boolean(nullable: false),
                        ParentAppraisalCategoryCode = c.Short(),
                        HasChildren = c.Boolean(nullable: false),
                        IsActive = c.Short(nullable: false),
                        LastUpdatedBy = c.Int(nullable: false),
                        LastUpdatedDate = c.DateTime(nullable: false),
                        LastUpdatedUser = c.String(nullable: false, maxLength: 10),
                        ActiveUpdatedBy = c.Int(),
                        ActiveUpdatedDate = c.DateTime(),
                        ActiveUpdatedUser = c.String(maxLength: 10),
                        CalculationMethodCode = c.Short(nullable: false),
                        Sort = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AppraisalCategoryCode)
                .ForeignKey("Appraisal.CalculationMethod", t => t.CalculationMethodCode)
                .Index(t => t.CalculationMethodCode);
            
        }
        
        /// <summary>
        /// Reverses Up in the opposite order: the constraint first, then the index on its column,
        /// then the table. CalculationMethod is left in place because the other migration owns it.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("Appraisal.AppraisalCategory", "CalculationMethodCode", "Appraisal.CalculationMethod");
            DropIndex("Appraisal.AppraisalCategory", new[] { "CalculationMethodCode" });
            DropTable("Appraisal.AppraisalCategory");
        }
    }
}
