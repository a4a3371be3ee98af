// Stand-in for the analytics plugin: sends nothing, prints each event as it is logged.
public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) =>
        System.Console.WriteLine($"analytics: {eventCategory} | {eventAction} | {eventLabel} | {value}");
}
