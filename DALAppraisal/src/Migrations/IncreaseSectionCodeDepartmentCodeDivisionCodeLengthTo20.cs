/*
 * An Entity Framework code-first migration that widens the department, section and division code
 * columns across the Appraisal schema tables to 20 characters. Up widens them, and Down restores
 * their earlier widths in reverse order. The widths differ by kind of code: department codes go
 * back to 4, section codes to 6 and division codes to 2. Required columns keep nullable: false in
 * both directions, so widening never changes whether a column accepts null.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class IncreaseSectionCodeDepartmentCodeDivisionCodeLengthTo20 : DbMigration
    {
        /// <summary>
        /// Runs when the database is migrated forward past this migration. Each call replaces the
        /// column definition, so it has to restate nullable: false wherever the column is required.
        /// </summary>
        public override void Up()
        {
            // Every column that holds a department code, including relationship and evaluation
            // tables, gets the same width, so a code that fits one table fits all the others.
            AlterColumn("Appraisal.AppraisalCategoryDepartment", "DepartmentCode", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("Appraisal.AppraisalElementSection", "SectionCode", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("Appraisal.DepartmentAppraisalElement", "DepartmentCode", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("Appraisal.DepartmentAppraisalElement", "SectionCode", c => c.String(nullable: false, maxLength: 20));
            // EmployeeEvaluation and EvaluationTypeEmployee carry all three codes, and each one is
            // widened separately.
            AlterColumn("Appraisal.EmployeeEvaluation", "DepartmentCode", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("Appraisal.EmployeeEvaluation", "SectionCode", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("Appraisal.EmployeeEvaluation", "DivisionCode", c => c.String(nullable: false, maxLength: 20));
            // The From/To code pairs on EvaluationType are declared without nullable: false,
            // unlike the other columns, so this migration does not make them required.
            AlterColumn("Appraisal.EvaluationType", "FromDivisionCode", c => c.String(maxLength: 20));
            AlterColumn("Appraisal.EvaluationType", "ToDivisionCode", c => c.String(maxLength: 20));
            AlterColumn("Appraisal.EvaluationType", "FromDepartmentCode", c => c.String(maxLength: 20));
            AlterColumn("Appraisal.EvaluationType", "ToDepartmentCode", c => c.String(maxLength: 20));
            AlterColumn("Appraisal.EvaluationType", "FromSectionCode", c => c.String(maxLength: 20));
            AlterColumn("Appraisal.EvaluationType", "ToSectionCode", c => c.String(maxLength: 20));
            AlterColumn("Appraisal.DepartmentEvaluation", "DepartmentCode", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("Appraisal.EvaluationTypeEmployee", "DepartmentCode", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("Appraisal.EvaluationTypeEmployee", "SectionCode", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("Appraisal.EvaluationTypeEmployee", "DivisionCode", c => c.String(nullable: false, maxLength: 20));
            // Both sides of a relationship row are widened, so a department can still be related
            // to another department whose code uses the new length.
            AlterColumn("Appraisal.DepartmentRelationship", "DepartmentCode", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("Appraisal.DepartmentRelationship", "RelatedDepartmentCode", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("Appraisal.SectionRelationship", "SectionCode", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("Appraisal.SectionRelationship", "RelatedSectionCode", c => c.String(nullable: false, maxLength: 20));
        }
        
        /// <summary>
        /// Runs when migrating back below this migration. It lists the same columns as Up in
        /// reverse order and narrows each one back to its earlier width.
        /// </summary>
        public override void Down()
        {
            // Any stored code longer than the old width must be shortened before this runs,
            // because the database has to fit the existing values into the narrower column.
            AlterColumn("Appraisal.SectionRelationship", "RelatedSectionCode", c => c.String(nullable: false, maxLength: 6));
            AlterColumn("Appraisal.SectionRelationship", "SectionCode", c => c.String(nullable: false, maxLength: 6));
            // Department codes go back to 4 characters. For example, a 10-character department
            // code stored after Up would not fit this column again.
            AlterColumn("Appraisal.DepartmentRelationship", "RelatedDepartmentCode", c => c.String(nullable: false, maxLength: 4));
            AlterColumn("Appraisal.DepartmentRelationship", "DepartmentCode", c => c.String(nullable: false, maxLength: 4));
            // Division codes return to the narrowest width, 2 characters.
            AlterColumn("Appraisal.EvaluationTypeEmployee", "DivisionCode", c => c.String(nullable: false, maxLength: 2));
            AlterColumn("Appraisal.EvaluationTypeEmployee", "SectionCode", c => c.String(nullable: false, maxLength: 6));
            AlterColumn("Appraisal.EvaluationTypeEmployee", "DepartmentCode", c => c.String(nullable: false, maxLength: 4));
            AlterColumn("Appraisal.DepartmentEvaluation", "DepartmentCode", c => c.String(nullable: false, maxLength: 4));
            // The EvaluationType columns are still declared without nullable: false, which matches
            // their definition in Up.
            AlterColumn("Appraisal.EvaluationType", "ToSectionCode", c => c.String(maxLength: 6));
            AlterColumn("Appraisal.EvaluationType", "FromSectionCode", c => c.String(maxLength: 6));
            AlterColumn("Appraisal.EvaluationType", "ToDepartmentCode", c => c.String(maxLength: 4));
            AlterColumn("Appraisal.EvaluationType", "FromDepartmentCode", c => c.String(maxLength: 4));
            AlterColumn("Appraisal.EvaluationType", "ToDivisionCode", c => c.String(maxLength: 2));
            AlterColumn("Appraisal.EvaluationType", "FromDivisionCode", c => c.String(maxLength: 2));
            AlterColumn("Appraisal.EmployeeEvaluation", "DivisionCode", c => c.String(nullable: false, maxLength: 2));
            AlterColumn("Appraisal.EmployeeEvaluation", "SectionCode", c => c.String(nullable: false, maxLength: 6));
            AlterColumn("Appraisal.EmployeeEvaluation", "DepartmentCode", c => c.String(nullable: false, maxLength: 4));
            AlterColumn("Appraisal.DepartmentAppraisalElement", "SectionCode", c => c.String(nullable: false, maxLength: 6));
            AlterColumn("Appraisal.DepartmentAppraisalElement", "DepartmentCode", c => c.String(nullable: false, maxLength: 4));
            AlterColumn("Appraisal.AppraisalElementSection", "SectionCode", c => c.String(nullable: false, maxLength: 6));
            AlterColumn("Appraisal.AppraisalCategoryDepartment", "DepartmentCode", c => c.String(nullable: false, maxLength: 4));
        }
    }
}
