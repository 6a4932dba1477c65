/*
 * Routes each trace write to OnTraceEvent as a TraceArgs that carries the text, and does nothing
 * while no handler is subscribed. WriteLine adds a newline and goes through Write, so each call
 * gives subscribers exactly one event.
 */
using System;
using System.Diagnostics;

namespace Dalnelio.WebFillerLite.Utilities
{
    /// <summary>
    /// Hands every piece of trace output to its subscribers.
    /// </summary>
    public class OnlineServicesTraceListener : TraceListener
    {
        public delegate void TraceEventDelegate(TraceArgs args);

        public event TraceEventDelegate OnTraceEvent;

        public OnlineServicesTraceListener(string name)
            : base(name)
        {
        }

        public override void Write(string message)
        {
            if (OnTraceEvent != null)
            {
                OnTraceEvent(new TraceArgs(message));
            }
        }

        public override void WriteLine(string message)
        {
            // Line output arrives as one event with the newline appended, not as two events.
            Write(message + Environment.NewLine);
        }
    }

    public class TraceArgs : EventArgs
    {
        public TraceArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
