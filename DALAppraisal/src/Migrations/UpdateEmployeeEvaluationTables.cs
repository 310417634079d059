/*
 * Makes six columns in the employee evaluation tables nullable: three ModificationDateHijri
 * strings, EmployeeEvaluation.Status, and two percentage doubles, which also gain a Default
 * annotation of "0". Down reverses each change in the opposite order, restoring nullable: false
 * and taking the annotation from "0" back to null.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEmployeeEvaluationTables : DbMigration
    {
        public override void Up()
        {
            // Leaving nullable unset makes the column nullable, while maxLength 10 keeps its size.
            AlterColumn("Appraisal.EmployeeEvaluationItem", "ModificationDateHijri", c => c.String(maxLength: 10));
            // oldValue null with newValue "0" records the Default annotation as added, not
            // changed.
            AlterColumn("Appraisal.EmployeeEvaluationCategory", "ActualPercentage", c => c.Double(annotations: new Dictionary<string, AnnotationValues> { { "Default", new AnnotationValues(oldValue: null, newValue: "0") } }));
            AlterColumn("Appraisal.EmployeeEvaluationCategory", "ModificationDateHijri", c => c.String(maxLength: 10));
            AlterColumn("Appraisal.EmployeeEvaluation", "ModificationDateHijri", c => c.String(maxLength: 10));
            // Only nullability changes here; the column stays Int and gets no annotation.
            AlterColumn("Appraisal.EmployeeEvaluation", "Status", c => c.Int());
            AlterColumn("Appraisal.EmployeeEvaluation", "Percentage", c => c.Double(annotations: new Dictionary<string, AnnotationValues> { { "Default", new AnnotationValues(oldValue: null, newValue: "0") } }));
        }
        
        public override void Down()
        {
            // oldValue "0" with newValue null removes the Default annotation that Up added.
            AlterColumn("Appraisal.EmployeeEvaluation", "Percentage", c => c.Double(nullable: false, annotations: new Dictionary<string, AnnotationValues> { { "Default", new AnnotationValues(oldValue: "0", newValue: null) } }));
            AlterColumn("Appraisal.EmployeeEvaluation", "Status", c => c.Int(nullable: false));
            // Requires that no row holds NULL in this column, or the alter fails; the same holds
            // for every nullable: false step in Down.
            AlterColumn("Appraisal.EmployeeEvaluation", "ModificationDateHijri", c => c.String(nullable: false, maxLength: 10));
            AlterColumn("Appraisal.EmployeeEvaluationCategory", "ModificationDateHijri", c => c.String(nullable: false, maxLength: 10));
            AlterColumn("Appraisal.EmployeeEvaluationCategory", "ActualPercentage", c => c.Double(nullable: false, annotations: new Dictionary<string, AnnotationValues> { { "Default", new AnnotationValues(oldValue: "0", newValue: null) } }));
            AlterColumn("Appraisal.EmployeeEvaluationItem", "ModificationDateHijri", c => c.String(nullable: false, maxLength: 10));
        }
    }
}
