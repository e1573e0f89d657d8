/*
 * Names a file type; instances sort by FileTypeName with culture-sensitive comparison, throwing on
 * a null name.
 */
using System;

namespace BusinessEntity
{
    public class FileType : IComparable<FileType>
    {
        public string FileTypeName { get; set; }

        public int CompareTo(FileType other)
        {
            return FileTypeName.CompareTo(other.FileTypeName);
        }
    }
}
