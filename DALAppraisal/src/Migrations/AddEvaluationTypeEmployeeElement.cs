/*
 * Defines a schema migration that adds an evaluation-type employee element header table and its
 * detail table to the Appraisal schema. Up creates the header first because the detail table's
 * foreign key points at it. Down undoes the work in reverse: foreign keys, then indexes, then
 * tables, with detail before header. The Designer part supplies the migration Id and the target
 * model read from resources.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddEvaluationTypeEmployeeElement : DbMigration
    {
        /// <summary>
        /// Each header row holds one employee, one evaluation period and one evaluation type.
        /// EmployeeID gets no foreign key or index here, so the database does not check it against
        /// any employee table.
        /// </summary>
        public override void Up()
        {
            // The Created columns are required while the Modified pair is nullable, so a row can
            // exist before any edit is recorded. The identity key is generated by the database on
            // insert.
            CreateTable(
                "Appraisal.EvaluationTypeEmployeeElement",
                c => new
                    {
                        EvaluationTypeEmployeeElementCode = c.Int(nullable: false, identity: true),
                        EvaluationPeriodCode = c.Int(nullable: false),
                        EvaluationTypeCode = c.Int(nullable: false),
                        EmployeeID = c.Int(nullable: false),
                        IsFinalApproved = c.Boolean(nullable: false),
                        CreatedByUser = c.Int(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        ModifiedByUser = c.Int(),
                        ModifiedDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.EvaluationTypeEmployeeElementCode)
                .ForeignKey("Appraisal.EvaluationPeriod", t => t.EvaluationPeriodCode)
                .ForeignKey("Appraisal.EvaluationType", t => t.EvaluationTypeCode)
                .Index(t => t.EvaluationTypeCode)
                .Index(t => t.EvaluationPeriodCode);
            
            // Each detail row links an appraisal category and element to one header row.
            // ParentEvaluationTypeEmployeeElementDetailCode is nullable text with no foreign key,
            // so the database does not enforce any parent link between detail rows.
            CreateTable(
                "Appraisal.EvaluationTypeEmployeeElementDetail",
                c => new
                    {
                        EvaluationTypeEmployeeElementDetailCode = c.Int(nullable: false, identity: true),
                        AppraisalCategoryCode = c.Int(nullable: false),
                        AppraisalElementCode = c.Int(nullable: false),
                        EvaluationTypeEmployeeElementCode = c.Int(nullable: false),
                        IsHasParent = c.Boolean(nullable: false),
                        ParentEvaluationTypeEmployeeElementDetailCode = c.String(),
                    })
                .PrimaryKey(t => t.EvaluationTypeEmployeeElementDetailCode)
                .ForeignKey("Appraisal.AppraisalCategory", t => t.AppraisalCategoryCode)
                .ForeignKey("Appraisal.AppraisalElement", t => t.AppraisalElementCode)
                .ForeignKey("Appraisal.EvaluationTypeEmployeeElement", t => t.EvaluationTypeEmployeeElementCode)
                .Index(t => t.EvaluationTypeEmployeeElementCode)
                .Index(t => t.AppraisalElementCode)
                .Index(t => t.AppraisalCategoryCode);
            
        }
        
        public override void Down()
        {
            // Foreign keys go first: the detail table's key to the header must be gone before the
            // header table can be dropped.
            DropForeignKey("Appraisal.EvaluationTypeEmployeeElementDetail", "EvaluationTypeEmployeeElementCode", "Appraisal.EvaluationTypeEmployeeElement");
            DropForeignKey("Appraisal.EvaluationTypeEmployeeElementDetail", "AppraisalElementCode", "Appraisal.AppraisalElement");
            DropForeignKey("Appraisal.EvaluationTypeEmployeeElementDetail", "AppraisalCategoryCode", "Appraisal.AppraisalCategory");
            DropForeignKey("Appraisal.EvaluationTypeEmployeeElement", "EvaluationTypeCode", "Appraisal.EvaluationType");
            DropForeignKey("Appraisal.EvaluationTypeEmployeeElement", "EvaluationPeriodCode", "Appraisal.EvaluationPeriod");
            DropIndex("Appraisal.EvaluationTypeEmployeeElementDetail", new[] { "AppraisalCategoryCode" });
            DropIndex("Appraisal.EvaluationTypeEmployeeElementDetail", new[] { "AppraisalElementCode" });
            DropIndex("Appraisal.EvaluationTypeEmployeeElementDetail", new[] { "EvaluationTypeEmployeeElementCode" });
            DropIndex("Appraisal.EvaluationTypeEmployeeElement", new[] { "EvaluationPeriodCode" });
            DropIndex("Appraisal.EvaluationTypeEmployeeElement", new[] { "EvaluationTypeCode" });
            // Detail is dropped before header, the reverse of the creation order in Up, and all
            // rows in both tables are lost.
            DropTable("Appraisal.EvaluationTypeEmployeeElementDetail");
            DropTable("Appraisal.EvaluationTypeEmployeeElement");
        }
    }
}
