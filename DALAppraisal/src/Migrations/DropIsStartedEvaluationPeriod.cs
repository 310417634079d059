/*
 * Removes the boolean IsStarted column from Appraisal.EvaluationPeriod, undoing
 * UpdateEvaluationPeriod's Up; Down re-creates it as non-nullable with a Default annotation of
 * "0".
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class DropIsStartedEvaluationPeriod : DbMigration
    {
        public override void Up()
        {
            DropColumn("Appraisal.EvaluationPeriod", "IsStarted", removedAnnotations: new Dictionary<string, object> { { "Default", "0" } });
        }
        
        public override void Down()
        {
            // Values lost when Up dropped the column are not brought back; re-adding restores only
            // the column's shape and annotation.
            AddColumn("Appraisal.EvaluationPeriod", "IsStarted", c => c.Boolean(nullable: false, annotations: new Dictionary<string, AnnotationValues> { { "Default", new AnnotationValues(oldValue: null, newValue: "0") } }));
        }
    }
}
