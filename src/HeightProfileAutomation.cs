using torneTec.Common.Types.Automation;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Custom automation object representing an MA height profile.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAHeightProfile))]
    [ClassInterface(ClassInterfaceType.None)]
    public class HeightProfileAutomation : ValidElement, IMAHeightProfile, IHeightProfileInternal
    {
        #region fields

        /// <summary>
        /// STA invoker.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Collection of MA height points.
        /// </summary>
        private ObservableCollection<HeightPointAutomation> points;

        /// <summary>
        /// Encapsulated core object.
        /// </summary>
        private HeightHandler encapsulatedObject;

        #endregion fields

        #region construction and destruction

        /// <summary>
        /// Initializes an instance of the HeightProfileAutomation class.
        /// </summary>
        public HeightProfileAutomation(HeightHandler heightHandler)
        {
            if (heightHandler == null)
            {
                throw new ArgumentNullException("heightHandler");
            }

            encapsulatedObject = heightHandler;
            // The handler's change events keep the wrapper list in step with it. Wrappers are then
            // built for the existing points in the handler's order, so index i in points matches
            // element i of the handler.
            encapsulatedObject.CollectionChanged += PointsCollectionChanged;
            this.points = new ObservableCollection<HeightPointAutomation>();
            foreach (Height point in heightHandler)
            {
                this.points.Add(new HeightPointAutomation(point));
            }
        }

        /// <summary>
        /// Disables the element.
        /// </summary>
        protected override void DisableElement()
        {
            // All wrappers are invalidated, so clients still holding a point are rejected as well,
            // not only this profile.
            foreach (HeightPointAutomation aut in points)
            {
                aut.IsValid = false;
            }
            // Unsubscribing stops further change events from creating wrappers for a disabled
            // profile. Clearing the reference makes the public members fail if they are called
            // after disabling.
            encapsulatedObject.CollectionChanged -= PointsCollectionChanged;
            encapsulatedObject = null;
        }

        /// <summary>
        /// The collection changed.
        /// </summary>
        private void PointsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int newIndex;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // New wrappers are inserted one after another from NewStartingIndex, so the
                    // wrapper list keeps the same order as the handler.
                    newIndex = e.NewStartingIndex;
                    foreach (Height item in e.NewItems)
                    {
                        points.Insert(newIndex, new HeightPointAutomation(item));
                        newIndex++;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    newIndex = e.OldStartingIndex;
                    for (int i = 0; i < e.OldItems.Count; i++)
                    {
                        // The index stays fixed because RemoveAt shifts the following wrappers
                        // down, so each pass removes the next old item. For example,
                        // OldStartingIndex 2 with three old items removes the wrappers at 2, 3 and
                        // 4 of the original list. Each wrapper is invalidated before removal so
                        // clients holding it get rejected afterwards.
                        points[newIndex].IsValid = false;
                        points.RemoveAt(newIndex);
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Only the start indices are used, so one wrapper is moved per event.
                    points.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // The old wrapper is invalidated and a new one wraps the replacing Height;
                    // only the first new item is used.
                    points[e.OldStartingIndex].IsValid = false;
                    points[e.OldStartingIndex] = new HeightPointAutomation((Height)e.NewItems[0]);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // On reset, every wrapper is invalidated and the list is rebuilt from the
                    // handler in its order, so index i in points matches element i again.
                    foreach (HeightPointAutomation aut in points)
                    {
                        aut.IsValid = false;
                    }
                    points.Clear();
                    foreach (Height point in encapsulatedObject)
                    {
                        points.Add(new HeightPointAutomation(point));
                    }
                    break;
            }
        }

        #endregion construction and destruction

        #region OOM methods

        /// <summary>
        /// Gets the amount of points of the MA height profile.
        /// </summary>
        public int Count
        {
            get
            {
                return points.Count;
            }
        }

        /// <summary>
        /// Gets an enumerator for the collection of height points.
        /// </summary>
        /// <returns>Returns the enumerator of the height points.</returns>
        public IEnumerator GetEnumerator()
        {
            // The list is cast to IList<HeightPointAutomation> to get the generic enumerator that
            // GenericEnumeratorWrapper takes. Changing the collection while a client enumerates
            // affects that enumeration.
            return new GenericEnumeratorWrapper(((IList<HeightPointAutomation>)points).GetEnumerator());
        }

        /// <summary>
        /// Gets the specified point of the height profile.
        /// </summary>
        /// <param name="Variable">Index or semantic path indicating the height point.</param>
        /// <returns>Returns the height point.</returns>
        public torneTec.ModelDesk.RoadGenerator.Automation.Internal.IHeightPointInternal Item(object Variable)
        {
            int indexValue;
            if (Variable is int)
            {
                indexValue = (int)Variable;
                if ((indexValue < 0) || (indexValue >= points.Count))
                {
                    throw new System.ArgumentOutOfRangeException();
                }

                return points[indexValue];
            } 
            else if (Variable is double)
            {
                // Required because of parameter query view event in Automation Sandbox.
                double relValue = (double)Variable;
                // The cast truncates toward zero, so 2.9 selects index 2 and -0.5 selects index 0;
                // a value of -1.0 or lower is rejected.
                indexValue = (int)relValue;
                if ((indexValue < 0) || (indexValue >= points.Count))
                {
                    throw new System.ArgumentOutOfRangeException();
                }

                return points[indexValue];
            }

            // Any type other than int or double, including null, is rejected.
            throw new System.ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Removes the specified height point from the height profile.
        /// </summary>
        /// <param name="Value">A specific height point or s value, indicating the height point to remove.</param>
        /// <returns>Returns true in case of success.</returns>
        public bool Remove(object Value)
        {
            if (Value is HeightPointAutomation hpAutomation)
            {
                List<Height> items = new List<Height>();
                items.Add(hpAutomation.EncapsulatedObject);
                this.encapsulatedObject.RemoveItems(items);
                // Success is checked by searching the handler for the same reference. A point
                // still present after RemoveItems is reported as an exception rather than as
                // false.
                foreach (Height heightPoint in this.encapsulatedObject)
                {
                    if (heightPoint == hpAutomation.EncapsulatedObject)
                    {
                        // Remove failed, object still exists.
                        throw new ArgumentOutOfRangeException();
                    }
                }
                return true;
            }
            else if (Value is double doubleValue)
            {
                List<Height> items = new List<Height>();
                foreach (HeightPointAutomation heightPoint in this.points)
                {
                    // Every point whose S lies within MinimalDoubleValue of the given value is
                    // removed, so one call can remove several points at nearly the same position.
                    if (Math.Abs(doubleValue - heightPoint.S) < DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                    {
                        items.Add(heightPoint.EncapsulatedObject);
                    }
                }
                if (items.Count > 0)
                {
                    this.encapsulatedObject.RemoveItems(items);
                    // Only the first matched point is checked for its continued presence after
                    // removal.
                    foreach (Height heightPoint in this.encapsulatedObject)
                    {
                        if (heightPoint == items[0])
                        {
                            // Remove failed, object still exists.
                            throw new ArgumentOutOfRangeException();
                        }
                    }
                    return true;
                }
                // False when no point is near the given S. An unsupported argument type also
                // yields false rather than an exception.
                return false;
            }

            // Any other argument type, including null, returns false.
            return false;
        }

        /// <summary>
        /// Inserts a new height point.
        /// </summary>
        /// <param name="S">Distance to the start of the parent MA lane.</param>
        /// <param name="Height">Height value of the point.</param>
        /// <returns>Returns the new height point.</returns>
        public torneTec.ModelDesk.RoadGenerator.Automation.Internal.IHeightPointInternal Insert(double S, double Height)
        {
            Height newHeight = new Height() { H = Height, S = S };
            // This expects the handler's Add to raise CollectionChanged before returning, so
            // PointsCollectionChanged has already added a wrapper for newHeight. The wrapper is
            // found by reference identity.
            this.encapsulatedObject.Add(newHeight);
            foreach (HeightPointAutomation heightPoint in this.points)
            {
                if (heightPoint.EncapsulatedObject == newHeight)
                {
                    return heightPoint;
                }
            }
            // Reached when no wrapper refers to the new Height after Add.
            throw new ArgumentOutOfRangeException("Could not insert height point.");
        }

        /// <summary>
        /// Imports the specified *.MAT file as new MA height profile.
        /// </summary>
        /// <param name="FilePath">File path of the *.MAT file to import.</param>
        /// <returns>Returns true in case of success.</returns>
        public bool ImportProfile(string FilePath)
        {
            return this.encapsulatedObject.ImportMATFile(FilePath);
        }

        /// <summary>
        /// Exports the MA height profile to a *.MAT file.
        /// </summary>
        /// <param name="FilePath">Path to file name to which the MA height profile is to be saved.</param>
        /// <returns>Returns true in case of success.</returns>
        public bool ExportProfile(string FilePath)
        {
            return this.encapsulatedObject.ExportMATFile(FilePath);
        }

        /// <summary>
        /// Reduces the amount of points in the MA height profile, with respect to a given tolerance value, by removing single points from the profile.
        /// </summary>
        /// <param name="tolerance">Tolerance value [m].</param>
        /// <returns>True in case at least single points where removed form the height profile.</returns>
        public bool ReduceNumberOfPoints(double tolerance = 0.01)
        {
            // The count is read before thinning, so the result is true only when the number of
            // points changed.
            int oldCount = this.encapsulatedObject.Count;
            this.encapsulatedObject.ReduceNumberOfPoints(tolerance);
            if (oldCount != this.encapsulatedObject.Count)
            {
                return true;
            }

            return false; 
        }

        #endregion OOM methods

        #region IMAHeightProfile

        /// <summary>
        /// Gets the amount of points of the MA height profile on the STA thread.
        /// </summary>
        int IMAHeightProfile.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The method name string must match the explicit interface implementation's
                    // full name exactly, because CreateDelegate binds by name at runtime; renaming
                    // the interface or its namespace breaks this only when the call comes from a
                    // non-STA thread. The delegate re-enters this same member on the STA thread,
                    // where InvokeRequired is false and the local branch runs.
                    STAInvoker.STACallWrapper<int> call = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAHeightProfile.get_Count");
                    return m_STAInvoker.Call<int>(call);
                }
                // The AutomationFlag is held for the duration of the call and disposed even when
                // the invalid-object exception is thrown.
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Casting to IHeightProfileInternal reaches the public member that does
                        // the work, rather than this explicit implementation, so the call does not
                        // recurse.
                        return ((IHeightProfileInternal)this).Count;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Exports the MA height profile on the STA thread.
        /// </summary>
        bool IMAHeightProfile.ExportProfile(string FilePath)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Same runtime name binding as for Count; the file path is passed through
                // unchanged to the STA thread.
                STAInvoker.STACallWrapper<bool, string> call = (STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAHeightProfile.ExportProfile");
                return m_STAInvoker.Call<bool, string>(call, FilePath);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IHeightProfileInternal)this).ExportProfile(FilePath);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Gets an enumerator for the height points on the STA thread.
        /// </summary>
        IEnumerator IMAHeightProfile.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> call = (STAInvoker.STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAHeightProfile.GetEnumerator");
                return m_STAInvoker.Call<IEnumerator>(call);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IHeightProfileInternal)this).GetEnumerator();
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Imports a MA height profile on the STA thread.
        /// </summary>
        bool IMAHeightProfile.ImportProfile(string FilePath)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> call = (STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAHeightProfile.ImportProfile");
                return m_STAInvoker.Call<bool, string>(call, FilePath);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IHeightProfileInternal)this).ImportProfile(FilePath);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Inserts a new height point on the STA thread.
        /// </summary>
        IMAHeightPoint IMAHeightProfile.Insert(double S, double Height)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IMAHeightPoint, double, double> call = (STAInvoker.STACallWrapper<IMAHeightPoint, double, double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMAHeightPoint, double, double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAHeightProfile.Insert");
                return m_STAInvoker.Call<IMAHeightPoint, double, double>(call, S, Height);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // The returned wrapper is cast to IMAHeightPoint for COM clients; the internal
                    // Insert throws if no wrapper was found.
                    return (IMAHeightPoint)((IHeightProfileInternal)this).Insert(S, Height);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Gets the specified height point on the STA thread.
        /// </summary>
        IMAHeightPoint IMAHeightProfile.Item(object Variable)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IMAHeightPoint, object> call = (STAInvoker.STACallWrapper<IMAHeightPoint, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMAHeightPoint, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAHeightProfile.Item");
                return m_STAInvoker.Call<IMAHeightPoint, object>(call, Variable);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // Bounds and argument type checks happen in the internal Item, which throws
                    // ArgumentOutOfRangeException for bad input.
                    return (IMAHeightPoint)((IHeightProfileInternal)this).Item(Variable);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Reduces the amount of points in the MA height profile on the STA thread.
        /// </summary>
        bool IMAHeightProfile.ReduceNumberOfPoints(double Tolerance)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, double> call = (STAInvoker.STACallWrapper<bool, double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAHeightProfile.ReduceNumberOfPoints");
                return m_STAInvoker.Call<bool, double>(call, Tolerance);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IHeightProfileInternal)this).ReduceNumberOfPoints(Tolerance);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Removes the specified height point on the STA thread.
        /// </summary>
        bool IMAHeightProfile.Remove(object Value)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> call = (STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAHeightProfile.Remove");
                return m_STAInvoker.Call<bool, object>(call, Value);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IHeightProfileInternal)this).Remove(Value);
                }
                throw new COMException("Object is invalid.");
            }
        }

        #endregion IMAHeightProfile
    }
}
