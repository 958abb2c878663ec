namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Interfaces
{
    /// <summary>
    /// A calculation result that grades itself into ValidationStatus.
    /// </summary>
    public interface IValidate
    {
        void SetValidationStatus();
    }
}
