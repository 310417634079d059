/*
 * Entity Framework migration that adds and removes the Appraisal.DepartmentEvaluation table, which
 * links to Appraisal.EvaluationType through an indexed foreign key; Up creates it and Down drops
 * it in reverse order.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDepartmentEvaluationTable : DbMigration
    {
        /// <summary>
        /// Appraisal.EvaluationType must already exist, since the new foreign key references it.
        /// GoalsId, SkillsId and DepartmentCode, a string of up to 4 characters, get no foreign
        /// key, so the database does not check them against other tables.
        /// </summary>
        public override void Up()
        {
            // One row per department evaluation. Every column is required, and CreatedBy holds at
            // most 10 characters.
            CreateTable(
                "Appraisal.DepartmentEvaluation",
                c => new
                    {
                        DepartmentEvaluationCode = c.Int(nullable: false, identity: true),
                        DepartmentCode = c.String(nullable: false, maxLength: 4),
                        EvaluationTypeCode = c.Int(nullable: false),
                        GoalsId = c.Int(nullable: false),
                        SkillsId = c.Int(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(nullable: false, maxLength: 10),
                    })
                .PrimaryKey(t => t.DepartmentEvaluationCode)
                .ForeignKey("Appraisal.EvaluationType", t => t.EvaluationTypeCode)
                .Index(t => t.EvaluationTypeCode);
            
        }
        
        public override void Down()
        {
            // The constraint is dropped before its index and the table, reversing the order in
            // which Up created them.
            DropForeignKey("Appraisal.DepartmentEvaluation", "EvaluationTypeCode", "Appraisal.EvaluationType");
            DropIndex("Appraisal.DepartmentEvaluation", new[] { "EvaluationTypeCode" });
            DropTable("Appraisal.DepartmentEvaluation");
        }
    }
}
