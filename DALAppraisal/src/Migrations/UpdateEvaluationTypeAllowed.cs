using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
        
namespace DAL.Appraisal.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpdateEvaluationTypeAllowed : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateEvaluationTypeAllowed));
        
        string IMigrationMetadata.Id
        {
            get { return "202002161337466_UpdateEvaluationTypeAllowed"; }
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
            AddColumn("Appraisal.EvaluationTypeAllowedEvaluate", "IsSupervisor", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationTypeAllowedEvaluate", "IsSupervisor", removedAnnotations: new Dictionary<string, object>
            {
                { "Default", "0" },
            });
        }
    }
}
