using System;
using Firebase.Messaging;

namespace PriveLio
{
    // Firebase Cloud Messaging hook-up. No push service runs in this build: handlers are kept, and nothing raises them.
    public class FIRMImpl
    {
        event EventHandler<TokenReceivedEventArgs> tokenReceived;
        event EventHandler<MessageReceivedEventArgs> messageReceived;

        public static FIRMImpl Create()
        {
            return new FIRMImpl();
        }

        public void AddTokenReceivedEvent(EventHandler<TokenReceivedEventArgs> handler)
        {
            tokenReceived += handler;
        }

        public void AddMessageHandler(EventHandler<MessageReceivedEventArgs> handler)
        {
            messageReceived += handler;
        }
    }
}
