/*
 * Wraps an ESPredefined scenery item for COM automation and exposes its forest density, its
 * enabled state and its floor width. The public properties read and write the wrapped item
 * directly. Each explicit IMAForest member first checks m_STAInvoker.InvokeRequired and, if
 * needed, re-runs itself through the invoker. Otherwise it opens an AutomationFlag scope, checks
 * IsValid and forwards the call through an internal interface cast. AddAlias sends the "Width" and
 * "Density" aliases to the sub-objects that hold those values. DisableElement clears the wrapped
 * item, so a maintainer must keep every access to it behind the IsValid guard.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.Common.Automation;

using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

using DSInterfaces = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
   /// <summary>
   /// Represents a road forest. 
   /// </summary>
   /// <remarks>
   /// <include file='Examples.xml' path='ModelDesk/RoadGenerator/Forest/Description'/>
   /// </remarks>
   [ComVisible(true)]
   [ComDefaultInterface(typeof(IMAForest))]
   [ClassInterface(ClassInterfaceType.None)]
   public class ForestAutomation :
      AliasElement,
      IMAForest,
   IForestInternal
   {
      /// <summary>
      /// The wrapped data item. It is non-null from construction until DisableElement sets it to
      /// null. After that, the public properties would dereference null, so only the
      /// IsValid-guarded IMAForest path should reach them.
      /// </summary>
      private ESPredefined encapsulatedObject;

      /// <summary>
      /// Every explicit IMAForest accessor queries InvokeRequired first, so all automation entry
      /// points share this one invoker instance.
      /// </summary>
      STAInvoker m_STAInvoker = new STAInvoker();

      /// <summary>
      /// The base constructor receives item before the null check below runs. A null argument
      /// therefore reaches AliasElement before ArgumentNullException is thrown here.
      /// </summary>
      public ForestAutomation(ESPredefined item)
         : base(item)
      {
         if (item == null)
            throw new ArgumentNullException("item");

         encapsulatedObject = item;
      }

      /// <summary>
      /// Disables a sub-element wrapper.
      /// </summary>
      /// <remarks>
      /// The sub-element wrapper instance is no longer valid to be used for automation.
      /// </remarks>
      protected override void DisableElement()
      {
         // The reference is cleared before base.DisableElement runs, so the wrapper no longer
         // holds the data item once the base finishes disabling.
         encapsulatedObject = null;
         base.DisableElement();
      }

      /// <summary>
      /// Reads or sets the density type for trees in the scenery.
      /// </summary>
      /// <value><see cref="ForestDensityTypeInternal"/></value>
      /// <remarks>
      /// <para><include file='Examples.xml' path='ModelDesk/ALLSUPPORTEDSOFTWAREVERSIONS/Object/Property/Readable/Writable'/></para>
      /// </remarks>
      [DataPropertyName("ForestDensityType")]
      public ForestDensityTypeInternal Density
      {
         // Maps the data-layer enum onto the automation enum. DenseForest, LightForest and
         // NormalForest map one to one, and any other stored value falls to the last branch. For
         // example, a stored NoForest, or any value not listed, reads back as NoForest.
         get
         {
            if (encapsulatedObject.Forest.ForestDensityType == DSInterfaces.ForestDensityType.DenseForest)
               return ForestDensityTypeInternal.DenseForest;
            else if (encapsulatedObject.Forest.ForestDensityType == DSInterfaces.ForestDensityType.LightForest)
               return ForestDensityTypeInternal.LightForest;
            else if (encapsulatedObject.Forest.ForestDensityType == DSInterfaces.ForestDensityType.NormalForest)
               return ForestDensityTypeInternal.NormalForest;
            else
               return ForestDensityTypeInternal.NoForest;
         }
         // Each recognised value writes the matching data-layer value and returns at once. A value
         // outside the four named members, such as (ForestDensityTypeInternal)99 cast from an
         // integer, falls through to the throw and leaves the model unchanged.
         set
         {
            if (value == ForestDensityTypeInternal.DenseForest)
            { encapsulatedObject.Forest.ForestDensityType = DSInterfaces.ForestDensityType.DenseForest; return; }
            if (value == ForestDensityTypeInternal.LightForest)
            { encapsulatedObject.Forest.ForestDensityType = DSInterfaces.ForestDensityType.LightForest; return; }
            if (value == ForestDensityTypeInternal.NoForest)
            { encapsulatedObject.Forest.ForestDensityType = DSInterfaces.ForestDensityType.NoForest; return; }
            if (value == ForestDensityTypeInternal.NormalForest)
            { encapsulatedObject.Forest.ForestDensityType = DSInterfaces.ForestDensityType.NormalForest; return; }

            throw new ArgumentOutOfRangeException();
         }
      }

      /// <summary>
      /// Reads or sets the width of the scenery.
      /// </summary>
      /// <value>Width</value>
      /// <remarks>
      /// <para><include file='Examples.xml' path='ModelDesk/ALLSUPPORTEDSOFTWAREVERSIONS/Object/Property/Readable/Writable'/></para>
      /// </remarks>
      [DataPropertyName("Width")]
      public double Width
      {
         // Width lives on the scenery section floor, not on the forest sub-object, which is why
         // AddAlias binds "Width" to ScenerySectionFloor.
         get { return encapsulatedObject.ScenerySectionFloor.Width; }
         set 
         {
            // The value is written first and then read back, so the data layer's own limits decide
            // what is accepted.
            encapsulatedObject.ScenerySectionFloor.Width = value; 
            // If the stored width differs from the request by more than the MinimalDoubleValue
            // tolerance, the data layer has rejected or clamped it. For example, if a request of
            // -5 leaves 10 stored, the difference is 15 and the setter throws. Whatever the data
            // layer stored stays in place.
            if (Math.Abs(encapsulatedObject.ScenerySectionFloor.Width - value) > ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
            {
               throw new ArgumentOutOfRangeException("Margin out of range.");
            }
         }
      }

      /// <summary>
      /// Reads or writes the state or setting of the forest.
      /// </summary>
      /// <value><c>true</c> - the forest is enabled, <c>false</c> - the forest is not enabled</value>
      /// <remarks>
      /// <para><include file='Examples.xml' path='ModelDesk/ALLSUPPORTEDSOFTWAREVERSIONS/Object/Property/Readable/Writable'/></para>
      /// </remarks>
      [DataPropertyName("ForestEnabled")]
      public bool Enabled
      {
         // A plain pass-through to ForestEnabled, with no range check.
         get { return encapsulatedObject.ForestEnabled; }
         set { encapsulatedObject.ForestEnabled = value; }
      }

      #region IMAForest Members

      /// <summary>
      /// Reads or sets the density type for trees in the scenery.
      /// </summary>
      /// <value><see cref="ForestDensityTypeInternal"/></value>
      ForestDensityTypeInternal IMAForest.Density
      {
         get
         {
            // When another thread must run the call, this getter binds a delegate to its own
            // explicit accessor and hands it to STAInvoker.Call. The same getter then executes
            // again on the invoker's side and takes the else branch.
            if (this.m_STAInvoker.InvokeRequired)
            {
               // The method name string must match the full name of this explicit accessor,
               // including the interface namespace. Renaming the interface or the namespace makes
               // CreateDelegate fail at run time.
               STAInvoker.STACallWrapper<ForestDensityTypeInternal> callDelegate =
                  (STAInvoker.STACallWrapper<ForestDensityTypeInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ForestDensityTypeInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAForest.get_Density");
               return this.m_STAInvoker.Call<ForestDensityTypeInternal>(callDelegate);
            }
            else
            {
               // The using block disposes the AutomationFlag even when the IsValid check throws,
               // so the flag never leaks out of a failed call.
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     // The cast to IForestInternal routes the read to the internal member rather
                     // than back into this explicit accessor, which avoids recursion.
                     return ((IForestInternal)this).Density;
                  }
                  else
                  {
                     // A disabled wrapper reports a COMException, so COM clients receive an error
                     // result instead of a null dereference.
                     throw new COMException("Object is invalid.");
                  }
               }
            }
         }
         set
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               // Same marshalling as the getter, but it uses the void wrapper and passes value on
               // to the re-entered setter.
               STAInvoker.STACallWrapperVoid<ForestDensityTypeInternal> callDelegate =
                                              (STAInvoker.STACallWrapperVoid<ForestDensityTypeInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<ForestDensityTypeInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAForest.set_Density");
               this.m_STAInvoker.Call<ForestDensityTypeInternal>(callDelegate, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  // Only a valid wrapper forwards the write. Invalid values are then rejected
                  // inside the internal setter with ArgumentOutOfRangeException.
                  if (IsValid)
                  {
                     ((IForestInternal)this).Density = value;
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
      /// Reads or writes the state or setting of the forest.
      /// </summary>
      /// <value><c>true</c> - the forest is enabled, <c>false</c> - the forest is not enabled</value>
      bool IMAForest.Enabled
      {
         get
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<bool> callDelegate =
                  (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAForest.get_Enabled");
               return this.m_STAInvoker.Call<bool>(callDelegate);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     // Enabled is read through IEnabledBasedSceneryInternal, not IForestInternal,
                     // unlike Density and Width.
                     return ((IEnabledBasedSceneryInternal)this).Enabled;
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
                                      (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAForest.set_Enabled");
               // Call passes value to the re-entered set_Enabled accessor, which then takes the
               // local branch.
               this.m_STAInvoker.Call<bool>(callDelegate, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     ((IEnabledBasedSceneryInternal)this).Enabled = value;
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
      /// Reads or sets the width of the scenery.
      /// </summary>
      /// <value>Width</value>
      double IMAForest.Width
      {
         get
         {
            if (this.m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<double> callDelegate =
                  (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAForest.get_Width");
               return this.m_STAInvoker.Call<double>(callDelegate);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     // The width goes through IForestInternal, so a rejected write throws
                     // ArgumentOutOfRangeException from the readback check above.
                     return ((IForestInternal)this).Width;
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
               // The delegate name targets set_Width, so renaming must update this string as well.
               STAInvoker.STACallWrapperVoid<double> callDelegate =
                                      (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAForest.set_Width");
               this.m_STAInvoker.Call<double>(callDelegate, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (IsValid)
                  {
                     ((IForestInternal)this).Width = value;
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
      bool IMAForest.AddAlias(string PropertyName)
      {
         // AddAlias takes part in the same thread marshalling, using the two-argument wrapper that
         // carries PropertyName.
         if (this.m_STAInvoker.InvokeRequired)
         {
            STAInvoker.STACallWrapper<bool, string> callDelegate =
                  (STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAForest.AddAlias");
            // The bool result is passed back from the re-entered call unchanged.
            return this.m_STAInvoker.Call<bool, string>(callDelegate, PropertyName);
         }
         else
         {
            using (new AutomationFlag(true))
            {
               if (IsValid)
               {
                  // Dispatches through IBaseAliasElementInternal rather than calling this explicit
                  // member again.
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

      /// <summary>
      /// Aliases "Width" and "Density" against the sub-objects that hold those values. Every other
      /// name goes to the base implementation.
      /// </summary>
      public override bool AddAlias(string PropertyName)
      {
         // Equals here is an ordinal, case-sensitive comparison, so "width" does not match and
         // falls to the base. A null PropertyName throws NullReferenceException on this call.
         if (PropertyName.Equals("Width"))
            return AddAlias(PropertyName, encapsulatedObject.ScenerySectionFloor);
         else if (PropertyName.Equals("Density"))
            return AddAlias(PropertyName, encapsulatedObject.Forest);

         // Names other than the two handled above are left to AliasElement, which decides whether
         // they are known.
         return base.AddAlias(PropertyName);
      }
   }
}
