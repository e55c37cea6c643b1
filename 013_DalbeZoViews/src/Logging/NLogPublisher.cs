using NLog;
using NLog.Config;
using NLog.Targets;

namespace DalbeZo.Views.Logging
{
    /// <summary>
    /// An NLog target that hands each message, as its layout renders it, to OnNewMessage.
    /// </summary>
    [Target("NLogPublisher")]
    public class NLogPublisher : TargetWithLayout
    {
        public delegate void NewMessageHandler(string msg);
        public event NewMessageHandler OnNewMessage;

        protected override void Write(LogEventInfo logEvent)
        {
            OnNewMessage?.Invoke(RenderLogEvent(Layout, logEvent));
        }
    }

    /// <summary>
    /// The program's one NLogPublisher, added to NLog's configuration for every level the first
    /// time it is asked for.
    /// </summary>
    public static class NLogPublisherContainer
    {
        private static NLogPublisher _publisher;

        public static NLogPublisher NLogPublisher()
        {
            if (_publisher == null)
            {
                _publisher = new NLogPublisher();
                var config = LogManager.Configuration ?? new LoggingConfiguration();
                config.AddRuleForAllLevels(_publisher);
                LogManager.Configuration = config;
            }
            return _publisher;
        }
    }
}
