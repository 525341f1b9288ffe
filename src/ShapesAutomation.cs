using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;

using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  /// <summary>
  /// This class implements the ShapesAutomation COM-Interface by encapsulating the
  /// shape list of a road network element. 
  /// </summary>
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IMAShapes))]
  [ClassInterface(ClassInterfaceType.None)]
  public class ShapesAutomation : ValidElement, IMAShapes, IShapesInternal
  {
    #region private member variables

    private ObservableCollection<ShapeAutomation> shapes;

    private RoadNetworkElement encapsulatedObject;
    #endregion

    #region public member methods
    /// <summary>
    ///  Constructor
    /// </summary>
    /// <param name="element">Encapsulated object, which internal COM Interface is created for.</param>
    public ShapesAutomation(RoadNetworkElement element)
    {
      encapsulatedObject = element ?? throw new ArgumentNullException("element");
      // The handler is attached before the wrappers are built from the current list and is
      // detached again in DisableElement, so the wrappers follow every later change to the road's
      // shape list.
      encapsulatedObject.ReadOnlyShapeList.CollectionChangedEvent += EncapsulatedObjectCollectionChanged;
      //bind methods to encapsulated object
      shapes = new ObservableCollection<ShapeAutomation>();
      foreach (IShape s in encapsulatedObject.ReadOnlyShapeList)
      {
        ShapeAutomation newShapeAut = new ShapeAutomation((Shape)s);
        shapes.Add(newShapeAut);
      }
    }

    #endregion

    #region IShapesInternal members

    /// <summary>
    /// This runs when the collection itself becomes invalid. Every child wrapper is invalidated
    /// too, and the handler is detached so the road element no longer holds this object through its
    /// event.
    /// </summary>
    protected override void DisableElement()
    {
      foreach (ShapeAutomation s in shapes)
      {
        s.IsValid = false;
      }
      encapsulatedObject.ReadOnlyShapeList.CollectionChangedEvent -= EncapsulatedObjectCollectionChanged;
      encapsulatedObject = null;
    }

    private void EncapsulatedObjectCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          // New wrappers are inserted at the same positions the road list reports, so wrapper
          // index i always matches shape index i. Item and Remove by index depend on this.
          int i = e.NewStartingIndex;
          foreach (Shape add in e.NewItems)
          {
            shapes.Insert(i, new ShapeAutomation(add));
            ++i;
          }
          break;
        case NotifyCollectionChangedAction.Remove:
          // Each removal shifts the later wrappers down by one, so the index stays fixed while the
          // loop runs once per old item. Removing two items at index 3 removes shapes[3] twice.
          i = e.OldStartingIndex;
          foreach (object remove in e.OldItems)
          {
            // The wrapper is invalidated before it leaves the list, so a script that still holds a
            // reference gets "Object is invalid." instead of reaching a deleted shape.
            shapes[i].IsValid = false;
            shapes.RemoveAt(i);
          }
          break;
        case NotifyCollectionChangedAction.Move:
          shapes.Move(e.OldStartingIndex, e.NewStartingIndex);
          break;
        case NotifyCollectionChangedAction.Replace:
          // Only the first new item is used, so a replace is assumed to swap exactly one shape.
          // The old wrapper is invalidated before it is overwritten.
          shapes[e.OldStartingIndex].IsValid = false;
          shapes[e.OldStartingIndex] = new ShapeAutomation((Shape)e.NewItems[0]);
          break;
        // On a reset the whole list is dropped and no wrappers are rebuilt. The list refills only
        // through later Add events.
        case NotifyCollectionChangedAction.Reset:
          foreach (ShapeAutomation shape in shapes)
          {
            shape.IsValid = false;
          }
          shapes.Clear();
          break;
        default:
          break;
      }
    }
    #endregion

    private ShapeAutomation ActivateString(string type)
    {
      IShape newShape = null;
      string typeUpper = type.ToUpper();
      // The enum name is matched without regard to case, so "lateral" and "LATERAL" both select
      // Lateral. Text that is not an enum name falls through to the plain name checks below.
      if (Enum.TryParse(type, true, out ShapeTypesInternal shapeType))
      {
        switch(shapeType)
        {
          case ShapeTypesInternal.Lateral:
            newShape = encapsulatedObject.CreateShape();
            newShape.ChangeShapeObjectType(ShapeObjectTypes.Lateral);
            break;
          case ShapeTypesInternal.Repeating:
            newShape = encapsulatedObject.CreateShape();
            newShape.ChangeShapeObjectType(ShapeObjectTypes.Repeating);
            break;
          case ShapeTypesInternal.Continuous:
            newShape = encapsulatedObject.CreateShape();
            newShape.ChangeShapeObjectType(ShapeObjectTypes.Continuous);
            break;
          case ShapeTypesInternal.Trajectory:
            newShape = encapsulatedObject.CreateShape();
            newShape.ChangeShapeObjectType(ShapeObjectTypes.Trajectory);
            break;
        }
      }
      else if (typeUpper.Equals("Continuous".ToUpper()))
      { 
          newShape = encapsulatedObject.CreateShape();
          newShape.ChangeShapeObjectType(ShapeObjectTypes.Continuous);
      }
      else if (typeUpper.Equals("Repeating".ToUpper()))
      {
        newShape = encapsulatedObject.CreateShape();
        newShape.ChangeShapeObjectType(ShapeObjectTypes.Repeating);
      }
      else if (typeUpper.Equals("Trajectory".ToUpper()))
      {
        newShape = encapsulatedObject.CreateShape();
        newShape.ChangeShapeObjectType(ShapeObjectTypes.Trajectory);
      }
      // The new wrapper is not built here; it is added by the collection-changed handler when
      // CreateShape adds the shape to the road's list. The method then relies on that handler
      // having appended the wrapper as the last item. If no type matched, newShape stays null,
      // does not equal the last wrapper's object, and the call ends in
      // ArgumentOutOfRangeException.
      if (newShape == shapes.Last().EncapsulatedObject)
      {
        return shapes.Last();
      }
      else
      {
        throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Returns the number of Shape objects in the collection
    /// </summary>
    int IMAShapes.Count
    {
      get
      {
        // check if in STA Thread
        if (m_STAInvoker.InvokeRequired)
        {
          // When the caller is not on the STA thread, the call is sent back through the explicit
          // interface member, named by its full name, on the STA thread. The same object then runs
          // the else branch there.
          STAInvoker.STACallWrapper<int> instanceDelegate = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapes.get_Count");
          return m_STAInvoker.Call(instanceDelegate);
        }
        else
        {
          // The automation flag is held while the internal call runs and is released by the using
          // block, even when the call throws.
          using (new AutomationFlag(true))
          {
            if (IsValid)
            {
              return ((IShapesInternal)this).Count;
            }
            throw new COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// Adds a new Shape  object to the end of the collection.
    /// </summary>
    /// <param name="Type">Shape type (or integer)</param>
    /// <returns>Created object</returns>
    IMAShape IMAShapes.Add(object Type)
    {
      // check if in STA Thread
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<IMAShape, object> instanceDelegate = (STAInvoker.STACallWrapper<IMAShape, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMAShape, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapes.Add");
        return m_STAInvoker.Call(instanceDelegate, Type);
      }
      else
      {
        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return (IMAShape)((IShapesInternal)this).Add(Type);
          }
          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Returns an object to iterate through the Shape collection.
    /// </summary>
    /// <returns>Is "IEnumerator"</returns>
    IEnumerator IMAShapes.GetEnumerator()
    {
      // check if in STA Thread
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<IEnumerator> instanceDelegate = (STAInvoker.STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapes.GetEnumerator");
        return m_STAInvoker.Call(instanceDelegate);
      }
      else
      {
        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((IShapesInternal)this).GetEnumerator();
          }
          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Creates and imports a new Shape object from a file.
    /// </summary>
    /// <param name="Path">Complete path to shape pattern file.</param>
    /// <returns>Created object</returns>
    IMAShape IMAShapes.Import(string Path)
    {
      // check if in STA Thread
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<IMAShape, string> instanceDelegate = (STAInvoker.STACallWrapper<IMAShape, string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMAShape, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapes.Import");
        return m_STAInvoker.Call(instanceDelegate, Path);
      }
      else
      {
        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return (IMAShape)((IShapesInternal)this).Import(Path);
          }
          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Returns item at specific index.
    /// </summary>
    /// <param name="Index">Index</param> 
    /// <returns>Shape at Index as IMAShape</returns>
    IMAShape IMAShapes.Item(int Index)
    {
      // check if in STA Thread
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<IMAShape, int> instanceDelegate = (STAInvoker.STACallWrapper<IMAShape, int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMAShape, int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapes.Item");
        return m_STAInvoker.Call(instanceDelegate, Index);
      }
      else
      {
        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return (IMAShape)((IShapesInternal)this).Item(Index);
          }
          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Deletes a Shape object (IMAShape or index) from the collection.
    /// </summary>
    /// <param name="Value">Object to be removed, Either Interface of Type IMAShape or Index.</param>
    /// <returns>True if shape was found and removed.</returns> 
    bool IMAShapes.Remove(object Value)
    {
      // check if in STA Thread
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<bool, object> instanceDelegate = (STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapes.Remove");
        return m_STAInvoker.Call(instanceDelegate, Value);
      }
      else
      {
        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((IShapesInternal)this).Remove(Value);
          }
          throw new COMException("Object is invalid.");
        }
      }
    }

    #region private member variables

    private STAInvoker m_STAInvoker = new STAInvoker();
    #endregion

    #region IShapesInternal Member
    /// <summary>
    /// Returns the number of Shape objects in the collection.
    /// </summary>
    /// <returns>Number of Shape objects</returns>
    public int Count
    {
      get { return shapes.Count; }
    }

    /// <summary>
    /// Returns item at specific index.
    /// </summary>
    /// <param name="index">index</param>
    /// <returns>Shape at index</returns> 
    public IShapeInternal Item(int index)
    {
      // Indexes start at 0; valid values run from 0 to Count - 1. With an empty list every index
      // throws.
      if (index < 0 || index >= shapes.Count)
      {
        // Index has to be within the range of the list
        throw new ArgumentOutOfRangeException();
      }
      return shapes[index];
    }

    public IEnumerator GetEnumerator()
    {
      // The enumerator runs over the live wrapper list. If shapes are added or removed during
      // iteration, the underlying enumerator is likely to throw on its next step.
      return new GenericEnumeratorWrapper(shapes.GetEnumerator());
    }

    /// <summary>
    /// Adds a new Shape object.
    /// </summary>
    /// <param name="type">(Optional) object type (Shape object type: TYPE of ShapeType)</param>
    /// <returns>New object</returns>
    public IShapeInternal Add(object type)
    {
      // According to the specified Type, a new Shape object is created and added to the collection.
      
      switch (type)
      {
          case string sType:
            return ActivateString(sType);
          // An integer is turned into its enum name and handled like a string. Values with no name
          // make GetName return null, so the pattern fails and the call throws
          // ArgumentOutOfRangeException.
          case int iType when (Enum.GetName(typeof(ShapeTypesInternal), iType) is string sType && sType.Equals(String.Empty) != true):
            return ActivateString(sType);
      }
      throw new ArgumentOutOfRangeException();
    }

    /// <summary>
    /// Deletes a Shape object from the collection.
    /// </summary>
    /// <param name="value">IMAShape or index</param>
    /// <returns>True if shape was found and removed.</returns> 
    public bool Remove(object value)
    {
      // A shape wrapper is removed by its shape and an integer by its position in the road list.
      // Any other value, including null, returns false without changing anything.
      switch (value)
      {
        case ShapeAutomation sa:
          return encapsulatedObject.DeleteShape(sa.EncapsulatedObject);
        case int index:
          return encapsulatedObject.DeleteShapeAt(index);
      }
      return false;
    }

    /// <summary>
    /// Creates and imports a new Shape object from a file.
    /// </summary>
    /// <param name="path">complete path to shape pattern file</param>
    /// <returns>New object</returns>
    public IShapeInternal Import(string path)
    {
      var importer = new ShapeImporter();
      IShape importedShape = importer.ImportMatFile(path, encapsulatedObject.RoadNetworkTypes, out _);
      // When the file yields no shape, nothing is added to the road, and the call is reported as
      // an invalid argument.
      if(importedShape == null)
      {
        throw new ArgumentOutOfRangeException();
      }
      importedShape = encapsulatedObject.AddShape(importedShape); 
      // As in ActivateString, AddShape raises the collection-changed event, and the handler
      // appends the wrapper, so the imported shape should now be the last entry. The shape
      // returned by AddShape is compared, not the one read from the file, because AddShape may
      // hand back a different instance.
      if (importedShape == shapes.Last().EncapsulatedObject)
      {
        return shapes.Last();
      }
      else
      {
        throw new ArgumentOutOfRangeException();
      }
    }
    #endregion
  }
}
