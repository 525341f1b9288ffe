// Stand-in for the host's file utilities: the serializer service, of which only path formatting is used.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces
{
    public partial interface IXmlDataContractSerializer
    {
        string FormatFilePath(string path, string extension);
    }
}
