/*
 * Declares one member, AddAlias, which takes a property name and returns a bool.
 */
namespace torneTec.ModelDesk.Shared.Automation.Internal
{
    public interface IBaseAliasElementInternal
    {
        bool AddAlias(string PropertyName);
    }
}
