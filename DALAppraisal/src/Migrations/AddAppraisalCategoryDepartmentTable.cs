/*
 * Creates the Appraisal.AppraisalCategoryDepartment table, which links an appraisal category to
 * department and location codes, and Down removes it again.
 */
using System.Data.Entity.Migrations;

namespace DAL.Appraisal.Migrations
{
    public partial class AddAppraisalCategoryDepartmentTable : DbMigration
    {
        public override void Up()
        {
            // Only AppraisalCategoryCode gets a foreign key and an index. DepartmentCode and
            // LocationOpenCode are plain required integers with no constraint in this migration.
            CreateTable(
                "Appraisal.AppraisalCategoryDepartment",
                c => new
                    {
                        AppraisalCategoryDepartmentCode = c.Int(nullable: false, identity: true),
                        AppraisalCategoryCode = c.Int(nullable: false),
                        DepartmentCode = c.Int(nullable: false),
                        LocationOpenCode = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AppraisalCategoryDepartmentCode)
                .ForeignKey("Appraisal.AppraisalCategory", t => t.AppraisalCategoryCode)
                .Index(t => t.AppraisalCategoryCode);
        }
        
        public override void Down()
        {
            // Down undoes Up in reverse: first the foreign key, then its index, then the table,
            // mirroring the order in which Up built them.
            DropForeignKey("Appraisal.AppraisalCategoryDepartment", "AppraisalCategoryCode", "Appraisal.AppraisalCategory");
            DropIndex("Appraisal.AppraisalCategoryDepartment", new[] { "AppraisalCategoryCode" });
            DropTable("Appraisal.AppraisalCategoryDepartment");
        }
    }
}
