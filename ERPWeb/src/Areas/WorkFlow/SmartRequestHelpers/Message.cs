/*
 * Defines the data exchanged in the request chat. Message is one chat turn, ChoiceOption is one
 * selectable button, BotResponse is what the bot sends back, and MultiStepForm holds form answers
 * by key. Message and BotResponse convert in both directions. The conversions pass along the same
 * Choices list instance instead of copying it, so a change to one side's list shows on the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers
{
    public class Message
    {
        public int Id { get; set; }

        /// <summary>
        /// These annotations take effect only where a validator reads them, such as model binding;
        /// assigning Text directly does not check its length.
        /// </summary>
        [Required]
        [StringLength(500, ErrorMessage = "Message cannot exceed 500 characters")]
        public string Text { get; set; }

        public DateTime Timestamp { get; set; }

        public MessageSender Sender { get; set; }

        public bool IsBotResponse { get; set; }

        public MessageType MessageType { get; set; }

        public List<ChoiceOption> Choices { get; set; }

        public int? RequestType { get; set; }

        public string PropertyName { get; set; }
        /// <summary>
        /// Defaults give a new message the local current time, plain-text type and an empty choice
        /// list, so callers can add choices without a null check.
        /// </summary>
        public Message()
        {
            Timestamp = DateTime.Now;
            MessageType = MessageType.Text;
            Choices = new List<ChoiceOption>();
        }

        /// <summary>
        /// Only the text, type and choices are carried over; RequestType and PropertyName are
        /// dropped, and the BotResponse constructor supplies IsValid true, FailureAction Repeat and
        /// empty Metadata.
        /// </summary>
        public BotResponse ToBotResponse()
        {
            return new BotResponse
            {
                Message = Text,
                MessageType = MessageType,
                Choices = Choices,
            };
        }
    }

    public class ChoiceOption
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Value { get; set; }
        public string Icon { get; set; }
        public string Color { get; set; }
        public string Description { get; set; }

        // Constructor to set default values
        public ChoiceOption()
        {
            // Each option gets a fresh GUID string as its Id unless an object initializer
            // overwrites it.
            Id = Guid.NewGuid().ToString();
        }

        public string Property { get; set; }
    }

    public class BotResponse
    {
        /// <summary>
        /// Defaults: an empty choice list and metadata, valid, FailureAction Repeat, and the given
        /// request type (null if omitted).
        /// </summary>
        public BotResponse(int? requestType = null)
        {
            Choices = new List<ChoiceOption>();
            Metadata = new Dictionary<string, string>();
            IsValid = true;
            RequestType = requestType;
            FailureAction = FailureAction.Repeat;
        }
        public string Message { get; set; }
        public MessageType MessageType { get; set; }
        public List<ChoiceOption> Choices { get; set; }
        public Dictionary<string, string> Metadata { get; set; }

        public int? RequestType { get; set; }

        /// <summary>
        /// The strategies in this document set this to the name of the model field they expect next
        /// and compare the incoming propertyName against it on the following call.
        /// </summary>
        public string PropertyName { get; set; }

        public bool IsValid { get; set; }

        public string Data { get; set; }

        public FailureAction FailureAction { get; set; } 


        /// <summary>
        /// The result is marked as sent by the bot and stamped with the current local time; the id
        /// comes from the caller.
        /// </summary>
        public Message ToMessage(int id)
        {
            return new Message()
            {
                Id = id,
                Text = Message,
                Sender = MessageSender.Bot,
                IsBotResponse = true,
                MessageType = MessageType,
                Choices = Choices,
                RequestType = RequestType,
                PropertyName = PropertyName,
                Timestamp = DateTime.Now,
            };
        }

        public void AppendFromMessage(Message message)
        {
            // The old and new texts are joined with a newline, so "A" plus a message "B" gives
            // "A\nB"; if Message was null the result starts with "\n". MessageType and Metadata
            // are left unchanged.
            Message = Message + "\n" + message.Text;
            Choices = message.Choices;
            PropertyName = message.PropertyName;
            RequestType = message.RequestType;
            IsValid = true;
        }
    }

    public class MultiStepForm
    {
        public string FormId { get; set; }
        public int CurrentStep { get; set; }
        public Dictionary<string, string> Answers { get; set; }
    }

}
