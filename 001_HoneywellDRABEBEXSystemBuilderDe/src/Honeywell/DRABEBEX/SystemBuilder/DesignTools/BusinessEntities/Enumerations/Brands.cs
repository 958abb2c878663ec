/*
 * Brand codes with explicit values; 0 and 5 to 9 have no member.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations
{
    public enum Brands
    {
        Notifier = 1,        
        Gent = 2,
        FireLite = 3,
        Gamewell = 4,
        Honeywell = 10
    }
}
