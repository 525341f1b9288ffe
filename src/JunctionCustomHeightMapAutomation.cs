/*
 * Exposes a junction height map to COM clients through IMAJunctionCustomHeightMap, and to internal
 * callers through the Table and ReferencePoint accessors. Every COM property follows one pattern:
 * when m_STAInvoker reports InvokeRequired, the same property is wrapped in a delegate and run
 * through m_STAInvoker.Call; otherwise, inside an AutomationFlag scope, it checks base.IsValid and
 * either forwards to an internal interface or throws COMException. The constructor builds two
 * child wrappers, one over the map's start point and one over the map itself, and DisableElement
 * marks both invalid before the base disables this wrapper.
 */
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using Table = torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation.JunctionHeightTableAutomation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
   /// <summary>
   /// ClassInterfaceType.None stops COM from generating a class interface, so clients reach this
   /// object only through its interfaces, with IMAJunctionCustomHeightMap as the default one.
   /// </summary>
   [ComVisible(true)]
   [ComDefaultInterface(typeof(IMAJunctionCustomHeightMap))]
   [ClassInterface(ClassInterfaceType.None)]
   public class JunctionCustomHeightMapAutomation : CustomHeightMapAutomation<JunctionMapPoint>, IMAJunctionCustomHeightMap, IJunctionSurfaceMapInternal
   {
      /// <summary>
      /// Created once in the constructor and returned by the ReferencePoint accessor, so every
      /// caller shares this one instance and sees it marked invalid by DisableElement.
      /// </summary>
      private JunctionMapReferencePointAutomation referencePointAutomation;
      /// <summary>
      /// Declared nullable but always assigned in the constructor, which is what the null-forgiving
      /// use in DisableElement relies on.
      /// </summary>
      private Table? tableAutomation;
      /// <summary>
      /// Per-instance invoker whose InvokeRequired decides whether a member runs directly or is
      /// re-entered through Call.
      /// </summary>
      private STAInvoker m_STAInvoker = new STAInvoker();

      #region IMAJunctionCustomHeightMap Members
      /// <summary>
      /// Length is read-only over COM and is read through ICustomHeightMapInternal.
      /// </summary>
      double IMAJunctionCustomHeightMap.Length
      {
         get
         {
            // The delegate calls this same property again, so Call repeats the whole getter,
            // validity check included, instead of reading the value itself.
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<double> d = new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionCustomHeightMap)this).Length);
               return m_STAInvoker.Call(d);
            }
            // The using block disposes the AutomationFlag both on return and when the COMException
            // below leaves it.
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  // Reading through the internal interface keeps the explicit COM member from
                  // calling itself; the as cast gives null only if the object lacks that
                  // interface, and the ! assumes it does not.
                  return (this as ICustomHeightMapInternal)!.Length;
               }
               // Every member in this class throws this same message, so a client cannot tell from
               // it which member failed.
               throw new COMException("Object is invalid.");
            }
         }
      }

      /// <summary>
      /// Unlike Length, Name is read and written through IJunctionSurfaceMapInternal.
      /// </summary>
      string IMAJunctionCustomHeightMap.Name
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IMAJunctionCustomHeightMap)this).Name);
               return m_STAInvoker.Call<string>(d);
            }
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  return (this as IJunctionSurfaceMapInternal)!.Name;
               }
               throw new COMException("Object is invalid.");
            }
         }

         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               // Call passes value into the delegate's v, which assigns it back through this same
               // setter.
               STAInvoker.STACallWrapperVoid<string> d = new STAInvoker.STACallWrapperVoid<string>(v => ((IMAJunctionCustomHeightMap)this).Name = v);
               m_STAInvoker.Call(d, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (base.IsValid)
                  {
                     (this as IJunctionSurfaceMapInternal)!.Name = value;
                     // Returning skips the throw below; the flag is still disposed as control
                     // leaves the using block.
                     return;
                  }
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      IMAJunctionSurfaceReferencePoint IMAJunctionCustomHeightMap.ReferencePoint
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<IMAJunctionSurfaceReferencePoint> d = new STAInvoker.STACallWrapper<IMAJunctionSurfaceReferencePoint>(() => ((IMAJunctionCustomHeightMap)this).ReferencePoint);
               return m_STAInvoker.Call(d);
            }
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  // The internal reference point is cast back to the COM interface, which raises
                  // InvalidCastException if the object does not implement
                  // IMAJunctionSurfaceReferencePoint.
                  return (IMAJunctionSurfaceReferencePoint)(this as IJunctionSurfaceMapInternal)!.ReferencePoint;
               }
               throw new COMException("Object is invalid.");
            }
         }
      }

      IMATable IMAJunctionCustomHeightMap.Table
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<IMATable> d = new STAInvoker.STACallWrapper<IMATable>(() => ((IMAJunctionCustomHeightMap)this).Table);
               return m_STAInvoker.Call(d);
            }
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  // The internal table is cast to IMATable the same way, failing with
                  // InvalidCastException if it lacks that interface.
                  return (IMATable)(this as ICustomHeightMapInternal)!.Table;
               }
               throw new COMException("Object is invalid.");
            }
         }
      }

      /// <summary>
      /// Both child wrappers are built from the same map: the reference point from its StartPoint,
      /// read through a cast to Map&lt;JunctionMapPoint&gt;, and the table from the map itself.
      /// </summary>
      public JunctionCustomHeightMapAutomation(HeightMap<JunctionMapPoint> map)
          : base(map)
      {
         referencePointAutomation = new JunctionMapReferencePointAutomation(((Map<JunctionMapPoint>)map).StartPoint);
         tableAutomation = new Table(map);
      }

      /// <summary>
      /// Overrides the base Table so it yields the junction-specific table wrapper created in the
      /// constructor.
      /// </summary>
      public override ITableInternal? Table
      {
         get
         {
            return tableAutomation;
         }
      }

      /// <summary>
      /// Texture is read and written through ICustomHeightMapInternal.
      /// </summary>
      HeightTextureTypeInternal IMAJunctionCustomHeightMap.Texture
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<HeightTextureTypeInternal> d = new STAInvoker.STACallWrapper<HeightTextureTypeInternal>(() => ((IMAJunctionCustomHeightMap)this).Texture);
               return m_STAInvoker.Call(d);
            }
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  return (this as ICustomHeightMapInternal)!.Texture;
               }
               throw new COMException("Object is invalid.");
            }
         }

         set
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapperVoid<HeightTextureTypeInternal> d = new STAInvoker.STACallWrapperVoid<HeightTextureTypeInternal>(v => ((IMAJunctionCustomHeightMap)this).Texture = v);
               m_STAInvoker.Call(d, value);
            }
            else
            {
               using (new AutomationFlag(true))
               {
                  if (base.IsValid)
                  {
                     (this as ICustomHeightMapInternal)!.Texture = value;
                     return;
                  }
                  throw new COMException("Object is invalid.");
               }
            }
         }
      }

      /// <summary>
      /// Type and Width have only getters here, so the COM interface offers them read-only.
      /// </summary>
      HeightBasedSurfaceTypes IMAJunctionCustomHeightMap.Type
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<HeightBasedSurfaceTypes> d = new STAInvoker.STACallWrapper<HeightBasedSurfaceTypes>(() => ((IMAJunctionCustomHeightMap)this).Type);
               return m_STAInvoker.Call(d);
            }
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  return (this as ICustomHeightMapInternal)!.Type;
               }
               throw new COMException("Object is invalid.");
            }
         }
      }

      double IMAJunctionCustomHeightMap.Width
      {
         get
         {
            if (m_STAInvoker.InvokeRequired)
            {
               STAInvoker.STACallWrapper<double> d = new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionCustomHeightMap)this).Width);
               return m_STAInvoker.Call(d);
            }
            using (new AutomationFlag(true))
            {
               if (base.IsValid)
               {
                  return (this as ICustomHeightMapInternal)!.Width;
               }
               throw new COMException("Object is invalid.");
            }
         }
      }

      #endregion

      /// <summary>
      /// In this method inherited interface elements should be disabled.
      /// </summary>
      protected override void DisableElement()
      {
         // Children are marked invalid first, so a reference point or table a client already holds
         // is invalidated together with the map.
         referencePointAutomation.IsValid = false;
         tableAutomation!.IsValid = false;

         base.DisableElement();
      }

      /// <summary>
      /// Returns the same wrapper instance on every call.
      /// </summary>
      public IJunctionReferencePointSurfaceInternal ReferencePoint
      {
         get
         {
            return referencePointAutomation;
         }
      }
   }
}
