using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
        
namespace DAL.Appraisal.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class EditEvaluationPeriodAddStepNumbe : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(EditEvaluationPeriodAddStepNumbe));
        
        string IMigrationMetadata.Id
        {
            get { return "202002161259030_EditEvaluationPeriodAddStepNumbe"; }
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
            AddColumn("Appraisal.EvaluationPeriod", "StepNumber", c => c.Int(nullable: false, defaultValue: 0));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationPeriod", "StepNumber", removedAnnotations: new Dictionary<string, object>
            {
                { "Default", "0" },
            });
        }
    }
}
