/*
 * Pairs an integer id with a string value. The empty constructor lets serializers create an
 * instance before they fill in the properties.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class KeyValData
    {
        public KeyValData()
        {

        }
        public KeyValData(int key, string Value)
        {
            this.Id = key;
            this.Value = Value;
        }
        public int Id { get; set; }
        public string Value { get; set; }
    }
}
