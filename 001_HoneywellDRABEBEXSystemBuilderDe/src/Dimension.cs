/*
 * Holds height, width and length as floats; no unit is fixed here.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class Dimension
    {
        public float Height { get; set; }

        public float Width { get; set; }

        public float Length { get; set; }
    }
}
