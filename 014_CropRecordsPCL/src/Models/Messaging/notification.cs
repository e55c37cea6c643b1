using System;

namespace CropRecordsPCL.Models.Messaging
{
    /*
     Firebase FCM Messages can either be "data" messages or "notification" messages
     
     "data" type messages get sent to the Android intent functions defined in MyFirebaseMessagingService.cs, we 
     only use this message type for messages we sent from MyFirbaesAppService

     "notification" type messages are presented as a standard Android / iOS messaging, 

     https://firebase.google.com/docs/reference/fcm/rest/v1/projects.messages
     */

    // this is a base class for a message object to send to us from Firebase when we create a firebase message from one of our notification objects
    public class MessagingNotification_V1
    {
        /// <summary>
        /// Names the payload kind so the receiver can tell the derived shapes apart; empty by
        /// default.
        /// </summary>
        public String messagetype { get; set; }
        public MessagingNotification_V1()
        {
            messagetype = "";
        }
    }


    public class MessagingNotification_Conversation_V1 : MessagingNotification_V1
    {
        public String message { get; set; }
        public Guid conversationid { get; set; }
        /// <summary>
        /// Defaults to true, so a message is silent unless the sender turns this off.
        /// </summary>
        public bool silent { get; set; } // indicates whether it is silent or shows up to the user in their tray
        public MessagingNotification_Conversation_V1()
        {
            message = "";
            conversationid = Guid.Empty;
            silent = true;
        }
    }
    /// <summary>
    /// Same shape as the conversation message plus the id of the single post it refers to; also
    /// silent by default.
    /// </summary>
    public class MessagingNotification_Post_V1 : MessagingNotification_V1
    {
        public String message { get; set; }
        public Guid conversationid { get; set; }
        public Guid conversationpostid { get; set; }
        public bool silent { get; set; }
        public MessagingNotification_Post_V1()
        {
            message = "";
            conversationid = Guid.Empty;
            conversationpostid = Guid.Empty;
            silent = true;
        }
    }
}
