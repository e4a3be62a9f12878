/*
 * Marks a long-running UI task. Construction saves the element's cursor, shows the wait cursor and
 * raises a Start status, and disposing restores the saved cursor. Used in a using block, it brings
 * the cursor back even when an exception is thrown.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ReflectionStudio.Core.Events;

namespace ReflectionStudio.Core.Helpers
{
    public class LongOperation : IDisposable
    {
        private FrameworkElement element;
        private Cursor cursorBefore;

        public LongOperation(FrameworkElement element, string strMessage)
        {
            this.element = element;
            cursorBefore = element.Cursor;
            element.Cursor = Cursors.Wait;
            EventDispatcher.Instance.RaiseStatus(strMessage, StatusEventType.Start);
        }

        /// <summary>
        /// Only the cursor is restored here, and no Done status is raised.
        /// </summary>
        public void Dispose()
        {
            element.Cursor = cursorBefore;
        }
    }
}
