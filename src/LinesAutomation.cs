/*
 * Presents the line connectors of one ILineProperty model to COM clients as a collection that can
 * be indexed and enumerated. The constructor walks the chain from LineConnector through each
 * AdditionalConnector and wraps every link in an ActiveLineAutomation. A LineConnector change
 * notification discards that list and rebuilds it. The explicit IMALines members marshal onto the
 * STA thread when needed, check IsValid, and forward to the public Count, Item and GetEnumerator,
 * which read the cached list rather than the model.
 */
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMALines))]
    [ClassInterface(ClassInterfaceType.None)]
    public class LinesAutomation : ValidElement, IMALines, ILinesInternal
    {
        private readonly Common.Automation.STAInvoker m_STAInvoker = new Common.Automation.STAInvoker();
        /// <summary>
        /// Wrappers are cached in chain order, with index 0 holding the model's LineConnector. The
        /// list is rebuilt, not patched, when the connector changes.
        /// </summary>
        private ObservableCollection<ActiveLineAutomation> lines;
        private ILineProperty encapsulatedObject;
        public LinesAutomation(ILineProperty lineConnector)
        {
            if (lineConnector == null)
            {
                throw new ArgumentNullException("lineConnector");
            }

            encapsulatedObject = lineConnector;
            encapsulatedObject.PropertyChanged += LineProperty_PropertyChanged;

            lines = new ObservableCollection<ActiveLineAutomation>();
            ILineConnector child = encapsulatedObject.LineConnector;
            // For example, connector A whose AdditionalConnector is B, whose own
            // AdditionalConnector is null, gives two entries: A at 0 and B at 1. A null
            // LineConnector gives an empty list.
            while (child != null)
            {
                lines.Add(new ActiveLineAutomation(child));
                child = child.AdditionalConnector;
            }
        }

        /// <summary>
        /// Marks every line wrapper handed out so far as invalid, then detaches from the model and
        /// drops the reference.
        /// </summary>
        protected override void DisableElement()
        {
            foreach (ActiveLineAutomation a in lines)
            {
                a.IsValid = false;
            }

            encapsulatedObject.PropertyChanged -= LineProperty_PropertyChanged;
            encapsulatedObject = null;
        }

        private void LineProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("LineConnector"))
            {
                // Old wrappers are invalidated before Clear, so objects that clients already hold
                // are marked invalid rather than left pointing at the replaced chain.
                foreach (ActiveLineAutomation a in lines)
                {
                    a.IsValid = false;
                }

                lines.Clear();
                ILineConnector child = encapsulatedObject.LineConnector;
                while (child != null)
                {
                    lines.Add(new ActiveLineAutomation(child));
                    child = child.AdditionalConnector;
                }
            }
        }

        int IMALines.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var wrapper = new Common.Automation.STAInvoker.STACallWrapper<int>(
                                            () => ((IMALines)this).Count);
                    return m_STAInvoker.Call<int>(wrapper);
                }

                using (var syncFlag = new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ILinesInternal)this).Count;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        public int Count
        {
            // Reads the cached list, so the count reflects the chain as of the last rebuild, not a
            // fresh walk of the model.
            get { return lines.Count; }
        }

        IEnumerator IMALines.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var wrapper = new Common.Automation.STAInvoker.STACallWrapper<IEnumerator>(
                                        ((IMALines)this).GetEnumerator);
                return m_STAInvoker.Call<IEnumerator>(wrapper);
            }

            using (var syncFlag = new Common.Automation.AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((ILinesInternal)this).GetEnumerator();
                }
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        IMAActiveLine IMALines.Item(object Variable)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var wrapper = new Common.Automation.STAInvoker.STACallWrapper<IMAActiveLine, object>(
                                        ((IMALines)this).Item);
                return m_STAInvoker.Call<IMAActiveLine, object>(wrapper, Variable);
            }

            using (var syncFlag = new Common.Automation.AutomationFlag(true))
            {
                if (IsValid)
                {
                    // The cast relies on the ActiveLineAutomation returned by Item also
                    // implementing IMAActiveLine.
                    return (IMAActiveLine)((ILinesInternal)this).Item(Variable);
                }
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        public IActiveLineInternal Item(object Variable)
        {
            // Only a boxed int or double is accepted as an index. Any other type, such as a long
            // or a string, falls through to the final throw.
            if (Variable is int)
            {
                int index = (int)Variable;
                if (index < 0 || index >= lines.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return lines[index];
            }
            else if (Variable is double)
            {
                // The double is truncated toward zero, so 1.9 selects index 1. A value of -0.5
                // becomes 0 and is accepted, while -1.0 stays -1 and is rejected.
                int index = (int)(double)Variable;
                if (index < 0 || index >= lines.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return lines[index];
            }
            throw new ArgumentOutOfRangeException();
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates the cached wrappers in chain order. The list's enumerator is wrapped in
            // GenericEnumeratorWrapper before it is returned.
            return new GenericEnumeratorWrapper(lines.GetEnumerator());
        }
    }
}
