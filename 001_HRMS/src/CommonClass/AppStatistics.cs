namespace HRMS.CommonClass
{
    public static class AppStatistics
    {
        /// <summary>
        /// Font size of the menu titles, by the device width in dp that the host passed to App.
        /// </summary>
        public static int GetFontSizeTitle()
        {
            if (App.DeviceWidth >= 600) return 18;
            return App.DeviceWidth >= 360 ? 14 : 12;
        }
    }
}
