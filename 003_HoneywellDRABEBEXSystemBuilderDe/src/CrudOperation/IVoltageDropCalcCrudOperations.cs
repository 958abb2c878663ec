namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
    /// <summary>
    /// Interface for Voltage drop Crud Operations
    /// </summary> 
    public interface IVoltageDropCalcCrudOperations
    {
        /// <summary>
        /// This method is to get PowerSupply Details
        /// </summary>
        /// <param name="brandId">brand Id</param> 
        /// <returns>string</returns>
        public string GetPowerSupplyDetails(int brandId);
        /// <summary>
        /// This method is to get voltage drop Details
        /// </summary> 
        /// <returns>string</returns>
        public string GetVoltageDropMasterJsonDetails();
    }
}
