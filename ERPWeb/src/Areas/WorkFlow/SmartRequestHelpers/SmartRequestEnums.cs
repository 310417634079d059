/*
 * Enums naming the message sender, message display type and failure action.
 */
namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers
{
    public enum MessageSender
    {
        Bot,
        User
    }

    public enum MessageType
    {
        /// <summary>
        /// Numbering starts at 1, so zero matches no member.
        /// </summary>
        Text = 1,
        ChoiceList,
        Confirmation,
        QuickReply,
        Attachement,
        Date
    }

    public enum FailureAction
    {
        Reset,
        Repeat,
        NewRequest
    }
}
