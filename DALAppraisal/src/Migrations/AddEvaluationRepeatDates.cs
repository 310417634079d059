using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
        
namespace DAL.Appraisal.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddEvaluationRepeatDates : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddEvaluationRepeatDates));
        
        string IMigrationMetadata.Id
        {
            get { return "202002171312420_AddEvaluationRepeatDates"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "Appraisal.EvaluationRepeatDates",
                c => new
                    {
                        EvaluationRepeatDateCode = c.Int(nullable: false, identity: true),
                        EvaluationTypeCode = c.Int(nullable: false),
                        StartDate = c.DateTime(nullable: false),
                        EndDate = c.DateTime(nullable: false),
                        Display = c.Int(nullable: false),
                        Hidden = c.Int(nullable: false),
                        Inactive = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EvaluationRepeatDateCode)
                .ForeignKey("Appraisal.EvaluationType", t => t.EvaluationTypeCode)
                .Index(t => t.EvaluationTypeCode);
            
        }
        
        public override void Down()
        {
            DropForeignKey("Appraisal.EvaluationRepeatDates", "EvaluationTypeCode", "Appraisal.EvaluationType");
            DropIndex("Appraisal.EvaluationRepeatDates", new[] { "EvaluationTypeCode" });
            DropTable("Appraisal.EvaluationRepeatDates");
        }
    }
}
