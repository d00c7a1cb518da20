/*
 * Base for analytics listeners: TrackEvent forwards an event to GoogleAnalyticsService and passes
 * a formatted summary to Log, while TrackTime converts a TimeSpan to whole milliseconds before
 * sending a timing.
 */
using System;

namespace Analytics
{
    public abstract class AbstractListener : IListener
    {
        protected AbstractListener()
        {
        }

        public void TrackEvent(string category, string action, string label = "", int value = 1)
        {
            GoogleAnalyticsService.SendEvent(category, action, label, value);

            var message = string.Format("category:{0},action:{1}, label:{2}, value{3}", category, action, label, value);
            Log(message);
        }

        public void TrackTime(string category, string variable, TimeSpan time, string label)
        {
            // Convert.ToInt32 rounds to the nearest integer with ties to even, e.g. 1.5 ms becomes
            // 2, and throws OverflowException for spans beyond about 24.8 days.
            int milliseconds = Convert.ToInt32(time.TotalMilliseconds);

            GoogleAnalyticsService.TrackTime(category, variable, milliseconds, label);
        }

        private void Log(string message)
        {
        }
    }
}
