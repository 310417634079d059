/*
 * Entity Framework 6 migration that adds the Appraisal.EmployeeEvaluation table and takes it away
 * again. Each row is tied to an evaluation period and an evaluation type through foreign keys. The
 * partial class's metadata half supplies the migration Id and the target model that the migrations
 * runner uses to order and compare migrations.
 */
namespace DAL.Appraisal.Migrations {
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class AddEmployeeEvaluationTable : DbMigration {
        /// <summary>
        /// Builds the whole table in one fluent chain: the columns, an identity primary key,
        /// foreign keys to EvaluationPeriod and EvaluationType, and an index on each of those key
        /// columns.
        /// </summary>
        public override void Up() {
            // Status carries a custom "Default" column annotation going from null to "0", so the
            // annotation is recorded together with the column definition.
            CreateTable(
                "Appraisal.EmployeeEvaluation",
                c => new {
                        EmployeeEvaluationCode = c.Int(nullable: false, identity: true),
                        EvaluationPeriodCode = c.Int(nullable: false),
                        EvaluationTypeCode = c.Int(nullable: false),
                        TypeCategory = c.String(nullable: false, maxLength: 4),
                        CompanyCode = c.String(nullable: false, maxLength: 6),
                        BranchCode = c.String(nullable: false, maxLength: 2),
                        DepartmentCode = c.Int(nullable: false),
                        PositionCode = c.Int(nullable: false),
                        ManagerDate = c.DateTime(nullable: false),
                        ManagerCode = c.String(nullable: false, maxLength: 10),
                        EditedBy = c.Int(),
                        EditedDate = c.DateTime(),
                        EditedReason = c.String(nullable: false, maxLength: 10),
                        Status = c.Int(nullable: false,
                            annotations: new Dictionary<string, AnnotationValues>
                            {
                                { 
                                    "Default",
                                    new AnnotationValues(oldValue: null, newValue: "0")
                                },
                            }),
                        EmployeeEvaluationStatus = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.EmployeeEvaluationCode)
                .ForeignKey("Appraisal.EvaluationPeriod", t => t.EvaluationPeriodCode)
                .ForeignKey("Appraisal.EvaluationType", t => t.EvaluationTypeCode)
                .Index(t => t.EvaluationTypeCode)
                .Index(t => t.EvaluationPeriodCode);
            
        }
        
        /// <summary>
        /// Reverses Up, so running Up and then Down leaves the schema without this table.
        /// </summary>
        public override void Down() {
            // Steps run in the opposite order to Up: foreign keys go first, then the indexes on
            // their columns, then the table itself.
            DropForeignKey("Appraisal.EmployeeEvaluation", "EvaluationTypeCode", "Appraisal.EvaluationType");
            DropForeignKey("Appraisal.EmployeeEvaluation", "EvaluationPeriodCode", "Appraisal.EvaluationPeriod");
            DropIndex("Appraisal.EmployeeEvaluation", new[] { "EvaluationPeriodCode" });
            DropIndex("Appraisal.EmployeeEvaluation", new[] { "EvaluationTypeCode" });
            // removedColumnAnnotations repeats Status's "Default" value of "0", so the annotation
            // removed here matches the one Up added.
            DropTable("Appraisal.EmployeeEvaluation",
                removedColumnAnnotations: new Dictionary<string, IDictionary<string, object>>
                {
                    {
                        "Status",
                        new Dictionary<string, object>
                        {
                            { "Default", "0" },
                        }
                    },
                });
        }
    }
}
