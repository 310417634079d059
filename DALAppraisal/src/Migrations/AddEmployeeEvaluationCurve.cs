namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddEmployeeEvaluationCurve : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddEmployeeEvaluationCurve));
        
        string IMigrationMetadata.Id
        {
            get { return "202107131140284_AddEmployeeEvaluationCurve"; }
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
                "Appraisal.EmployeeEvaluationCurve",
                c => new
                    {
                        EmployeeEvaluationCurveCode = c.Int(nullable: false, identity: true),
                        EvaluationOptionCode = c.Int(nullable: false),
                        EmployeeTypeCode = c.Int(nullable: false),
                        EvaluationCriteriaTypeCode = c.Int(nullable: false),
                        CurveStatus = c.Boolean(nullable: false,
                            annotations: new System.Collections.Generic.Dictionary<string, AnnotationValues>
                            {
                                {
                                    "Default",
                                    new AnnotationValues(oldValue: null, newValue: "0")
                                },
                            }),
                        EffectiveTypeCode = c.Int(nullable: false),
                        EffectiveDate = c.DateTime(nullable: false),
                        ExpiryTypeCode = c.Int(),
                        ExpiryDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.EmployeeEvaluationCurveCode);
            
            CreateTable(
                "Appraisal.EmployeeEvaluationCurveDetails",
                c => new
                    {
                        EmployeeEvaluationCurveDetailCode = c.Int(nullable: false, identity: true),
                        EmployeeEvaluationCurveCode = c.Int(nullable: false),
                        EvaluationGradeCode = c.Int(nullable: false),
                        GradeName = c.String(maxLength: 20),
                        GradeAlias = c.String(maxLength: 20),
                        GradeDescription = c.String(maxLength: 20),
                        DistributionRate = c.Double(nullable: false),
                        ScoreRangeFrom = c.Int(nullable: false),
                        ScoreRangeTo = c.Int(nullable: false),
                        FinalScore = c.Double(nullable: false),
                        DataScope = c.Int(),
                        RecordTime = c.DateTime(),
                    })
                .PrimaryKey(t => t.EmployeeEvaluationCurveDetailCode)
                .ForeignKey("Appraisal.EmployeeEvaluationCurve", t => t.EmployeeEvaluationCurveCode)
                .Index(t => t.EmployeeEvaluationCurveCode);
            
        }
        
        public override void Down()
        {
            DropForeignKey("Appraisal.EmployeeEvaluationCurveDetails", "EmployeeEvaluationCurveCode", "Appraisal.EmployeeEvaluationCurve");
            DropIndex("Appraisal.EmployeeEvaluationCurveDetails", new[] { "EmployeeEvaluationCurveCode" });
            DropTable("Appraisal.EmployeeEvaluationCurveDetails");
            DropTable("Appraisal.EmployeeEvaluationCurve",
                removedColumnAnnotations: new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<string, object>>
                {
                    {
                        "CurveStatus",
                        new System.Collections.Generic.Dictionary<string, object>
                        {
                            { "Default", "0" },
                        }
                    },
                });
        }
    }
}
