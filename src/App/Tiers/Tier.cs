/*
 * Nine tier levels valued 1 to 9; default(Tier) is unnamed 0.
 */
namespace App.Tiers
{
    public enum Tier
    {
        Tier1 = 1,
        Tier2 = 2,
        Tier3 = 3,
        Tier4 = 4,
        Tier5 = 5,
        Tier6 = 6,
        Tier7 = 7,
        Tier8 = 8,
        Tier9 = 9,
    }
}
