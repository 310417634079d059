using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
        
namespace DAL.Appraisal.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpdateEvaluationSetup : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateEvaluationSetup));
        
        string IMigrationMetadata.Id
        {
            get { return "202002131346227_UpdateEvaluationSetup"; }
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
            AddColumn("Appraisal.EvaluationTypeSetup", "MaxEvalFromOtherDepartmentType", c => c.Byte(nullable: false));
            AddColumn("Appraisal.EvaluationTypeSetup", "MaxEvalFromOtherDepartment", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationTypeSetup", "MaxEvalFromOtherDepartment");
            DropColumn("Appraisal.EvaluationTypeSetup", "MaxEvalFromOtherDepartmentType");
        }
    }
}
