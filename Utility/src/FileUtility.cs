/*
 * Wraps common file and folder operations behind IFileUtility: reading text, creating files and
 * folders, checking existence, building paths, loading XML and reading extensions. Each method
 * works directly on the file system and shares no state. Most methods log failures through the
 * static logger and rethrow, so callers still see the original exception.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Utility.Interface;
using log4net;

namespace Utility
{
    public class FileUtility : IFileUtility
    {
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public string ReadFile(string fileName)
        {
            try
            {
                return System.IO.File.ReadAllText(fileName, System.Text.Encoding.UTF8);
            }
            catch (Exception)
            {
                throw;
            }
        }
       
        public void CreateFile(string filePath)
        {
            // The parent directory is created first because File.Create fails when the folder is
            // missing. An existing file is left untouched.
            string directory = Path.GetDirectoryName(filePath);
            if(!System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }
            if(!System.IO.File.Exists(filePath))
            {
                // File.Create returns an open stream, and closing it at once releases the handle
                // so the empty file can be opened elsewhere.
                System.IO.File.Create(filePath).Close();
            }
        }

        public void CreateFolder(string directory)
        {
            try
            {
                if (!System.IO.Directory.Exists(directory))
                {
                    System.IO.Directory.CreateDirectory(directory);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while creating folder. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public string AppendToCurrentDirectoryPath(string relativePath)
        {
            // Path.Combine returns relativePath unchanged when it is rooted, so an absolute path
            // ignores the current directory.
            return Path.Combine(Environment.CurrentDirectory, relativePath);
        }

        public bool IsFolderExists(string folder)
        {
            return System.IO.Directory.Exists(folder);
        }

        public bool IsFileExists(string filePath)
        {
            return System.IO.File.Exists(filePath);
        }

        public XmlDocument GetXmlDocument(string filePath)
        {
            try
            {
                System.Xml.XmlDataDocument xmldoc = new XmlDataDocument();
                // A null resolver stops the loader from fetching external resources that the XML
                // refers to.
                xmldoc.XmlResolver = null;
                // The file is opened read-only and the stream is disposed right after loading, so
                // the file is not held open.
                using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    xmldoc.Load(fs);
                }
                return xmldoc;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting xml document. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public string GetExtension(string filePath)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(filePath)) throw new Exception("FilePath is invalid.");
                // The result includes the leading dot, or is empty when the path has no extension.
                return Path.GetExtension(filePath);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting extension for the filepath. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

    }
}
