/*
 * Exposes a junction environment object to COM clients through IMAJunctionEnvironmentObject. Each
 * COM member first asks m_STAInvoker whether a hand-off is needed and, if so, reruns itself
 * through Call with the same arguments; otherwise it opens an AutomationFlag scope, checks
 * base.IsValid, and forwards to IEnvironmentObjectInternal, IJunctionEnvironmentObjectInternal or
 * IBaseAliasElementInternal, throwing COMException when the object is invalid. The constructor
 * wraps the object's position in a separate position wrapper, which Position returns and
 * DisableElement marks invalid before the base disables the rest.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
   /// <summary>
   /// With no generated class interface, COM clients see only the listed interfaces, and
   /// IMAJunctionEnvironmentObject is the default one they get.
   /// </summary>
   [ClassInterface(ClassInterfaceType.None)]
   [ComDefaultInterface(typeof(IMAJunctionEnvironmentObject))]
   [ComVisible(true)]
   public class JunctionEnvironmentObjectAutomation : EnvironmentObjectAutomation, IMAJunctionEnvironmentObject, IJunctionEnvironmentObjectInternal
   {
      #region IMAJunctionEnvironmentObject Members

      /// <summary>
      /// Description, Name, ObjectID, ParentID and StreamID share one shape: a getter and a setter
      /// that forward to the matching IEnvironmentObjectInternal member.
      /// </summary>
      string IMAJunctionEnvironmentObject.Description
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               // The lambda re-reads this same explicit property, so Call runs the full getter
               // again, validity check included.
               STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IMAJunctionEnvironmentObject)this).Description);
               return m_STAInvoker.Call<string>(d);
            }
            // The AutomationFlag is disposed at the end of the using block, also when the
            // COMException leaves it.
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  // Reading through IEnvironmentObjectInternal rather than the COM interface keeps
                  // this member from calling itself; the ! assumes the as cast does not yield
                  // null.
                  return (this as IEnvironmentObjectInternal)!.Description;
               }
               // Every member in this class throws this same message, so the exception alone does
               // not say which member failed.
               throw new COMException("Object is invalid.");
            }
         }
         // The setter follows the getter's path: hand-off through Call when required, otherwise a
         // checked write inside the flag scope.
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               // Call passes value into the delegate's v, which assigns it back through this same
               // setter.
               STAInvoker.STACallWrapperVoid<string> d = new STAInvoker.STACallWrapperVoid<string>(v => ((IMAJunctionEnvironmentObject)this).Description = v);
               m_STAInvoker.Call(d, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (base.IsValid)
                  {
                     (this as IEnvironmentObjectInternal)!.Description = value;
                     // Returning skips the throw below; the flag is still disposed as control
                     // leaves the using block.
                     return;
                  }
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// Name forwards to the internal Name in both directions, with the same hand-off and validity
      /// check as Description.
      /// </summary>
      string IMAJunctionEnvironmentObject.Name
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IMAJunctionEnvironmentObject)this).Name);
               return m_STAInvoker.Call<string>(d);
            }
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  return (this as IEnvironmentObjectInternal)!.Name;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapperVoid<string> d = new STAInvoker.STACallWrapperVoid<string>(v => ((IMAJunctionEnvironmentObject)this).Name = v);
               m_STAInvoker.Call(d, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (base.IsValid)
                  {
                     (this as IEnvironmentObjectInternal)!.Name = value;
                     return;
                  }
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// ObjectID is an int on both the COM and the internal side, so it passes through without
      /// conversion.
      /// </summary>
      int IMAJunctionEnvironmentObject.ObjectID
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<int> d = new STAInvoker.STACallWrapper<int>(() => ((IMAJunctionEnvironmentObject)this).ObjectID);
               return m_STAInvoker.Call<int>(d);
            }
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  return (this as IEnvironmentObjectInternal)!.ObjectID;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapperVoid<int> d = new STAInvoker.STACallWrapperVoid<int>(v => ((IMAJunctionEnvironmentObject)this).ObjectID = v);
               m_STAInvoker.Call(d, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (base.IsValid)
                  {
                     (this as IEnvironmentObjectInternal)!.ObjectID = value;
                     return;
                  }
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// ParentID is likewise an int passed through unchanged in both directions.
      /// </summary>
      int IMAJunctionEnvironmentObject.ParentID
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<int> d = new STAInvoker.STACallWrapper<int>(() => ((IMAJunctionEnvironmentObject)this).ParentID);
               return m_STAInvoker.Call<int>(d);
            }
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  return (this as IEnvironmentObjectInternal)!.ParentID;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapperVoid<int> d = new STAInvoker.STACallWrapperVoid<int>(v => ((IMAJunctionEnvironmentObject)this).ParentID = v);
               m_STAInvoker.Call(d, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (base.IsValid)
                  {
                     (this as IEnvironmentObjectInternal)!.ParentID = value;
                     return;
                  }
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// Position is get-only over COM and is read through IJunctionEnvironmentObjectInternal
      /// rather than IEnvironmentObjectInternal.
      /// </summary>
      IMAJunctionEnvironmentObjectReferencePoint IMAJunctionEnvironmentObject.Position
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<IMAJunctionEnvironmentObjectReferencePoint> d = new STAInvoker.STACallWrapper<IMAJunctionEnvironmentObjectReferencePoint>(() => ((IMAJunctionEnvironmentObject)this).Position);
               return m_STAInvoker.Call(d);
            }
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  // The internal position is cast to the COM reference point interface, which
                  // raises InvalidCastException if the object does not implement it.
                  return (IMAJunctionEnvironmentObjectReferencePoint)(this as IJunctionEnvironmentObjectInternal)!.Position;
               }
               throw new COMException("Object is invalid.");
            }
         }
      }

      /// <summary>
      /// StreamID is an int passed through unchanged, with the same hand-off and validity check as
      /// ObjectID.
      /// </summary>
      int IMAJunctionEnvironmentObject.StreamID
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<int> d = new STAInvoker.STACallWrapper<int>(() => ((IMAJunctionEnvironmentObject)this).StreamID);
               return m_STAInvoker.Call<int>(d);
            }
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  return (this as IEnvironmentObjectInternal)!.StreamID;
               }
               throw new COMException("Object is invalid.");
            }
         }
         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapperVoid<int> d = new STAInvoker.STACallWrapperVoid<int>(v => ((IMAJunctionEnvironmentObject)this).StreamID = v);
               m_STAInvoker.Call(d, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (base.IsValid)
                  {
                     (this as IEnvironmentObjectInternal)!.StreamID = value;
                     return;
                  }
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// TrafficObjectType is get-only over COM.
      /// </summary>
      IMAActiveTrafficObjectType IMAJunctionEnvironmentObject.TrafficObjectType
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<IMAActiveTrafficObjectType> d = new STAInvoker.STACallWrapper<IMAActiveTrafficObjectType>(() => ((IMAJunctionEnvironmentObject)this).TrafficObjectType);
               return m_STAInvoker.Call(d);
            }
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  // The internal value is converted to IMAActiveTrafficObjectType with an explicit
                  // cast before it is returned.
                  return (IMAActiveTrafficObjectType)(this as IEnvironmentObjectInternal)!.TrafficObjectType;
               }
               throw new COMException("Object is invalid.");
            }
         }
      }

      /// <summary>
      /// The base is built from the JunctionObject first; only afterwards does the body create the
      /// position wrapper over the same object, so referencePoint is unset while the base
      /// constructor runs.
      /// </summary>
      public JunctionEnvironmentObjectAutomation(JunctionObject value) 
         : base(value)
      {
         referencePoint = new JunctionEnvironmentObjectPositionAutomation(value);
      }

      #endregion

      /// <summary>
      /// In this method inherited interface elements should be disabled.
      /// </summary>
      protected override void DisableElement()
      {
         // The position wrapper is marked invalid before the base disables the rest, so a position
         // a client already holds is invalidated together with this object.
         referencePoint.IsValid = false;

         base.DisableElement();
      }

      /// <summary>
      /// Returns the one position wrapper created in the constructor, the same instance on every
      /// call.
      /// </summary>
      public IJunctionReferencePointEnvironmentObjectInternal Position
      {
         get
         {
            return referencePoint;
         }
      }

      /// <summary>
      /// Assigned only in the constructor; its place after the members that use it has no effect in
      /// C#.
      /// </summary>
      private JunctionEnvironmentObjectPositionAutomation referencePoint;

      #region IMAJunctionEnvironmentObject Members


        /// <summary>
        /// Forwards the property name to IBaseAliasElementInternal and returns its boolean result
        /// unchanged.
        /// </summary>
        bool IMAJunctionEnvironmentObject.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Here the wrapper is built from the method group rather than a lambda, and
                // PropertyName travels as the Call argument, so the same method runs again with
                // the same name.
                STAInvoker.STACallWrapper<bool, string> d = new STAInvoker.STACallWrapper<bool, string>(((IMAJunctionEnvironmentObject)this).AddAlias);
                return m_STAInvoker.Call<bool, string>(d, PropertyName);
            }
            using (new AutomationFlag(true))
            {
                if (base.IsValid)
                {
                    // Unlike the properties, this member forwards to IBaseAliasElementInternal, so
                    // the alias handling comes from that interface's implementation.
                    return (this as IBaseAliasElementInternal)!.AddAlias(PropertyName);
                }
                throw new COMException("Object is invalid.");
            }
        }



        #endregion

        /// <summary>
        /// Used by every COM member above; like all C# field initialisers it runs before the base
        /// constructor, so it is set before any member can be called.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
   }
}
