/*
 * Entity Framework migration that creates Appraisal.EvaluationItemComment, which stores one
 * required comment string per row beside cycle, employee and element codes.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableEvaluationItemComment : DbMigration
    {
        public override void Up()
        {
            // Only the identity column is keyed; the three codes get no foreign keys, indexes or
            // uniqueness, so rows may repeat a combination.
            CreateTable(
                "Appraisal.EvaluationItemComment",
                c => new
                    {
                        EvaluationItemCommentCode = c.Int(nullable: false, identity: true),
                        CycleCode = c.Int(nullable: false),
                        EmployeeCode = c.Int(nullable: false),
                        ElementCode = c.Int(nullable: false),
                        Comment = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.EvaluationItemCommentCode);
            
        }
        
        public override void Down()
        {
            // Dropping the table deletes every stored comment.
            DropTable("Appraisal.EvaluationItemComment");
        }
    }
}
