using System;
using System.Collections.Generic;

namespace DALTATOArchitectureBase.ExtensionMethods
{
    /// <summary>
    /// Text of exceptions for the logs.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The messages of the exception and of every inner exception, outermost first, one a line.
        /// </summary>
        public static string GetAllMessages(this Exception exception)
        {
            var messages = new List<string>();
            for (Exception current = exception; current != null; current = current.InnerException)
            {
                messages.Add(current.Message);
            }
            return string.Join(Environment.NewLine, messages);
        }
    }
}
