/*
 * Contract for file and folder helpers: resolving paths against the current directory, existence
 * checks, creation, reading text, extensions and loading XML documents.
 */
using System.Xml;

namespace Utility.Interface
{
    public interface IFileUtility
    {
        string AppendToCurrentDirectoryPath(string relativePath);
        void CreateFile(string filePath);
        string GetExtension(string filePath);
        XmlDocument GetXmlDocument(string filePath);
        bool IsFolderExists(string folder);
        string ReadFile(string fileName);
        void CreateFolder(string directory);
        bool IsFileExists(string filePath);
    }
}
