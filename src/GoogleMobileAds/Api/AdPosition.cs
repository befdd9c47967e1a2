namespace GoogleMobileAds.Api
{
    // The position of the ad on the screen.
    public enum AdPosition
    {
        /// <summary>
        /// Values follow declaration order, Top = 0 to Center = 6. Reordering changes the stored
        /// integers.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
