/*
 * Lists the screen anchor points where an ad view can be placed.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center
    };
}
