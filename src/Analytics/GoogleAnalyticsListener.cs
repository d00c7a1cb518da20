/*
 * An analytics listener whose behaviour comes entirely from AbstractListener.
 */
namespace Analytics
{
    public class GoogleAnalyticsListener : AbstractListener
    {
    }
}
