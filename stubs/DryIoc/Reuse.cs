// Stand-in for the DryIoc package (not served here): the reuse that 010 passes to Register.
namespace DryIoc
{
    /// <summary>
    /// How long a registered service lives. Registering without one builds a new instance per resolve.
    /// </summary>
    public sealed class Reuse
    {
        /// <summary>
        /// One instance for the container's whole life.
        /// </summary>
        public static readonly Reuse Singleton = new Reuse();

        private Reuse()
        {
        }
    }
}
