namespace HRMS.CommonClass
{
    /// <summary>
    /// The app's short on-screen notices. The platform toast lives in the platform head, which is not
    /// built here, so the notice is kept in LastMessage (and raised through Shown) for whoever hosts
    /// the app to display or read; the page flow is never blocked by it.
    /// </summary>
    public static class HelperToast
    {
        public static string LastMessage { get; private set; }
        public static event System.Action<string, bool> Shown;

        public static void ShortMessage(string message) => Show(message, false);

        public static void LongMessage(string message) => Show(message, true);

        static void Show(string message, bool isLong)
        {
            LastMessage = message;
            Shown?.Invoke(message, isLong);
        }
    }
}
