namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Json Oprations Interface
    /// </summary>
    public interface IJsonOperations
    {
        /// <summary>
        /// Retrives JSON data from file
        /// </summary>
        /// <param name="PathToJsonFile"></param>
        /// <returns></returns>
        string GetJsonData(string PathToJsonFile);

        /// <summary>
        /// Write Data to JSON file
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath"></param>
        /// <param name="dataObj"></param>
        /// <returns></returns>
        void WriteJsonDataToFile<T>(string filePath, T dataObj);

        /// <summary>
        /// Retrieves path of filepath included with special folder in it
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string GetAppDataFilePath(string path);
    }
}
