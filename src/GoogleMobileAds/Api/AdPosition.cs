namespace GoogleMobileAds.Api
{
    /// <summary>Ad positions.</summary>
    public enum AdPosition
    {
        /// <summary>Top center position.</summary>
        Top,

        /// <summary>Bottom center position.</summary>
        Bottom,

        /// <summary>Top left position.</summary>
        TopLeft,

        /// <summary>Top right position.</summary>
        TopRight,

        /// <summary>Bottom left position.</summary>
        BottomLeft,

        /// <summary>Bottom right position.</summary>
        BottomRight,

        /// <summary>Center position.</summary>
        Center
    }
}
