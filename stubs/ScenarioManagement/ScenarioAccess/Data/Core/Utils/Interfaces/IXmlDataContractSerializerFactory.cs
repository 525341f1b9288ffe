// Stand-in for the host's file utilities: the factory the host registers for the serializer service.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces
{
    public partial interface IXmlDataContractSerializerFactory
    {
        IXmlDataContractSerializer Create();
    }
}
