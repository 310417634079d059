/*
 * Adds a required Boolean column SpecifiedEvaluate to Appraisal.EvaluationTypeCategory, tagged
 * with a column annotation named Default whose value is "0"; Down drops the column.
 */
namespace DAL.Appraisal.Migrations {
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class ModifyEvaluationTypeCategory : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationTypeCategory", "SpecifiedEvaluate", c => c.Boolean(nullable: false,
                annotations: new Dictionary<string, AnnotationValues>
                {
                    { "Default", new AnnotationValues(oldValue: null, newValue: "0") },
                }));
        }
        
        public override void Down()
        {
            // Down passes the same annotation as removed, so the model annotation recorded by Up
            // is undone together with the column.
            DropColumn("Appraisal.EvaluationTypeCategory", "SpecifiedEvaluate",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "Default", "0" },
                });
        }
    }
}
