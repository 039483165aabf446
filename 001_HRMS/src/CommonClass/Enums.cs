namespace HRMS.CommonClass
{
    public static class Enums
    {
        /// <summary>Keys of the favourites panel's row templates (a DataTemplate of that key in the page's resources).</summary>
        public enum Favorite { FavoriteListItems }
    }
}
