namespace EvbeNex.Core.Enums
{
    /// <summary>The names of the parameters the app logs with its analytics events.</summary>
    public enum AnalyticsLabelId
    {
        /// <summary>
        /// ScreenName is 0 and the only member, so a default value means ScreenName.
        /// </summary>
        ScreenName
    }
}
