/*
 * Extends Appraisal.EvaluationTypeEmployeeElementFinalDetails with three columns: a required
 * IsApproved flag, a comment string and a required integer TargetValue. Down drops them in the
 * reverse of the order Up adds them.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    public sealed partial class UpdateEmployeeElementFinal : DbMigration
    {
        public override void Up()
        {
            // The Default annotation gives IsApproved the new value "0", with no earlier value.
            AddColumn("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "IsApproved", c => c.Boolean(nullable: false, annotations: new System.Collections.Generic.Dictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>
            {
                { "Default", new System.Data.Entity.Infrastructure.Annotations.AnnotationValues(oldValue: null, newValue: "0") }
            }));
            // No nullability or length is set for EvaluateComment.
            AddColumn("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "EvaluateComment", c => c.String());
            AddColumn("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "TargetValue", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "TargetValue");
            DropColumn("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "EvaluateComment");
            // Down passes back the same Default annotation of "0" that Up attached to IsApproved.
            DropColumn("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "IsApproved", new System.Collections.Generic.Dictionary<string, object>
            {
                { "Default", "0" },
            });
        }
    }
}
