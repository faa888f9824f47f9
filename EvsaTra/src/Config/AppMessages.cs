namespace EvsaTra.Config
{
    public class AppMessages
    {
        /// <summary>
        /// When the app should suspend its operations
        /// </summary>
        public const string Sleep = "Sleep";

        /// <summary>
        /// When the app should continue to work
        /// </summary>
        public const string Resume = "Resume";

        /// <summary>
        /// When to a client wants to start or resume its operations
        /// </summary>
        public const string Start = "Start";

        /// <summary>
        /// When the client wants to completely terminate
        /// </summary>
        public static string Stop = "Stop";
    }
}
