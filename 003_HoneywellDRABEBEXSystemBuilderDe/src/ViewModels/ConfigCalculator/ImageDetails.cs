/*
 * Pairs an integer id with an image URL string.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator
{
    public class ImageDetails
    {
        public int Id { get; set; }
        public string  ImageUrl { get; set; }
    }


}
