using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Class to invalidate an element.
    /// </summary>
    [ComVisible(false)]
    public abstract class ValidElement
    {
        private bool isValid;

        /// <summary>
        /// Called when to disable the element.
        /// </summary>
        protected abstract void DisableElement();

        /// <summary>
        /// Default C'tor
        /// </summary>
        protected ValidElement()
        {
            this.isValid = true;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        public bool IsValid
        {
            get { return this.isValid; }
            set
            {
                // Invalidation is one-way: setting true has no effect, and DisableElement runs at
                // most once, after the flag is cleared.
                if (this.isValid && !value)
                {
                    this.isValid = false;
                    this.DisableElement();
                }
            }
        }
    }
}
