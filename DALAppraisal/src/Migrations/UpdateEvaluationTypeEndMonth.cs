/*
 * Adds three required boolean flags, UntilEndMontHiring, UntilEndMontContract and
 * UntilEndMontProbation, to Appraisal.EvaluationType, each carrying a "Default" annotation of "0",
 * and Down drops them again.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationTypeEndMonth : DbMigration
    {
        public override void Up()
        {
            // All three columns are built the same way and are non-nullable. The annotation is
            // stored as the string "0" rather than a boolean, and its oldValue of null marks it as
            // added together with the column.
            AddColumn("Appraisal.EvaluationType", "UntilEndMontHiring", c => c.Boolean(nullable: false,
                annotations: new Dictionary<string, AnnotationValues>
                {
                    { 
                        "Default",
                        new AnnotationValues(oldValue: null, newValue: "0")
                    },
                }));
            AddColumn("Appraisal.EvaluationType", "UntilEndMontContract", c => c.Boolean(nullable: false,
                annotations: new Dictionary<string, AnnotationValues>
                {
                    { 
                        "Default",
                        new AnnotationValues(oldValue: null, newValue: "0")
                    },
                }));
            AddColumn("Appraisal.EvaluationType", "UntilEndMontProbation", c => c.Boolean(nullable: false,
                annotations: new Dictionary<string, AnnotationValues>
                {
                    { 
                        "Default",
                        new AnnotationValues(oldValue: null, newValue: "0")
                    },
                }));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of the order in which Up added them. Each
            // removedAnnotations entry repeats the "0" default, so the annotation is recorded as
            // removed along with its column.
            DropColumn("Appraisal.EvaluationType", "UntilEndMontProbation",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "Default", "0" },
                });
            DropColumn("Appraisal.EvaluationType", "UntilEndMontContract",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "Default", "0" },
                });
            DropColumn("Appraisal.EvaluationType", "UntilEndMontHiring",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "Default", "0" },
                });
        }
    }
}
