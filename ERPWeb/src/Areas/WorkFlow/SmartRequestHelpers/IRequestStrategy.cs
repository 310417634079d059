/*
 * Declares one asynchronous operation turning a choice, message, property name and file names into
 * a bot response.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers
{
    public interface IRequestStrategy
    {
        Task<BotResponse> ProcessRequest(string choiceValue, string message, string propertyName, List<string> filesName, string currentUserFolderName = null, string ConnectionString = null);
    }
}
