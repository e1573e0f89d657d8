/*
 * Contract for checking one DataRow against entity metadata before upload.
 */
using BusinessEntity.Interface;
using System.Data;

namespace PreProcessorUploader.Validator.Interface
{
    public interface IValidator
    {
        void Validate(DataRow row, IEntityMetadata entityMetadata);
    }
}
