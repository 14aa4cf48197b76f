/*
 * The weapon categories a WeaponType names as its primary and secondary.
 */
namespace HeroSpace
{
    public enum WeaponCatagory
    {
        none,
        Pistol,
        Shotgun,
        MachineGun,
        HiTech,
        Automatic,
        Piercing,
        Ricochet,
        SniperFire,
        Burn
    }
}
