/*
 * Broadcasts status messages through one shared instance. A caller raises a message tagged Start
 * or Done, and every subscriber receives both the message and the tag.
 */
using System;

namespace ReflectionStudio.Core.Events
{
    public enum StatusEventType
    {
        Start,
        Done
    }

    public class EventDispatcher
    {
        public static readonly EventDispatcher Instance = new EventDispatcher();

        public event Action<string, StatusEventType> OnStatusChange;

        /// <summary>
        /// When nothing is subscribed, the null check turns raising into a no-op.
        /// </summary>
        public void RaiseStatus(string strMessage, StatusEventType type)
        {
            if (OnStatusChange != null)
            {
                OnStatusChange(strMessage, type);
            }
        }
    }
}
