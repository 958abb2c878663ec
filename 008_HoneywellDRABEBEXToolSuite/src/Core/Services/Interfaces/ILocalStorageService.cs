/*
 * Declares asynchronous saving of any object to a file path and synchronous reading back as T.
 */
using System.Threading.Tasks;

namespace Honeywell.DRABEBEX.ToolSuite.Core.Services.Interfaces
{
    public interface ILocalStorageService
    {
        Task StoreData<T>(T dataObj, string filepath);

        T ReadLocalData<T>(string filePath);
    }
}
