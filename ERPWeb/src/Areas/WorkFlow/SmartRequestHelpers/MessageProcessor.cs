/*
 * Builds ready-made BotResponse objects for a keyword-driven chat and the shared yes/no prompts
 * that request strategies return when a request ends. ProcessMessage lowercases the text and tests
 * a fixed series of regular expressions in order. The first match picks a menu builder, and the
 * greeting and fallback cases get a "processed" timestamp. The static helpers for save success,
 * save failure and ending a request all offer the same two choices. Their values are the
 * FailureAction names NewRequest and Reset, so the caller can start over or reset. No state is
 * kept; every call builds new lists.
 */
using Models.Payroll.Resources;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Hosting;

namespace ERPWeb.Areas.WorkFlow.SmartRequestHelpers
{
    public class MessageProcessor
    {
        public BotResponse ProcessMessage(string userMessage)
        {
            var response = new BotResponse();

            // Null, empty and whitespace-only input all get this prompt, with no choices and no
            // metadata.
            if (string.IsNullOrWhiteSpace(userMessage))
            {
                response.Message = "Please type a message.";
                return response;
            }

            // Simple NLP-like processing
            userMessage = userMessage.ToLower();

            // Check for common patterns
            if (System.Text.RegularExpressions.Regex.IsMatch(userMessage, @"\b(menu|options|choices|what can you do)\b"))
            {
                // The order of the tests decides ties: "help with pricing" matches the help
                // pattern first and never reaches pricing. The \b word boundaries require whole
                // words, so "this" does not match "hi" and "prices" does not match "price". Early
                // returns like this one skip the "processed" metadata.
                return GetMainMenuResponse();
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(userMessage, @"\b(help|support)\b"))
            {
                return GetHelpChoices();
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(userMessage, @"\b(product|products|services)\b"))
            {
                return GetProductChoices();
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(userMessage, @"\b(pricing|price|cost|plan)\b"))
            {
                return GetPricingChoices();
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(userMessage, @"\b(schedule|appointment|meeting)\b"))
            {
                return GetScheduleChoices();
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(userMessage, @"\b(order|buy|purchase)\b"))
            {
                return GetOrderChoices();
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(userMessage, @"\b(hello|hi|hey)\b"))
            {
                // Reached only when none of the earlier keywords appear, so "hi, show the menu"
                // gets the main menu instead of this greeting.
                response.Message = "Hello! I can help you with various things. What would you like to do?";
                response.MessageType = MessageType.ChoiceList;
                response.Choices = GetWelcomeChoices();
            }
            else
            {
                // Any text matching no pattern lands here; it still gets a choice list, not an
                // error.
                response.Message = "I can help you with:";
                response.MessageType = MessageType.ChoiceList;
                response.Choices = GetDefaultChoices();
            }

            // Add would throw on a duplicate key, but the response was created in this call, so
            // the key is always absent; the time is local and has a fixed format.
            response.Metadata.Add("processed", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return response;
        }

        /// <summary>
        /// The values "help", "products", "pricing" and "schedule" each match a keyword pattern in
        /// ProcessMessage if sent back as text. "contact" and "account" match none and fall to the
        /// default choices.
        /// </summary>
        private BotResponse GetMainMenuResponse()
        {
            return new BotResponse
            {
                Message = "Here's what I can help you with:",
                MessageType = MessageType.ChoiceList,
                Choices = new List<ChoiceOption>
                {
                    new ChoiceOption { Text = "📋 Get Help & Support", Value = "help", Icon = "question-circle", Color = "primary" },
                    new ChoiceOption { Text = "🛍️ Browse Products", Value = "products", Icon = "shopping-cart", Color = "success" },
                    new ChoiceOption { Text = "💰 Pricing & Plans", Value = "pricing", Icon = "tag", Color = "warning" },
                    new ChoiceOption { Text = "📅 Schedule Appointment", Value = "schedule", Icon = "calendar", Color = "info" },
                    new ChoiceOption { Text = "📞 Contact Support", Value = "contact", Icon = "phone", Color = "danger" },
                    new ChoiceOption { Text = "⚙️ Account Settings", Value = "account", Icon = "cog", Color = "secondary" }
                }
            };
        }

        /// <summary>
        /// These options carry a Description instead of a Color.
        /// </summary>
        private BotResponse GetHelpChoices()
        {
            return new BotResponse
            {
                Message = "What type of help do you need?",
                MessageType = MessageType.ChoiceList,
                Choices = new List<ChoiceOption>
                {
                    new ChoiceOption { Text = "Technical Issues", Value = "tech_help", Icon = "laptop", Description = "Problems with software or hardware" },
                    new ChoiceOption { Text = "Billing Questions", Value = "billing", Icon = "credit-card", Description = "Invoices, payments, and charges" },
                    new ChoiceOption { Text = "Account Access", Value = "account", Icon = "user-lock", Description = "Login, password, and security" },
                    new ChoiceOption { Text = "Feature Request", Value = "feature", Icon = "lightbulb", Description = "Suggest new features" },
                    new ChoiceOption { Text = "Report a Bug", Value = "bug", Icon = "bug", Description = "Report technical issues" },
                    new ChoiceOption { Text = "Talk to Human", Value = "human", Icon = "headset", Description = "Connect with live support" }
                }
            };
        }

        private BotResponse GetProductChoices()
        {
            return new BotResponse
            {
                Message = "Select a product category:",
                MessageType = MessageType.ChoiceList,
                Choices = new List<ChoiceOption>
                {
                    new ChoiceOption { Text = "Software Solutions", Value = "software", Icon = "code", Color = "primary" },
                    new ChoiceOption { Text = "Hardware Devices", Value = "hardware", Icon = "microchip", Color = "secondary" },
                    new ChoiceOption { Text = "Cloud Services", Value = "cloud", Icon = "cloud", Color = "info" },
                    new ChoiceOption { Text = "Security Tools", Value = "security", Icon = "shield-alt", Color = "success" },
                    new ChoiceOption { Text = "Consulting Services", Value = "consulting", Icon = "handshake", Color = "warning" },
                    new ChoiceOption { Text = "Training Programs", Value = "training", Icon = "graduation-cap", Color = "danger" }
                }
            };
        }

        /// <summary>
        /// Prices shown here exist only as display text in these Description strings.
        /// </summary>
        private BotResponse GetPricingChoices()
        {
            return new BotResponse
            {
                Message = "Choose a pricing plan:",
                MessageType = MessageType.ChoiceList,
                Choices = new List<ChoiceOption>
                {
                    new ChoiceOption { Text = "Basic Plan", Value = "basic", Icon = "star", Color = "secondary", Description = "$9.99/month - Essential features" },
                    new ChoiceOption { Text = "Pro Plan", Value = "pro", Icon = "crown", Color = "warning", Description = "$19.99/month - Advanced features + support" },
                    new ChoiceOption { Text = "Business Plan", Value = "business", Icon = "building", Color = "primary", Description = "$49.99/month - Full suite for teams" },
                    new ChoiceOption { Text = "Enterprise", Value = "enterprise", Icon = "globe", Color = "success", Description = "Custom pricing - Dedicated solutions" }
                }
            };
        }

        /// <summary>
        /// Each option is only a label with a value; no availability is looked up.
        /// </summary>
        private BotResponse GetScheduleChoices()
        {
            return new BotResponse
            {
                Message = "When would you like to schedule?",
                MessageType = MessageType.ChoiceList,
                Choices = new List<ChoiceOption>
                {
                    new ChoiceOption { Text = "Today", Value = "today", Icon = "sun", Description = "Available slots today" },
                    new ChoiceOption { Text = "Tomorrow", Value = "tomorrow", Icon = "calendar-day", Description = "Available slots tomorrow" },
                    new ChoiceOption { Text = "This Week", Value = "week", Icon = "calendar-week", Description = "This week's availability" },
                    new ChoiceOption { Text = "Next Week", Value = "next_week", Icon = "calendar-alt", Description = "Next week's schedule" },
                    new ChoiceOption { Text = "Morning (9AM-12PM)", Value = "morning", Icon = "coffee", Description = "Morning appointments" },
                    new ChoiceOption { Text = "Afternoon (1PM-5PM)", Value = "afternoon", Icon = "sun", Description = "Afternoon appointments" }
                }
            };
        }

        private BotResponse GetOrderChoices()
        {
            return new BotResponse
            {
                Message = "What would you like to order?",
                MessageType = MessageType.ChoiceList,
                Choices = new List<ChoiceOption>
                {
                    new ChoiceOption { Text = "Product Demo", Value = "demo", Icon = "play-circle", Color = "info" },
                    new ChoiceOption { Text = "Free Trial", Value = "trial", Icon = "clock", Color = "success" },
                    new ChoiceOption { Text = "Purchase License", Value = "license", Icon = "shopping-cart", Color = "primary" },
                    new ChoiceOption { Text = "Request Quote", Value = "quote", Icon = "file-invoice", Color = "warning" }
                }
            };
        }

        /// <summary>
        /// A four-item subset of the main menu values, without colors.
        /// </summary>
        private List<ChoiceOption> GetWelcomeChoices()
        {
            return new List<ChoiceOption>
            {
                new ChoiceOption { Text = "Get Help", Value = "help", Icon = "question-circle" },
                new ChoiceOption { Text = "Browse Products", Value = "products", Icon = "shopping-cart" },
                new ChoiceOption { Text = "See Pricing", Value = "pricing", Icon = "tag" },
                new ChoiceOption { Text = "Contact Support", Value = "contact", Icon = "phone" }
            };
        }

        /// <summary>
        /// "menu" sent back as text matches the first pattern. "help_options" does not match
        /// \bhelp\b, because the underscore is a word character and leaves no boundary after
        /// "help", so it comes back to this same list, as does "catalog".
        /// </summary>
        private List<ChoiceOption> GetDefaultChoices()
        {
            return new List<ChoiceOption>
            {
                new ChoiceOption { Text = "Show Menu", Value = "menu", Icon = "bars" },
                new ChoiceOption { Text = "Help Options", Value = "help_options", Icon = "question-circle" },
                new ChoiceOption { Text = "Product Catalog", Value = "catalog", Icon = "shopping-bag" }
            };
        }

        // Method to handle user confirmation
        public BotResponse GetConfirmation(string choice)
        {
            // The yes value prefixes the choice, so "pricing" becomes "confirm_pricing"; a null
            // choice interpolates as empty, giving "confirm_".
            return new BotResponse
            {
                Message = $"Are you sure you want to select: {choice}?",
                MessageType = MessageType.Confirmation,
                Choices = new List<ChoiceOption>
                {
                    new ChoiceOption { Text = "✅ Yes", Value = "confirm_" + choice },
                    new ChoiceOption { Text = "❌ No", Value = "cancel" }
                }
            };
        }

        /// <summary>
        /// The service's failure text comes first, followed on a new line by the ask-again resource
        /// text. Yes carries "NewRequest" and No carries "Reset", the enum member names from
        /// ToString.
        /// </summary>
        public static BotResponse ProcessSaveFailed(string message, int requestType)
        {
            return new BotResponse
            {
                Message = message + "\n" + Models.WorkFlow.Resources.SmartRequestRes.MsgIsAddNewRequestAgain,
                MessageType = MessageType.ChoiceList,
                Choices = new List<ChoiceOption>
                {
                    new ChoiceOption { Text = Models.Base.Resources.CommonRes.Yes, Value = FailureAction.NewRequest.ToString(),Icon="fa-solid fa-check ",Color="success" },
                    new ChoiceOption { Text = Models.Base.Resources.CommonRes.No, Value =FailureAction.Reset.ToString() ,Icon="fa-solid fa-rectangle-xmark",Color="danger" }
                },
                IsValid = true,
                RequestType = requestType,
            };
        }

        /// <summary>
        /// Same two choices as the failure prompt but with the add-new resource text; IsValid is
        /// not set here and keeps the constructor's true.
        /// </summary>
        public static BotResponse ProcessSaveSuccess(string message, int requestType)
        {
            return new BotResponse
            {
                Message = message + "\n" + Models.WorkFlow.Resources.SmartRequestRes.MsgIsAddNewRequest,
                MessageType = MessageType.ChoiceList,
                Choices = new List<ChoiceOption>
                    {
                        new ChoiceOption { Text = Models.Base.Resources.CommonRes.Yes, Value = FailureAction.NewRequest.ToString(),Icon="fa-solid fa-check",Color="success" },
                        new ChoiceOption { Text = Models.Base.Resources.CommonRes.No, Value = FailureAction.Reset.ToString(),Icon="fa-solid fa-rectangle-xmark",Color="danger" }
                    },
                RequestType = requestType,
            };
        }

        public static string GetWorkFlowSourceFileAttachment(string fileName, string currentUserFolderName)
        {
            // The branch temp folder and the user folder name are joined by plain string
            // concatenation before MapPath, so any separator between them must already be in one
            // of the two strings; Path.Combine then adds the file name.
            return Path.Combine(HostingEnvironment.MapPath(Helper.CommonHelper.SelectedBranch.TempArchiveFolder + currentUserFolderName),
                                                              fileName);
        }

        public static BotResponse ProcessEndRequest(int requestType)
        {
            // Joins the close-request text and the ask-again text with a newline and offers the
            // same NewRequest/Reset pair as the save prompts.
            return new BotResponse
            {
                Message = Models.WorkFlow.Resources.SmartRequestRes.MsgCloseRequest + "\n" + Models.WorkFlow.Resources.SmartRequestRes.MsgIsAddNewRequestAgain,
                MessageType = MessageType.ChoiceList,
                Choices = new List<ChoiceOption>
                    {
                        new ChoiceOption { Text = Models.Base.Resources.CommonRes.Yes, Value = FailureAction.NewRequest.ToString(),Icon="fa-solid fa-check ",Color="success" },
                        new ChoiceOption { Text = Models.Base.Resources.CommonRes.No, Value =FailureAction.Reset.ToString(),Icon="fa-solid fa-rectangle-xmark",Color="danger" }
                    },
                IsValid = true,
                RequestType = requestType,
            };
        }
    }
}
