/*
 * Adds a non-nullable byte Status column to Appraisal.EvaluationPeriod with a Default annotation
 * of "0", and drops it again in Down.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class AddStatusEvaluationPeriod : DbMigration
    {
        public override void Up()
        {
            // The annotation goes from null to "0", which marks Default as newly added rather than
            // changed.
            AddColumn("Appraisal.EvaluationPeriod", "Status", c => c.Byte(nullable: false, annotations: new Dictionary<string, AnnotationValues> { { "Default", new AnnotationValues(oldValue: null, newValue: "0") } }));
        }
        
        public override void Down()
        {
            // removedAnnotations repeats the Default "0" that Up attached, so the drop reports
            // that annotation as removed.
            DropColumn("Appraisal.EvaluationPeriod", "Status", removedAnnotations: new Dictionary<string, object> { { "Default", "0" } });
        }
    }
}
