// Stand-in for the host's automation runtime: marks the code that runs for an automation call.
using System;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// Sets the automation flag of the current thread for its scope and restores the previous value
    /// on Dispose.
    /// </summary>
    public sealed class AutomationFlag : IDisposable
    {
        [ThreadStatic]
        private static bool isSet;

        private readonly bool previous;

        public AutomationFlag(bool enable = true)
        {
            previous = isSet;
            isSet = enable;
        }

        public void Dispose()
        {
            isSet = previous;
        }
    }
}
