/*
 * Creates the Appraisal.CategoryType lookup table and seeds it with four fixed rows, each with an
 * Arabic and an English name. Codes 1 to 4 are Managers, Subordinates, colleagues of the same
 * department and colleagues of another department.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Text;
    
    public partial class AddCategoryTypeTable : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "Appraisal.CategoryType",
                c => new
                    {
                        CategoryTypeCode = c.Short(nullable: false, identity: true),
                        Arabic_Name = c.String(nullable: false, maxLength: 150),
                        Name = c.String(nullable: false, maxLength: 150),
                    })
                .PrimaryKey(t => t.CategoryTypeCode);

            var sqlStatement = new StringBuilder();

            // Turning IDENTITY_INSERT on lets the inserts supply codes 1 to 4 explicitly instead
            // of letting the identity column choose them, so other data can rely on these exact
            // values. It is switched off again after the last insert.
            sqlStatement.AppendLine("SET IDENTITY_INSERT [Appraisal].[CategoryType] ON");
            sqlStatement.AppendLine("INSERT INTO [Appraisal].[CategoryType] ([CategoryTypeCode], [Arabic_Name] ,[Name]) VALUES (1, N'المديرين', N'Managers')");
            sqlStatement.AppendLine("INSERT INTO [Appraisal].[CategoryType] ([CategoryTypeCode], [Arabic_Name] ,[Name]) VALUES (2, N'المرؤوسين', N'Subordinates')");
            sqlStatement.AppendLine("INSERT INTO [Appraisal].[CategoryType] ([CategoryTypeCode], [Arabic_Name] ,[Name]) VALUES (3, N'زملاء من نفس الإدارة', N'Colleagues of same Department')");
            sqlStatement.AppendLine("INSERT INTO [Appraisal].[CategoryType] ([CategoryTypeCode], [Arabic_Name] ,[Name]) VALUES (4, N'زملاء من إدارة أخرى', N'Colleagues of other Department')");
            sqlStatement.AppendLine("SET IDENTITY_INSERT [Appraisal].[CategoryType] OFF");

            // All five statements are sent together as one batch.
            Sql(sqlStatement.ToString());
        }
        
        public override void Down()
        {
            DropTable("Appraisal.CategoryType");
        }
    }
}
