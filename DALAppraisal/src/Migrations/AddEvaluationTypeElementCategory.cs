namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddEvaluationTypeElementCategory : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                    "Appraisal.EvaluationTypeElementCategory",
                    c => new
                        {
                            EvaluationTypeElementCategoryCode = c.Int(nullable: false, identity: true),
                            EvaluationPeriodCode = c.Int(nullable: false),
                            EvaluationTypeCode = c.Int(nullable: false),
                            IsCancel = c.Boolean(nullable: false),
                            IsActive = c.Boolean(nullable: false),
                            OrganizationCode = c.Int(nullable: false),
                            InputDate = c.DateTime(nullable: false),
                            InputPerson = c.Int(),
                            ModifiedDate = c.DateTime(),
                        })
                .PrimaryKey(t => t.EvaluationTypeElementCategoryCode)
                .ForeignKey("Appraisal.EvaluationPeriod", t => t.EvaluationPeriodCode)
                .ForeignKey("Appraisal.EvaluationType", t => t.EvaluationTypeCode)
                .Index(t => t.EvaluationTypeCode)
                .Index(t => t.EvaluationPeriodCode);
            
            CreateTable(
                    "Appraisal.EvaluationTypeElementCategoryDetail",
                    c => new
                        {
                            EvaluationTypeElementCategoryDetailCode = c.Int(nullable: false, identity: true),
                            EvaluationTypeElementCategoryCode = c.Int(nullable: false),
                            AppraisalElementCode = c.Int(nullable: false),
                            AppraisalCategoryCode = c.Int(nullable: false),
                        })
                .PrimaryKey(t => t.EvaluationTypeElementCategoryDetailCode)
                .ForeignKey("Appraisal.AppraisalCategory", t => t.AppraisalCategoryCode)
                .ForeignKey("Appraisal.AppraisalElement", t => t.AppraisalElementCode)
                .ForeignKey("Appraisal.EvaluationTypeElementCategory", t => t.EvaluationTypeElementCategoryCode)
                .Index(t => t.EvaluationTypeElementCategoryCode)
                .Index(t => t.AppraisalElementCode)
                .Index(t => t.AppraisalCategoryCode);
            
        }
        
        public override void Down()
        {
            DropForeignKey("Appraisal.EvaluationTypeElementCategoryDetail", "EvaluationTypeElementCategoryCode", "Appraisal.EvaluationTypeElementCategory");
            DropForeignKey("Appraisal.EvaluationTypeElementCategoryDetail", "AppraisalElementCode", "Appraisal.AppraisalElement");
            DropForeignKey("Appraisal.EvaluationTypeElementCategoryDetail", "AppraisalCategoryCode", "Appraisal.AppraisalCategory");
            DropForeignKey("Appraisal.EvaluationTypeElementCategory", "EvaluationTypeCode", "Appraisal.EvaluationType");
            DropForeignKey("Appraisal.EvaluationTypeElementCategory", "EvaluationPeriodCode", "Appraisal.EvaluationPeriod");
            DropIndex("Appraisal.EvaluationTypeElementCategoryDetail", new[] { "AppraisalCategoryCode" });
            DropIndex("Appraisal.EvaluationTypeElementCategoryDetail", new[] { "AppraisalElementCode" });
            DropIndex("Appraisal.EvaluationTypeElementCategoryDetail", new[] { "EvaluationTypeElementCategoryCode" });
            DropIndex("Appraisal.EvaluationTypeElementCategory", new[] { "EvaluationPeriodCode" });
            DropIndex("Appraisal.EvaluationTypeElementCategory", new[] { "EvaluationTypeCode" });
            DropTable("Appraisal.EvaluationTypeElementCategoryDetail");
            DropTable("Appraisal.EvaluationTypeElementCategory");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202209150746181_AddEvaluationTypeElementCategory"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddEvaluationTypeElementCategory));
    }
}
