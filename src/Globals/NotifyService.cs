using System;

namespace QuaneRen.Globals
{
    /// <summary>
    /// The last error the program wants the user to notice (the blinking status icon). Any thread
    /// may add one.
    /// </summary>
    public static class NotifyService
    {
        private static readonly object sync = new object();
        private static string lastMessage = "";

        public static void AddMessage(Exception e)
        {
            lock (sync)
            {
                lastMessage = e.Message;
            }
        }

        /// <summary>
        /// The message of the last error added; "" when there is none.
        /// </summary>
        public static string LastMessage
        {
            get
            {
                lock (sync)
                {
                    return lastMessage;
                }
            }
        }

        public static void ClearErrorList()
        {
            lock (sync)
            {
                lastMessage = "";
            }
        }
    }
}
