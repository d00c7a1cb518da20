/*
 * Declares the analytics calls: events with an optional label and value, and timings.
 */
using System;

namespace Analytics
{
    public interface IListener
    {
        void TrackEvent(string category, string action, string label = "", int value = 1);

        void TrackTime(string category, string variable, TimeSpan time, string label);
    }
}
