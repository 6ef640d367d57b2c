/*
 * Lists the gender values the ads API offers: unknown, male, female.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown, Male, Female
    }
}
