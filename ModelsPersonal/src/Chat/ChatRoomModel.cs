/*
 * Describes a chat room between two employees, its messages, and a per-room summary. Messages
 * point back to their room through ChatRoomCode, and the room keeps partner codes beside optional
 * EmployeeApiModel objects.
 */
using System;
using System.Collections.Generic;
using Models.Personal.PersonalApi;

namespace Models.Personal.Chat
{
    public class ChatRoomModel
    {
        public int ChatRoomCode { get; set; }
        public int Partner1Code { get; set; }
        public int Partner2Code { get; set; }
        public EmployeeApiModel Partner1 { get; set; }
        public EmployeeApiModel Partner2 { get; set; }
        public List<ChatRoomMessageModel> ChatRoomMessages { get; set; }
    }
    public class ChatRoomMessageModel
    {
        public int ChatRoomMessageCode { get; set; }
        public int ChatRoomCode { get; set; }
        public int SenderCode { get; set; }
        public string Text { get; set; }
        public DateTime SentAt { get; set; }
        public int ReceiverEmployeeCode { get; set; }
    }
    /// <summary>
    /// Summarizes one room from a single side, so only one PartnerCode and Partner appear, with
    /// total and new message counts next to the new messages themselves.
    /// </summary>
    public class ChatRoomSummaryDto
    {
        public int ChatRoomCode { get; set; }
        public int PartnerCode { get; set; }
        public int AllMessagesCount { get; set; }
        public int NewMessagesCount { get; set; }

        public EmployeeApiModel Partner { get; set; }
        public List<ChatRoomMessageModel> NewChatRoomMessages { get; set; }
    }
}
