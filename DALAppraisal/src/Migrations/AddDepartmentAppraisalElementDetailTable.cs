/*
 * Entity Framework migration that adds Appraisal.DepartmentAppraisalElementDetail, a table linking
 * rows of Appraisal.DepartmentAppraisalElement to rows of Appraisal.AppraisalElement. Each link is
 * a required foreign key with its own index, so both referenced tables must already exist when Up
 * runs. Down takes the table apart in reverse.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDepartmentAppraisalElementDetailTable : DbMigration
    {
        public override void Up()
        {
            // OrderBy is the only nullable column, so a detail row can be stored with no OrderBy
            // value.
            CreateTable(
                "Appraisal.DepartmentAppraisalElementDetail",
                c => new
                    {
                        DepartmentAppraisalElementDetailCode = c.Int(nullable: false, identity: true),
                        AppraisalElementCode = c.Int(nullable: false),
                        DepartmentAppraisalElementCode = c.Int(nullable: false),
                        OrderBy = c.Int(),
                    })
                .PrimaryKey(t => t.DepartmentAppraisalElementDetailCode)
                .ForeignKey("Appraisal.AppraisalElement", t => t.AppraisalElementCode)
                .ForeignKey("Appraisal.DepartmentAppraisalElement", t => t.DepartmentAppraisalElementCode)
                .Index(t => t.DepartmentAppraisalElementCode)
                .Index(t => t.AppraisalElementCode);
            
        }
        
        public override void Down()
        {
            // Both foreign keys are dropped before the indexes and the table, and each group goes
            // in the reverse of the order Up added it in.
            DropForeignKey("Appraisal.DepartmentAppraisalElementDetail", "DepartmentAppraisalElementCode", "Appraisal.DepartmentAppraisalElement");
            DropForeignKey("Appraisal.DepartmentAppraisalElementDetail", "AppraisalElementCode", "Appraisal.AppraisalElement");
            DropIndex("Appraisal.DepartmentAppraisalElementDetail", new[] { "AppraisalElementCode" });
            DropIndex("Appraisal.DepartmentAppraisalElementDetail", new[] { "DepartmentAppraisalElementCode" });
            DropTable("Appraisal.DepartmentAppraisalElementDetail");
        }
    }
}
