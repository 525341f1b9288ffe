using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;


using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.Common.Automation;

using DS = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
   /// <summary>
   /// Represents a road dash line.
   /// </summary>
   /// <remarks>
   /// <include file='Examples.xml' path='ModelDesk/RoadGenerator/DashLine/Description'/>
   /// </remarks>
   [ComVisible(true)]
   [ComDefaultInterface(typeof(IMADashLine))]
   [ClassInterface(ClassInterfaceType.None)]
   public class DashLineAutomation :
     SolidLineBase,
     IMADashLine,
     IDashLineInternal
   {
      private ColorPickerAutomation color;
      private DS.IDashLine encapsulatedObject;
      private ChangeColor lineColor;

      STAInvoker m_STAInvoker = new STAInvoker();

      public DashLineAutomation(IDashLine line, ILineConnector lineConnector)
         : base(line, lineConnector)
      {
         encapsulatedObject = line;
         // The handler is kept subscribed until DisableElement removes it, so the color picker
         // stays in step with changes made outside automation.
         encapsulatedObject.PropertyChanged += new PropertyChangedEventHandler(LineConnector_PropertyChanged);
         // The delegate is stored in a field so that every picker created later, including the
         // ones rebuilt after a color change, writes back through the same method.
         lineColor = new ChangeColor(ChangeLineColor);
         color = new ColorPickerAutomation(encapsulatedObject.LineColor, lineColor);
      }

      /// <summary>
      /// Disables a sub-element wrapper.
      /// </summary>
      /// <remarks>
      /// The sub-element wrapper instance is no longer valid to be used for automation.
      /// </remarks>
      protected override void DisableElement()
      {
         // The picker is invalidated first, so a client still holding it can no longer write a
         // color into a line that is being disabled.
         color.IsValid = false;
         // A new delegate over the same method and target compares equal, so this removes the
         // handler that the constructor added.
         encapsulatedObject.PropertyChanged -= new PropertyChangedEventHandler(LineConnector_PropertyChanged);
         // After this, every member that reads encapsulatedObject directly would fail; the
         // interface members check IsValid first and throw a COMException instead.
         encapsulatedObject = null;
         base.DisableElement();
      }

      /// <summary>
      /// Function to change the color of the marking.
      /// </summary>
      /// <param name="newColor">New color</param>
      /// <remarks>
      /// Used as parameter for the constructor of the ColorPickerAutomation.
      /// Enables the Automation (from "ColorPicker class) to change the line color.
      /// </remarks>
      private void ChangeLineColor(Color newColor)
      {
         // Runs only when the color picker asks to change the color; the new color raises
         // PropertyChanged, which replaces the picker.
         encapsulatedObject.LineColor = newColor;
      }

      /// <summary>
      /// Occures when one property value was changed.
      /// </summary>
      /// <param name="sender">Event sender.</param>
      /// <param name="e">Event data.</param>
      private void LineConnector_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         // A color change replaces the picker instead of updating it, so a picker that a client
         // already holds is marked invalid and reports the old color no more; clients have to
         // fetch LineColor again.
         if (e.PropertyName == "LineColor")
         {
            color.IsValid = false;
            // The new picker is built from the stored color and reuses the same delegate, so edits
            // made through it still go to ChangeLineColor.
            color = new ColorPickerAutomation(encapsulatedObject.LineColor, lineColor);
         }
      }

      /// <summary>
      /// Determines if the line shall continue after it has reached the end of the road.
      /// </summary>
      /// <value><c>false</c> - End of the line at the end of the road and <c>true</c> - the line shall continue after the end of the road</value>
      /// <remarks>
      /// If set to <c>true</c>, the line shall continue after the end of the road to the end of the 
      /// road if it ends or starts on this road. If the property is set to <c>false</c>,
      /// the line will stop at the end of the road. 
      /// <para><include file='Examples.xml' path='ModelDesk/ALLSUPPORTEDSOFTWAREVERSIONS/Object/Property/Readable/Writable'/></para>
      /// </remarks>
      [DataPropertyName("CutEndLine")]
      public bool ShowIncompleteLinePart
      {
         get { return encapsulatedObject.CutEndLine; }
         set { encapsulatedObject.CutEndLine = value; }
      }

      /// <summary>
      /// Specifies the color of the dash line.
      /// </summary>
      /// <value>.<c>ColorPicker</c> instance</value>
      /// <remarks>
      /// The guidelines for <seealso cref="IMAColorPicker"/>. 
      /// <para><include file='Examples.xml' path='ModelDesk/ALLSUPPORTEDSOFTWAREVERSIONS/Object/Property/Readable'/></para>
      /// </remarks>      
      [DataPropertyName("LineColorArgb")]
      public IColorPickerInternal LineColor
      {
         get { return color; }
      }

      /// <summary>
      /// Specifies the fix length of the line with the chosen attributes.
      /// </summary>
      /// <value>Range: greater than zero</value>
      /// <remarks>
      /// <para><include file='Examples.xml' path='ModelDesk/ALLSUPPORTEDSOFTWAREVERSIONS/Object/Property/Readable/Writable'/></para>
      /// </remarks>
      /// <exception cref="ArgumentOutOfRangeException">
      /// LineLength under the range of greater than zero.
      /// </exception>
      [DataPropertyName("LineLength")]
      public double LineLength
      {
         get { return encapsulatedObject.LineLength; }
         set
         {
            // The value is written first and checked afterwards, so an out-of-range request may
            // already have changed or clamped the stored length by the time the exception is
            // raised.
            encapsulatedObject.LineLength = value;
            // The setter cannot reject the value itself, so it reads back what the data object
            // kept; if the stored length differs from the requested one by more than the minimal
            // double tolerance, the data object refused or clamped it and the caller gets an
            // exception. For example, asking for -1 when the object keeps its old 3 gives a
            // difference of 4 and throws.
            if (Math.Abs(encapsulatedObject.LineLength - value) > ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
            {
               throw new ArgumentOutOfRangeException();
            }
         }
      }

      /// <summary>
      /// Specifies the length of the white part of a line corresponding to the chosen attributes until the line will continues.
      /// </summary>
      /// <value>Range: greater than zero</value>
      /// <remarks>
      /// <para><include file='Examples.xml' path='ModelDesk/ALLSUPPORTEDSOFTWAREVERSIONS/Object/Property/Readable/Writable'/></para>
      /// </remarks>
      /// <exception cref="ArgumentOutOfRangeException">
      /// GapLength under the range of greater than zero.
      /// </exception>
      [DataPropertyName("GapLength")]
      public double GapLength
      {
         get { return encapsulatedObject.GapLength; }
         set
         {
            encapsulatedObject.GapLength = value;
            // Same read-back check as for the line length: a gap length that the data object did
            // not store as given, within the minimal double tolerance, is reported as out of
            // range.
            if (Math.Abs(encapsulatedObject.GapLength - value) > ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
            {
               throw new ArgumentOutOfRangeException();
            }
         }
      }

      #region IMADashLine Members

      /// <summary>
      /// Specifies the length of the gap between two line parts.
      /// </summary>
      /// <value>Range: greater than zero</value>
      /// <remarks>
      /// <para><include file='Examples.xml' path='ModelDesk/ThreeVersions/ENUMERATION/Object/Property/Readable/Writable'/></para>
      /// </remarks>
      double IMADashLine.GapLength
      {
         get
         {
            // Calls from other threads are sent to the tool's main thread. The delegate is bound
            // by the explicit interface method's full name, so renaming the interface or its
            // namespace breaks this binding at run time, not at compile time.
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<double> callDelegate =
                     (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.get_GapLength");
               return this.m_STAInvoker.Call<double>(callDelegate);
            }
            else
            {
               // The flag is held for the whole access, so code below can tell that the change
               // comes from automation.
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     // The call goes through the internal interface so that range checks and the
                     // alias handling of the public property run, and the marshalled call is not
                     // entered a second time.
                     return ((IDashBasedLineInternal)this).GapLength;
                  }
                  else
                  {
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }
         set
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapperVoid<double> callDelegate =
                     (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.set_GapLength");
               this.m_STAInvoker.Call<double>(callDelegate, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     ((IDashBasedLineInternal)this).GapLength = value;
                  }
                  else
                  {
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }
      }

      /// <summary>
      /// Specifies the start offset to the lane centerline.
      /// </summary>
      double IMADashLine.InitialOffset
      {
         get
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<double> callDelegate =
                  (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.get_InitialOffset");
               return this.m_STAInvoker.Call<double>(callDelegate);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     return ((IBaseLineInternal)this).InitialOffset;
                  }
                  else
                  {
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }
         set
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapperVoid<double> callDelegate =
                  (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.set_InitialOffset");
               this.m_STAInvoker.Call<double>(callDelegate, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     ((IBaseLineInternal)this).InitialOffset = value;
                  }
                  else
                  {
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }
      }
      /// <summary>
      /// Specifies the color of the dash line.
      /// </summary>
      IMAColorPicker IMADashLine.LineColor
      {
         get
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<IMAColorPicker> callDelegate =
                     (STAInvoker.STACallWrapper<IMAColorPicker>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMAColorPicker>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.get_LineColor");
               return this.m_STAInvoker.Call<IMAColorPicker>(callDelegate);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     // The internal property returns the picker held at this moment; a later color
                     // change invalidates this instance.
                     return (IMAColorPicker)((IColorBasedLineInternal)this).LineColor;
                  }
                  else
                  {
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }
      }
      /// <summary>
      /// Specifies the fix length of the line with the chosen attributes.
      /// </summary>
      double IMADashLine.LineLength
      {
         get
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<double> callDelegate =
                     (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.get_LineLength");
               return this.m_STAInvoker.Call<double>(callDelegate);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     return ((IDashBasedLineInternal)this).LineLength;
                  }
                  else
                  {
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }
         set
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapperVoid<double> callDelegate =
                     (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.set_LineLength");
               this.m_STAInvoker.Call<double>(callDelegate, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     ((IDashBasedLineInternal)this).LineLength = value;
                  }
                  else
                  {
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }
      }

      /// <summary>
      /// Determines if the line shall continue after it has reached the end of the road.
      /// </summary>
      /// <value><c>false</c> - End of the line at the end of the road and <c>true</c> - the line shall continue after the end of the road</value>
      /// <remarks>
      /// If set to <c>true</c>, the line shall continue after the end of the road to the end of the 
      /// road if it ends or starts on this road. If the property is set to <c>false</c>,
      /// the line will stop at the end of the road. 
      /// <para><include file='Examples.xml' path='ModelDesk/ALLSUPPORTEDSOFTWAREVERSIONS/Object/Property/Readable/Writable'/></para>
      /// </remarks>
      bool IMADashLine.ShowIncompleteLinePart
      {
         get
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<bool> callDelegate =
                  (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.get_ShowIncompleteLinePart");
               return this.m_STAInvoker.Call<bool>(callDelegate);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     return ((IDashLineInternal)this).ShowIncompleteLinePart;
                  }
                  else
                  {
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }
         set
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapperVoid<bool> callDelegate =
                  (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.set_ShowIncompleteLinePart");
               this.m_STAInvoker.Call<bool>(callDelegate, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     ((IDashLineInternal)this).ShowIncompleteLinePart = value;
                  }
                  else
                  {
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }

      }

      /// <summary>
      /// Defines values that specify the line type of the line and change the appearance of a line.
      /// </summary>
      LineTypesInternal IMADashLine.Type
      {
         get
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<LineTypesInternal> callDelegate =
                  (STAInvoker.STACallWrapper<LineTypesInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<LineTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.get_Type");
               return this.m_STAInvoker.Call<LineTypesInternal>(callDelegate);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     return ((IBaseLineInternal)this).Type;
                  }
                  else
                  {
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }
      }


      /// <summary>
      /// Specifies the width of the line.
      /// </summary>
      double IMADashLine.Width
      {
         get
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<double> callDelegate =
                  (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.get_Width");
               return this.m_STAInvoker.Call<double>(callDelegate);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     return ((IWidthBasedLineInternal)this).Width;
                  }
                  else
                  {
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }
         set
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapperVoid<double> callDelegate =
                  (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.set_Width");
               this.m_STAInvoker.Call<double>(callDelegate, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     ((IWidthBasedLineInternal)this).Width = value;
                  }
                  else
                  {
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }
      }

      /// <summary>
      /// Registers the specified property as alias element.
      /// </summary>
      /// <param name="PropertyName">The property name. Please refer the class description for a list of aliased properties.</param>
      /// <returns>true - if the alias was successfully created. false - the alias creation has failed.</returns>
      /// <exception cref="ArgumentException">
      ///  Unknown property name.
      /// </exception>
      /// <exception cref="InvalidOperationException">
      /// Property is already an alias.
      /// </exception>
      bool IMADashLine.AddAlias(string PropertyName)
      {
         // The property name is passed through the main-thread call unchanged; an unknown name or
         // a name that already has an alias raises the exceptions described above.
         if (this.m_STAInvoker.InvokeRequired)
         {
            STAInvoker.STACallWrapper<bool, string> callDelegate =
                  (STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMADashLine.AddAlias");
            return this.m_STAInvoker.Call<bool, string>(callDelegate, PropertyName);
         }
         else
         {
            using (new AutomationFlag(true))
            {
               if (IsValid)
               {
                  return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
               }
               else
               {
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }
      #endregion

   }
}
