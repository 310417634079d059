/*
 * Entity Framework migration that creates Appraisal.DepartmentAppraisalElement, where each row
 * pairs a short department code and orientation code with a name and a required
 * Appraisal.AppraisalCategory reference. Up builds the table with an identity key and an indexed
 * foreign key; Down drops them in reverse.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDepartmentAppraisalElementTable : DbMigration
    {
        public override void Up()
        {
            // The lengths are enforced by the database, so a DepartmentCode over 4 characters or
            // an OrientationCode over 6 is rejected on insert.
            CreateTable(
                "Appraisal.DepartmentAppraisalElement",
                c => new
                    {
                        DepartmentAppraisalElementCode = c.Int(nullable: false, identity: true),
                        DepartmentCode = c.String(nullable: false, maxLength: 4),
                        OrientationCode = c.String(nullable: false, maxLength: 6),
                        DepartmentAppraisalElementName = c.String(nullable: false, maxLength: 30),
                        AppraisalCategoryCode = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DepartmentAppraisalElementCode)
                .ForeignKey("Appraisal.AppraisalCategory", t => t.AppraisalCategoryCode)
                .Index(t => t.AppraisalCategoryCode);
            
        }
        
        public override void Down()
        {
            // The constraint goes first, then its index, then the table.
            DropForeignKey("Appraisal.DepartmentAppraisalElement", "AppraisalCategoryCode", "Appraisal.AppraisalCategory");
            DropIndex("Appraisal.DepartmentAppraisalElement", new[] { "AppraisalCategoryCode" });
            DropTable("Appraisal.DepartmentAppraisalElement");
        }
    }
}
