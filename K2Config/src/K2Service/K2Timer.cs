namespace K2Service
{
    /// <summary>
    /// The timer of the services: Interval in milliseconds, Enabled, Start, Stop and the Elapsed
    /// event, raised on a thread-pool thread.
    /// </summary>
    public class K2Timer : System.Timers.Timer
    {
    }
}
