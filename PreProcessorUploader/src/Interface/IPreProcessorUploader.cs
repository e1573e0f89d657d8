/*
 * Declares the single-row entry point an uploader implements: Process receives one DataRow.
 */
using System.Data;

namespace PreProcessorUploader.Interface
{
    public interface IPreProcessorUploader
    {
        void Process(DataRow row);
    }
}
