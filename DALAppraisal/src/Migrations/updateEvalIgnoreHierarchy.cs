/*
 * Adds a required boolean IgnoreHierarchyEvaluation column to Appraisal.EvaluationTypeCategory,
 * and Down removes it.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    public sealed partial class updateEvalIgnoreHierarchy : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationTypeCategory", "IgnoreHierarchyEvaluation", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Rolling back drops the column and every IgnoreHierarchyEvaluation value stored in
            // it.
            DropColumn("Appraisal.EvaluationTypeCategory", "IgnoreHierarchyEvaluation");
        }
    }
}
