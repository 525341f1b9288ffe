// Stand-in for the host's automation runtime: the enumerator that collections hand to scripts.
using System.Collections;

namespace torneTec.Common.Types.Automation
{
    public class GenericEnumeratorWrapper : IEnumerator
    {
        private readonly IEnumerator enumerator;

        public GenericEnumeratorWrapper(IEnumerator enumerator)
        {
            this.enumerator = enumerator;
        }

        public object Current
        {
            get { return enumerator.Current; }
        }

        public bool MoveNext()
        {
            return enumerator.MoveNext();
        }

        public void Reset()
        {
            enumerator.Reset();
        }
    }
}
