namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddEvaluationTypeTable : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddEvaluationTypeTable));
        
        string IMigrationMetadata.Id
        {
            get { return "201903031236216_AddEvaluationTypeTable"; }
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
                "Appraisal.EvaluationTypeCategory",
                c => new
                    {
                        EvaluationTypeCategoryCode = c.Int(nullable: false, identity: true),
                        EvaluationTypeCode = c.Int(nullable: false),
                        AppraisalCategoryCode = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EvaluationTypeCategoryCode)
                .ForeignKey("Appraisal.AppraisalCategory", t => t.AppraisalCategoryCode)
                .ForeignKey("Appraisal.EvaluationType", t => t.EvaluationTypeCode)
                .Index(t => t.AppraisalCategoryCode)
                .Index(t => t.EvaluationTypeCode);
            
            CreateTable(
                "Appraisal.EvaluationType",
                c => new
                    {
                        EvaluationTypeCode = c.Int(nullable: false, identity: true),
                        EvaluationTypeNameVi = c.String(nullable: false, maxLength: 150),
                        EvaluationTypeNameEn = c.String(nullable: false, maxLength: 150),
                        DayOffMaximum = c.Int(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        MinimumChildren = c.Int(),
                        MaximumChildren = c.Int(),
                        ModifiedDays = c.Int(nullable: false),
                        ModifiedBeginMonth = c.DateTime(nullable: false),
                        ModifiedSeniorityDays = c.String(nullable: false, maxLength: 10),
                        ContractYear = c.Int(),
                        ContractDuration = c.DateTime(),
                        ContractYearConvert = c.String(maxLength: 10),
                        ChildDays = c.Boolean(nullable: false),
                        SeniorityYear = c.Byte(),
                        SeniorityMonth = c.Byte(),
                        MinimumAgeFemale = c.String(maxLength: 2),
                        MinimumAgeFemaleConvert = c.String(maxLength: 2),
                        MinimumAgeMale = c.String(maxLength: 4),
                        MinimumAgeMaleConvert = c.String(maxLength: 4),
                        DaysMinimumPregnant = c.String(maxLength: 6),
                        DaysMinimumPregnantConvert = c.String(maxLength: 6),
                        DaysMustAbsentPregnant = c.String(maxLength: 30),
                        DaysMustAbsentPregnantConvert = c.String(maxLength: 30),
                        SeniorityYearConvert = c.Byte(),
                        SeniorityMonthConvert = c.Byte(),
                        ModifiedBeginMonthConvert = c.DateTime(),
                        ContractDurationConvert = c.DateTime(),
                        CreatedDate = c.DateTime(),
                        ModifiedDate = c.DateTime(),
                        AuthorisedDate = c.DateTime(),
                        IsDeleted = c.Boolean(nullable: false),
                        IsAuthorised = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.EvaluationTypeCode);
            
            CreateTable(
                "Appraisal.EvaluationTypeEmployee",
                c => new
                    {
                        EvaluationTypeEmployeeCode = c.Int(nullable: false, identity: true),
                        EvaluationTypeCode = c.Int(nullable: false),
                        OrderBy = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EvaluationTypeEmployeeCode)
                .ForeignKey("Appraisal.EvaluationType", t => t.EvaluationTypeCode)
                .Index(t => t.EvaluationTypeCode);
            
        }
        
        public override void Down()
        {
            DropForeignKey("Appraisal.EvaluationTypeCategory", "EvaluationTypeCode", "Appraisal.EvaluationType");
            DropForeignKey("Appraisal.EvaluationTypeEmployee", "EvaluationTypeCode", "Appraisal.EvaluationType");
            DropForeignKey("Appraisal.EvaluationTypeCategory", "AppraisalCategoryCode", "Appraisal.AppraisalCategory");
            DropIndex("Appraisal.EvaluationTypeEmployee", new[] { "EvaluationTypeCode" });
            DropIndex("Appraisal.EvaluationTypeCategory", new[] { "EvaluationTypeCode" });
            DropIndex("Appraisal.EvaluationTypeCategory", new[] { "AppraisalCategoryCode" });
            DropTable("Appraisal.EvaluationTypeEmployee");
            DropTable("Appraisal.EvaluationType");
            DropTable("Appraisal.EvaluationTypeCategory");
        }
    }
}
