using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DAL.Appraisal.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpdateEmployeeEvaluationCurve : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateEmployeeEvaluationCurve));
        
        string IMigrationMetadata.Id
        {
            get { return "202107131344440_UpdateEmployeeEvaluationCurve"; }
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
            AlterColumn("Appraisal.EmployeeEvaluationCurve", "CurveStatus", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("Appraisal.EmployeeEvaluationCurve", "CurveStatus", c => c.Boolean(nullable: false));
        }
    }
}
