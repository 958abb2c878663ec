namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces
{
    /// <summary>
    /// IPanelAndDeviceRepository
    /// </summary>
    public interface IPanelAndDeviceRepository
    {
        /// <summary>
        /// Gets all devices and panel.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>T.</returns>
        T[] GetAllObjects<T>();
        /// <summary>
        /// Gets the validation settings.
        /// </summary>
        /// <returns>ValidationSettings.</returns>
        ValidationSettings GetValidationSettings();
        /// <summary>
        /// Gets the default configuration settings.
        /// </summary>
        /// <returns>DefaultConfigSettings.</returns>
        DefaultConfigSettings GetDefaultConfigSettings();
    }
}
