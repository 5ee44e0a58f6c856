/*
 * Enumerations of cloud edition tiers and of optional cloud add-ons.
 */
namespace DorsaLix.Cloud
{
    public enum ECloudEdition
    {
        freeEdition,
        entrepriseEdition,
        businessEdition
    }

    public enum ECloudOption
    {
        none,
        externalOption
    }
}
