using System.Collections.Generic;

namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers
{
    /// <summary>
    /// Response types.
    /// </summary>
    public enum ResponseType
    {
        /// <summary>
        /// Simple text message.
        /// </summary>
        Text,
        
        /// <summary>
        /// List of choices to select from.
        /// </summary>
        ChoiceList,
        
        /// <summary>
        /// Quick reply buttons.
        /// </summary>
        QuickReply,
        
        /// <summary>
        /// Carousel display.
        /// </summary>
        Carousel,
        
        /// <summary>
        /// Confirmation request.
        /// </summary>
        Confirmation
    }
}
