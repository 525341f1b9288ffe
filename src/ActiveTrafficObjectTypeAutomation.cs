/*
 * Exposes a road environment object or a traffic object container to COM clients as a switchable
 * active traffic object type. Clients can read the current type wrapper, get the collection of
 * available types, or activate a type by name. Each COM-facing member checks whether it is running
 * on the STA thread; if not, it re-enters itself there through STAInvoker. Otherwise it forwards
 * to the public implementation under an AutomationFlag, or throws COMException once IsValid is
 * false. A PropertyChanged subscription on the wrapped object keeps the current type wrapper in
 * step with its TrafficObject, and DisableElement removes that subscription and invalidates the
 * child wrappers.
 */
using System;
using System.ComponentModel;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System.Runtime.InteropServices;
using System.IO;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  [ComVisible(true)]
  [ComDefaultInterface(typeof (IMAActiveTrafficObjectType))]
  [ClassInterface(ClassInterfaceType.None)]
  public class ActiveTrafficObjectTypeAutomation : ValidElement, IMAActiveTrafficObjectType, IActiveTrafficObjectTypeInternal
  {
    /// <summary>
    /// The wrapped EnvironmentObject or ITrafficObjectContainer; the type switches in this class
    /// dispatch on it, and it becomes null after DisableElement.
    /// </summary>
    private object encapsulatedObject;
    /// <summary>
    /// Wrapper for the wrapped object's current TrafficObject, or null when there is none; it is
    /// rebuilt whenever the traffic object changes or a type is activated.
    /// </summary>
    private TrafficObjectTypeAutomation trafficObjectTypeAutomation;
    /// <summary>
    /// A single collection wrapper created in each constructor and handed out unchanged by
    /// AvailableElements.
    /// </summary>
    private TrafficObjectTypesAutomation trafficObjectTypesAutomation;

    object IMAActiveTrafficObjectType.ActiveElement
    {
      get
      {
        // When called off the STA thread, the same explicit member is bound by its
        // interface-qualified metadata name and run through the invoker, so the string must match
        // that name exactly for CreateDelegate to find it.
        if (this.m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<object> call = (STAInvoker.STACallWrapper<object>) Delegate.CreateDelegate(typeof (STAInvoker.STACallWrapper<object>), (object) this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAActiveTrafficObjectType.get_ActiveElement");
          return this.m_STAInvoker.Call<object>(call);
        }
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
            return (object) ((IActiveTrafficObjectTypeInternal) this).ActiveElement;
          throw new COMException("Object is invalid.");
        }
      }
    }

    IMATrafficObjectTypes IMAActiveTrafficObjectType.AvailableElements
    {
      get
      {
        if (this.m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IMATrafficObjectTypes> call = (STAInvoker.STACallWrapper<IMATrafficObjectTypes>) Delegate.CreateDelegate(typeof (STAInvoker.STACallWrapper<IMATrafficObjectTypes>), (object) this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAActiveTrafficObjectType.get_AvailableElements");
          return this.m_STAInvoker.Call<IMATrafficObjectTypes>(call);
        }
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
            return (IMATrafficObjectTypes) ((IActiveTrafficObjectTypeInternal) this).AvailableElements;
          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Follows the same marshal, validate and forward pattern; an ArgumentException raised by the
    /// public Activate reaches the COM caller.
    /// </summary>
    object IMAActiveTrafficObjectType.Activate(string Value)
    {
      if (this.m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<object, string> call = (STAInvoker.STACallWrapper<object, string>) Delegate.CreateDelegate(typeof (STAInvoker.STACallWrapper<object, string>), (object) this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAActiveTrafficObjectType.Activate");
        return this.m_STAInvoker.Call<object, string>(call, Value);
      }
      using (new AutomationFlag(true))
      {
        if (this.IsValid)
          return ((IActiveTrafficObjectTypeInternal) this).Activate(Value);
        throw new COMException("Object is invalid.");
      }
    }

    private STAInvoker m_STAInvoker = new STAInvoker();

    /// <summary>
    /// Subscribes before building wrappers so later TrafficObject changes replace the type wrapper;
    /// with no traffic object yet, ActiveElement stays null.
    /// </summary>
    public ActiveTrafficObjectTypeAutomation(EnvironmentObject value)
    {
      this.encapsulatedObject = (object) value;
      value.PropertyChanged += new PropertyChangedEventHandler(this.EncapsulatedObjectOnPropertyChanged);
      this.trafficObjectTypesAutomation = new TrafficObjectTypesAutomation();
      if (value.TrafficObject == null)
        return;
      this.trafficObjectTypeAutomation = new TrafficObjectTypeAutomation(value.TrafficObject);
    }

    /// <summary>
    /// The container is cast to INotifyPropertyChanged for the subscription, so a container without
    /// that interface fails here with InvalidCastException.
    /// </summary>
    public ActiveTrafficObjectTypeAutomation(ITrafficObjectContainer value)
    {
      this.encapsulatedObject = (object) value;
      ((INotifyPropertyChanged) value).PropertyChanged += new PropertyChangedEventHandler(this.EncapsulatedObjectOnPropertyChanged);
      this.trafficObjectTypesAutomation = new TrafficObjectTypesAutomation();
      if (value.TrafficObject == null)
        return;
      this.trafficObjectTypeAutomation = new TrafficObjectTypeAutomation(value.TrafficObject);
    }

    /// <summary>
    /// Marks both child wrappers invalid, then detaches the handler by matching the concrete type
    /// of the wrapped object.
    /// </summary>
    protected override void DisableElement()
    {
      this.trafficObjectTypesAutomation.IsValid = false;
      if (this.trafficObjectTypeAutomation != null)
        this.trafficObjectTypeAutomation.IsValid = false;
      switch (this.encapsulatedObject)
      {
        case EnvironmentObject environmentObject:
          environmentObject.PropertyChanged -= new PropertyChangedEventHandler(this.EncapsulatedObjectOnPropertyChanged);
          break;
        case TrafficObjectContainer trafficObjectContainer:
          trafficObjectContainer.PropertyChanged -= new PropertyChangedEventHandler(this.EncapsulatedObjectOnPropertyChanged);
          break;
      }
      this.encapsulatedObject = (object) null;
    }

    private void EncapsulatedObjectOnPropertyChanged(
      object sender,
      PropertyChangedEventArgs e)
    {
      // Only TrafficObject changes affect this wrapper; every other property name is ignored.
      if (!e.PropertyName.Equals("TrafficObject"))
        return;
      // The old wrapper is marked invalid before it is dropped, because clients may still hold a
      // reference to it.
      if (this.trafficObjectTypeAutomation != null)
      {
        this.trafficObjectTypeAutomation.IsValid = false;
        this.trafficObjectTypeAutomation = (TrafficObjectTypeAutomation) null;
      }
      switch (this.encapsulatedObject)
      {
        case EnvironmentObject environmentObject:
          if (environmentObject.TrafficObject == null)
            break;
          this.trafficObjectTypeAutomation = new TrafficObjectTypeAutomation(environmentObject.TrafficObject);
          break;
        case TrafficObjectContainer trafficObjectContainer:
          if (trafficObjectContainer.TrafficObject == null)
            break;
          this.trafficObjectTypeAutomation = new TrafficObjectTypeAutomation(trafficObjectContainer.TrafficObject);
          break;
      }
    }

    /// <summary>
    /// Builds a relative path from "Objects", the platform directory separator and Value, then
    /// assigns it to the wrapped object. For example, Value "Car" on Windows gives "Objects\Car".
    /// If the path yields no TrafficObject, the previous path is put back and ArgumentException is
    /// thrown, which leaves the object as it was. On success the method returns the new type
    /// wrapper.
    /// </summary>
    public object Activate(string Value)
    {
      switch (this.encapsulatedObject)
      {
        case EnvironmentObject environmentObject:
          string trafficObjectPath = environmentObject.TrafficObjectPath;
          string[] pathParts = new string[3]
          {
            "Objects",
            Path.DirectorySeparatorChar.ToString(),
            Value
          };
          environmentObject.TrafficObjectPath = string.Concat(pathParts);
          // A null TrafficObject right after the assignment means the path did not resolve to a
          // traffic object.
          if (environmentObject.TrafficObject == null)
          {
            environmentObject.TrafficObjectPath = trafficObjectPath;
            throw new ArgumentException("Argument is not valid.");
          }
          // Only the environment-object branch resets its Z value, and only after a successful
          // switch.
          environmentObject.ResetZValue();
          this.trafficObjectTypeAutomation = new TrafficObjectTypeAutomation(environmentObject.TrafficObject);
          break;
        default:
          // Any wrapped object that is not an EnvironmentObject is cast to the concrete
          // TrafficObjectContainer here, so other ITrafficObjectContainer implementations fail
          // with InvalidCastException.
          TrafficObjectContainer trafficObjectContainer = (TrafficObjectContainer) this.encapsulatedObject;
          string previousContainerPath = trafficObjectContainer.TrafficObjectPath;
          string[] containerPathParts = new string[3]
          {
            "Objects",
            Path.DirectorySeparatorChar.ToString(),
            Value
          };
          trafficObjectContainer.TrafficObjectPath = string.Concat(containerPathParts);
          if (trafficObjectContainer.TrafficObject == null)
          {
            trafficObjectContainer.TrafficObjectPath = previousContainerPath;
            throw new ArgumentException("Argument is not valid.");
          }
          this.trafficObjectTypeAutomation = new TrafficObjectTypeAutomation(trafficObjectContainer.TrafficObject);
          break;
      }
      return this.trafficObjectTypeAutomation;
    }

    /// <summary>
    /// Returns the current wrapper, or null when the wrapped object has no traffic object.
    /// </summary>
    public object ActiveElement => (object) this.trafficObjectTypeAutomation;

    public ITrafficObjectTypesInternal AvailableElements => (ITrafficObjectTypesInternal) this.trafficObjectTypesAutomation;
  }
}
