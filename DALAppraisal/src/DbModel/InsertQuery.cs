/*
 * Builds, as one string, a SQL Server script that seeds NotifEvaluationStage with seven stages,
 * each with a fixed code, Arabic and English names and an IsSendToHr flag. Nothing here runs the
 * script; the caller must pass the text to the database.
 */
using System.Text;
namespace DAL.Appraisal.DbModel
{
    public static class InsertQuery
    {

        

        public static string GetInsertNotifEvaluationStage()
        {
            var insertQuery = new StringBuilder();

            // SQL Server rejects explicit values in an identity column unless IDENTITY_INSERT is
            // on, so the fixed codes 1 to 7 need this switch.
            insertQuery.AppendLine("SET IDENTITY_INSERT [Appraisal].[NotifEvaluationStage] ON");

            // IsSendToHr is 1 only for stages 1, 3 and 6 and 0 for the rest.
            insertQuery.AppendLine(
                    "INSERT INTO [Appraisal].[NotifEvaluationStage] ([NotifEvaluationStageCode], [Arabic_Name] ,[Name],[IsSendToHr]) VALUES (1, N'إرسال إشعارات للمديرين لإنشاء العناصر', N'Send Notification To Manger For Create Appraisal Element ',1) ");
            insertQuery.AppendLine(
                "INSERT INTO [Appraisal].[NotifEvaluationStage] ([NotifEvaluationStageCode], [Arabic_Name] ,[Name],[IsSendToHr]) VALUES (2, N'إرسال العناصر الى الموظفين لإبداء الراى', N'Push Elements To Employees To See Appraisal Element',0) ");
            insertQuery.AppendLine(
                    "INSERT INTO [Appraisal].[NotifEvaluationStage] ([NotifEvaluationStageCode], [Arabic_Name] ,[Name],[IsSendToHr]) VALUES (3, N'إبداء راى الموظف فى عناصر التقيم', N'Employees Opinion In Elements',1) ");
            insertQuery.AppendLine(
                "INSERT INTO [Appraisal].[NotifEvaluationStage] ([NotifEvaluationStageCode], [Arabic_Name] ,[Name],[IsSendToHr]) VALUES (4, N'إعتماد نهائى لعناصر التقيم للموظف', N'Evaluation Elements Final Approved ',0) ");
            insertQuery.AppendLine(
                "INSERT INTO [Appraisal].[NotifEvaluationStage] ([NotifEvaluationStageCode], [Arabic_Name] ,[Name],[IsSendToHr]) VALUES (5, N'إرسال التقيم الى الموظف لإبداء الراى', N'Send Evaluation To Employee',0) ");
            insertQuery.AppendLine(
                "INSERT INTO [Appraisal].[NotifEvaluationStage] ([NotifEvaluationStageCode], [Arabic_Name] ,[Name],[IsSendToHr]) VALUES (6, N'إبداء راى الموظف فى التقيم', N'Employees Opinion In Evaluation',1) ");
            insertQuery.AppendLine(
                "INSERT INTO [Appraisal].[NotifEvaluationStage] ([NotifEvaluationStageCode], [Arabic_Name] ,[Name],[IsSendToHr]) VALUES (7, N'إعتماد نهائى لتقيم الموظف', N'Evaluation Final Approved',0) ");





            // SQL Server lets only one table per session have IDENTITY_INSERT on, so it is
            // switched off before the script ends.
            insertQuery.AppendLine("SET IDENTITY_INSERT [Appraisal].[NotifEvaluationStage] OFF");
            // AppendLine puts each statement on its own line, and with no GO separators the whole
            // text runs as one batch.
            return insertQuery.ToString();
        }
    }

}
