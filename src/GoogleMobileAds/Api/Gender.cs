namespace GoogleMobileAds.Api
{
    /// <summary>Gender targeting options for an  request.</summary>
    public enum Gender : int
    {
        /// <summary>Indicates unknown gender demography.</summary>
        Unknown,

        /// <summary>Indicates male gender demography.</summary>
        Male,

        /// <summary>Indicates female gender demography.</summary>
        Female
    }
}
