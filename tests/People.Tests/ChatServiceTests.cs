/*
 * Checks that the chat calls of ApiPersonalService reach the integration manager with the address
 * and headers passed in. RecordingIntegrationManager stores each call as an array holding the
 * manager method, the address, the route, the payload or key, and the headers, and it returns the
 * Answer it was given.
 */
using System;
using System.Collections.Generic;
using ERPWeb.Areas.Personal.Services;
using Models.Personal.Chat;
using Models.Personal.PersonalApi;
using Xunit;

namespace People.Tests
{
    /// <summary>
    /// The chat hub has no signed-in user: the personnel service must post to the address and with
    /// the headers the hub hands it.
    /// </summary>
    public class ChatServiceTests
    {
        private const string Api = "personal-api";
        /// <summary>
        /// Assert.Same later checks that this exact dictionary is passed on, not an equal one.
        /// </summary>
        private static readonly Dictionary<string, string> Headers = new Dictionary<string, string> { { "Culture", "x" } };

        [Fact]
        public void SendMessagePostsTheMessageToChatAtTheCallersAddressWithItsHeaders()
        {
            var manager = new RecordingIntegrationManager { Answer = new ChatRoomMessageModel { ChatRoomMessageCode = 9 } };

            var response = new ApiPersonalService(manager).SendMessage(3, 7, "hello", Api, Headers).Result;

            Assert.Equal(9, response.Response.ChatRoomMessageCode);
            var call = Assert.Single(manager.Calls);
            // Posting goes through PostForChatHub to the Chat route at the given address. The
            // message model is built from the room, sender and text arguments.
            Assert.Equal(new object[] { "PostForChatHub", Api, "Chat" }, new[] { call[0], call[1], call[2] });
            var sent = (ChatRoomMessageModel)call[3];
            Assert.Equal(3, sent.ChatRoomCode);
            Assert.Equal(7, sent.SenderCode);
            Assert.Equal("hello", sent.Text);
            Assert.Same(Headers, call[4]);
        }

        [Fact]
        public void NotifyCarriesTheReceiverAndTheSendTime()
        {
            var manager = new RecordingIntegrationManager();
            var sentAt = new DateTime(2026, 12, 13, 10, 30, 0);

            // The arguments are room 3, sender 7, receiver 11, text and time. Only the receiver
            // and time are checked here, on the Chat/NotifyFlutterUsers route.
            new ApiPersonalService(manager).NotifyFlutterUsers(3, 7, 11, "hello", sentAt, Api, Headers).Wait();

            var call = Assert.Single(manager.Calls);
            Assert.Equal("Chat/NotifyFlutterUsers", call[2]);
            var sent = (ChatRoomMessageModel)call[3];
            Assert.Equal(11, sent.ReceiverEmployeeCode);
            Assert.Equal(sentAt, sent.SentAt);
        }

        [Fact]
        public void TheSendersNameIsReadFromEmployeeByKeyWithTheHubsHeaders()
        {
            var manager = new RecordingIntegrationManager { Answer = new EmployeeApiModel() };

            new ApiPersonalService(manager).GetEmployee(7, Api, Headers).Wait();

            var call = Assert.Single(manager.Calls);
            // The employee is read by key 7 through GetForChatHub on the Employee route.
            Assert.Equal(new object[] { "GetForChatHub", Api, "Employee", 7 }, new[] { call[0], call[1], call[2], call[3] });
            Assert.Same(Headers, call[4]);
        }
    }
}
