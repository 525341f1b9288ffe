// Stand-in for the host's factory registry: the host registers factories and services by type.
using System;
using System.Collections.Generic;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager
{
    public class FactoryManager
    {
        private readonly Dictionary<Type, object> factories = new Dictionary<Type, object>();

        public static FactoryManager Instance { get; } = new FactoryManager();

        public void Register<T>(T factory)
        {
            lock (factories)
            {
                factories[typeof(T)] = factory;
            }
        }

        /// <summary>
        /// Returns what the host registered for T, or null where it registered nothing.
        /// </summary>
        public T GetFactory<T>()
        {
            lock (factories)
            {
                return factories.TryGetValue(typeof(T), out object factory) ? (T)factory : default(T);
            }
        }
    }
}
