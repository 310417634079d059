/*
 * Creates the Appraisal.EvaluationItemCourse table when the migration is applied and drops it
 * again when reverted, so Down exactly undoes Up.
 */
namespace DAL.Appraisal.Migrations {
    using System.Data.Entity.Migrations;
    
    public partial class AddEvaluationItemCourse : DbMigration
    {
        public override void Up()
        {
            // The key is an identity column, so the database assigns it on insert; all four range
            // bounds are required, and no check here ties a minimum to its maximum.
            CreateTable(
                "Appraisal.EvaluationItemCourse",
                c => new
                    {
                        EvaluationItemCourseCode = c.Int(nullable: false, identity: true),
                        MinYear = c.Int(nullable: false),
                        MaxYear = c.Int(nullable: false),
                        MinAge = c.Int(nullable: false),
                        MaxAge = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EvaluationItemCourseCode);
            
        }
        
        public override void Down()
        {
            DropTable("Appraisal.EvaluationItemCourse");
        }
    }
}
