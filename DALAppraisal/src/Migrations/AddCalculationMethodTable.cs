/*
 * Entity Framework 6 migration that creates the CalculationMethod lookup table and seeds it with
 * raw SQL. The seed gives three rows fixed codes 1 to 3, which
 * AppraisalCategory.CalculationMethodCode references.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddCalculationMethodTable : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "Appraisal.CalculationMethod",
                c => new
                    {
                        CalculationMethodCode = c.Short(nullable: false,identity:true),
                        Arabic_Name = c.String(nullable: false, maxLength: 150),
                        Name = c.String(nullable: false, maxLength: 150),
                    })
                .PrimaryKey(t => t.CalculationMethodCode);
            var insertIntoQeurey = new System.Text.StringBuilder();
            // The key is an identity short, so explicit codes need IDENTITY_INSERT on.
            insertIntoQeurey.AppendLine("SET IDENTITY_INSERT [Appraisal].[CalculationMethod] ON");
            insertIntoQeurey.AppendLine(
                "INSERT INTO [Appraisal].[CalculationMethod] ([CalculationMethodCode], [Arabic_Name] ,[Name]) VALUES (1, N'الحضور و الإنصراف', N'Attendance')");
            insertIntoQeurey.AppendLine(
                "INSERT INTO [Appraisal].[CalculationMethod] ([CalculationMethodCode], [Arabic_Name] ,[Name]) VALUES (2, N'الإنتاجية', N'Productivity')");
            insertIntoQeurey.AppendLine(
             "INSERT INTO [Appraisal].[CalculationMethod] ([CalculationMethodCode], [Arabic_Name] ,[Name]) VALUES (3, N'حافز الموظفين', N'Staff Incentive')");
            // Switched off again, since only one table per session may have it on.
            insertIntoQeurey.AppendLine("SET IDENTITY_INSERT [Appraisal].[CalculationMethod] OFF");
            // Sql is queued after CreateTable in the same migration, so the table exists when the
            // inserts run.
            Sql(insertIntoQeurey.ToString());
        }
        
        public override void Down()
        {
            // This also removes the seed rows. SQL Server refuses to drop a table that a foreign
            // key still references, so AddAppraisalCategoryTable must be reverted first.
            DropTable("Appraisal.CalculationMethod");
        }
    }
}
