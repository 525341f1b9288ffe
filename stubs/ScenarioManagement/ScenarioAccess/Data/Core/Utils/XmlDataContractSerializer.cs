// Stand-in for the host's file utilities: the serializer service, of which only path formatting is used.
using System;
using System.IO;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils
{
    public partial class XmlDataContractSerializer : IXmlDataContractSerializer
    {
        /// <summary>
        /// The trimmed, absolute path, ending in the extension (case ignored; appended where
        /// missing).
        /// </summary>
        public string FormatFilePath(string path, string extension)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentException("The path is empty.", nameof(path));
            }
            string result = Path.GetFullPath(path.Trim());
            if (!string.IsNullOrEmpty(extension) && !Path.GetExtension(result).Equals(extension, StringComparison.OrdinalIgnoreCase))
            {
                result += extension;
            }
            return result;
        }
    }
}
