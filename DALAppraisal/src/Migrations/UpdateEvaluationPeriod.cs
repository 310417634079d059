/*
 * Adds a non-nullable boolean IsStarted column to Appraisal.EvaluationPeriod with a Default
 * annotation of "0", and Down drops it. DropIsStartedEvaluationPeriod's Up performs the same drop.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationPeriod : DbMigration
    {
        public override void Up()
        {
            // The annotation moves from null to "0", so the column is created already carrying
            // Default "0".
            AddColumn("Appraisal.EvaluationPeriod", "IsStarted", c => c.Boolean(nullable: false, annotations: new Dictionary<string, AnnotationValues> { { "Default", new AnnotationValues(oldValue: null, newValue: "0") } }));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationPeriod", "IsStarted", removedAnnotations: new Dictionary<string, object> { { "Default", "0" } });
        }
    }
}
