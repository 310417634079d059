namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpdateEvaluationTypeElementCategory : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationTypeElementCategory", "SendToEmployeeDate", c => c.DateTime());
            DropColumn("Appraisal.EvaluationTypeElementCategory", "IsFinalApproved");
        }
        
        public override void Down()
        {
            AddColumn("Appraisal.EvaluationTypeElementCategory", "IsFinalApproved", c => c.Boolean(nullable: false));
            DropColumn("Appraisal.EvaluationTypeElementCategory", "SendToEmployeeDate");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202209200636273_UpdateEvaluationTypeElementCategory"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateEvaluationTypeElementCategory));
    }
}
