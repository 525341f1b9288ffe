// Stand-in for the host's file utilities: the factory the host registers for the serializer service.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils
{
    public partial class XmlDataContractSerializerFactory : IXmlDataContractSerializerFactory
    {
        public IXmlDataContractSerializer Create()
        {
            return new XmlDataContractSerializer();
        }
    }
}
