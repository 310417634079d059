/*
 * Creates a table linking an evaluation type to an allowed-evaluate code, with a foreign key and
 * an index on the evaluation type column. Down removes these in reverse order: the key, then the
 * index, then the table.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddEvaluationTypeAllowedEvaluate : DbMigration
    {
        public override void Up()
        {
            // The surrogate key is an identity column, so inserts leave
            // EvaluationTypeAllowedEvaluateCode to the database; in this table only
            // EvaluationTypeCode carries a foreign key, and AllowedEvaluateCode is a plain
            // required integer.
            CreateTable(
                "Appraisal.EvaluationTypeAllowedEvaluate",
                c => new
                    {
                        EvaluationTypeAllowedEvaluateCode = c.Int(nullable: false, identity: true),
                        EvaluationTypeCode = c.Int(nullable: false),
                        AllowedEvaluateCode = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EvaluationTypeAllowedEvaluateCode)
                .ForeignKey("Appraisal.EvaluationType", t => t.EvaluationTypeCode)
                .Index(t => t.EvaluationTypeCode);
            
        }
        
        public override void Down()
        {
            DropForeignKey("Appraisal.EvaluationTypeAllowedEvaluate", "EvaluationTypeCode", "Appraisal.EvaluationType");
            DropIndex("Appraisal.EvaluationTypeAllowedEvaluate", new[] { "EvaluationTypeCode" });
            DropTable("Appraisal.EvaluationTypeAllowedEvaluate");
        }
    }
}
