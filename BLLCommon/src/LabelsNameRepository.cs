/*
 * Lists, reads and renames rows of LabelsName by key with single Dapper queries. The class only
 * updates existing keys and has no insert or delete.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The labels a branch renames on its screens (LabelsName: key, English and Arabic text).
    /// </summary>
    public class LabelsNameRepository : BaseRepository
    {
        public LabelsNameRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        public List<LabelsNameModel> GetAllLabelsNames()
        {
            // Ordered by key.
            return DapperDataLayer.Query<LabelsNameModel>(ConnectionString,
                "SELECT [LabelKey], [Name], [Arabic_Name] FROM [dbo].[LabelsName] ORDER BY [LabelKey]").ToList();
        }

        public LabelsNameModel GetById(string labelKey)
        {
            // Null when the key is unknown.
            return DapperDataLayer.Query<LabelsNameModel>(ConnectionString,
                    "SELECT [LabelKey], [Name], [Arabic_Name] FROM [dbo].[LabelsName] WHERE [LabelKey] = @LabelKey",
                    new Dictionary<string, object> { { "LabelKey", labelKey } })
                .FirstOrDefault();
        }

        /// <summary>
        /// Renames the label; OperationResult is the rows written (0 for an unknown key).
        /// </summary>
        public void Edit(LabelsNameModel model)
        {
            // Both names are overwritten together, so a null in the model clears that name.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[LabelsName] SET [Name] = @Name, [Arabic_Name] = @Arabic_Name WHERE [LabelKey] = @LabelKey",
                new Dictionary<string, object> { { "LabelKey", model.LabelKey }, { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name } });
        }
    }
}
