/*
 * Gender values, with Unknown at 0 as the default of an unset field.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
