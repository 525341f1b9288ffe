namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  using System;
  using System.Runtime.InteropServices;

  using torneTec.ModelDesk.RoadGenerator.Automation;
  using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
  using torneTec.ModelDesk.RoadGenerator.Data;
  using torneTec.ModelDesk.RoadGenerator.Data.DefaultValues;
  using torneTec.Common.Automation;
  using torneTec.Common.Automation.STAInvoker;

  /// <summary>
  /// COM-Interface to wrap the sinusoidal map.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IMASinusoidalMap))]
  public class SinusoidalMapAutomation : BaseMapAutomation, IMASinusoidalMap, ISinusoidalMapInternal
  {
    #region IMASinusoidalMap Members

    /// <summary>
    /// Gets or sets the length of the profile.
    /// </summary>
    /// <value>The length of the profile.</value>
    double IMASinusoidalMap.Length
    {
      get
      {
        // Every COM member first marshals itself onto the STA thread by re-entering the same
        // interface member through the invoker, then runs the body there on the second pass.
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> del = delegate { return ((IMASinusoidalMap)this).Length; };

          return m_STAInvoker.Call<double>(del);
        }

        // The automation flag is held for the whole access, and the validity check runs inside it,
        // so a disabled wrapper throws a COMException instead of touching the map.
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            // The COM Length reads the internal Length, which returns the map's ProfileLength; the
            // names are crossed on purpose between the two layers, see the internal members.
            return ((ISinusoidalMapInternal)this).Length;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // The setter is forwarded with the value and returns at once, so the body below runs
          // only on the STA thread.
          STACallWrapperVoid<double> del = delegate { ((IMASinusoidalMap)this).Length = (double)value; };

          m_STAInvoker.Call<double>(del, value);

          return;
        }

        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            ((ISinusoidalMapInternal)this).Length = (double)value;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Gets or sets the width of the profile (perpendicular to the center line).
    /// </summary>
    /// <value>Width of the profile. </value>
    double IMASinusoidalMap.Width
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> del = delegate { return ((IMASinusoidalMap)this).Width; };

          return m_STAInvoker.Call<double>(del);
        }

        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            return ((ISinusoidalMapInternal)this).Width;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapperVoid<double> del = delegate { ((IMASinusoidalMap)this).Width = (double)value; };

          m_STAInvoker.Call<double>(del, value);
          return;
        }

        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            ((ISinusoidalMapInternal)this).Width = (double)value;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Gets or sets the height of the profile.
    /// </summary>
    /// <value>Height of the profile.</value>
    double IMASinusoidalMap.Height
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> del = delegate { return ((IMASinusoidalMap)this).Height; };

          return m_STAInvoker.Call<double>(del);
        }

        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            return ((ISinusoidalMapInternal)this).Height;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapperVoid<double> del = delegate { ((IMASinusoidalMap)this).Height = (double)value; };

          m_STAInvoker.Call<double>(del, value);
          return;
        }

        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            ((ISinusoidalMapInternal)this).Height = (double)value;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Gets or sets the length of the profile.
    /// </summary>
    /// <value>The length of the profile.</value>
    double IMASinusoidalMap.ProfileLength
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> del = delegate { return ((IMASinusoidalMap)this).ProfileLength; };

          return m_STAInvoker.Call<double>(del);
        }
        
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            // The COM ProfileLength reads the internal ProfileLength, which returns the map's
            // Length.
            return ((ISinusoidalMapInternal)this).ProfileLength;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapperVoid<double> del = delegate { ((IMASinusoidalMap)this).ProfileLength = (double)value; };

          m_STAInvoker.Call<double>(del, value);
          return;
        }
      
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            ((ISinusoidalMapInternal)this).ProfileLength = (double)value;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Gets or sets the number of the profiles in the direction orthogonal to the profile direction.
    /// </summary>
    /// <value>The number of profiles.</value>
    int IMASinusoidalMap.ProfileCount
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<int> del = delegate { return ((IMASinusoidalMap)this).ProfileCount; };

          return m_STAInvoker.Call<int>(del);
        }
      
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            // Reads and writes of ProfileCount go through the internal setter, which bounds the
            // value by MaxProfileCount.
            return ((ISinusoidalMapInternal)this).ProfileCount;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapperVoid<int> del = delegate { ((IMASinusoidalMap)this).ProfileCount = (int)value; };

          m_STAInvoker.Call<int>(del, value);
          return;
        }
      
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            ((ISinusoidalMapInternal)this).ProfileCount = (int)value;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Gets or sets the distance between the profiles.
    /// </summary>
    /// <value>The distance between the profiles.</value>
    double IMASinusoidalMap.Distance
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> del = delegate { return ((IMASinusoidalMap)this).Distance; };

          return m_STAInvoker.Call<double>(del);
        }
      
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            return ((ISinusoidalMapInternal)this).Distance;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapperVoid<double> del = delegate { ((IMASinusoidalMap)this).Distance = (double)value; };

          m_STAInvoker.Call<double>(del, value);
          return;
        }
      
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            ((ISinusoidalMapInternal)this).Distance = (double)value;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Gets the corrected maximum number of the profiles. 
    /// </summary>
    /// <value>The maximum number of profiles.</value>
    int IMASinusoidalMap.MaxProfileCount
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<int> del = delegate { return ((IMASinusoidalMap)this).MaxProfileCount; };

          return m_STAInvoker.Call<int>(del);
        }
      
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            // MaxProfileCount is read only; it is the upper bound used when ProfileCount is set.
            return ((ISinusoidalMapInternal)this).MaxProfileCount;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Gets the type of the 3-dimensional surface.
    /// </summary>
    /// <value>The type of the 3-dimensional surface.</value>
    HeightBasedSurfaceTypes IMASinusoidalMap.Type
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<HeightBasedSurfaceTypes> del = delegate { return ((IMASinusoidalMap)this).Type; };

          return m_STAInvoker.Call<HeightBasedSurfaceTypes>(del);
        }
      
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            // Type comes from the internal virtual property, so a subclass overriding it changes
            // what COM clients see.
            return ((ISinusoidalMapInternal)this).Type;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Gets the reference point.
    /// </summary>
    /// <value>The reference point.</value>
    IMAReferencePoint IMASinusoidalMap.ReferencePoint
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<IMAReferencePoint> del = delegate { return ((IMASinusoidalMap)this).ReferencePoint; };

          return m_STAInvoker.Call<IMAReferencePoint>(del);
        }
      
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            // The reference point is taken from the base wrapper, so it is the same object every
            // time and is invalidated together with this map.
            return (IMAReferencePoint)((IRoadSurfaceMapInternal)this).ReferencePoint;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    string IMASinusoidalMap.Name
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<string> del = delegate { return ((IMASinusoidalMap)this).Name; };

          return m_STAInvoker.Call<string>(del);
        }
      
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            // Name is stored on the wrapped map, not on this wrapper.
            return ((IRoadSurfaceMapInternal)this).Name;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapperVoid<string> del = delegate { ((IMASinusoidalMap)this).Name = (string)value; };

          m_STAInvoker.Call<string>(del, value);
          return;
        }
      
        using (new AutomationFlag(true))
        {
          if (this.IsValid)
          {
            ((IRoadSurfaceMapInternal)this).Name = value;
          }
          else
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }
    #endregion

    /// <summary>
    /// Gets the sine map.
    /// </summary>
    /// <value>The sine map.</value>
    protected HeightSineMap HeightSineMap
    {
      // The cast holds because the only constructor takes a HeightSineMap; it throws if MapToWrap
      // were ever another BaseMap type.
      get { return (HeightSineMap)this.MapToWrap; }
    }

    #region ISinusoidalMapInternal Members


    /// <summary>
    /// Gets or sets the distance of the profile (perpendicular to the center line).
    /// </summary>
    /// <value>The distance of the profile. </value>
    public double Distance
    {
      get
      {
        return this.HeightSineMap.Distance;
      }
      set
      {
        // Zero is accepted here, unlike Length, Width and ProfileLength, which require at least
        // the minimal double value. The map performs its own further checks.
        if (value < 0)
        {
          throw new ArgumentOutOfRangeException();
        }
        this.HeightSineMap.Distance = value; // Real check is done in the API
      }
    }

    /// <summary>
    /// Gets or sets the height of the profile.
    /// </summary>
    /// <value>Height of the profile.</value>
    public double Height
    {
      get
      {
        return this.HeightSineMap.Height;
      }
      set
      {
        // Height is passed through without a local range check, so negative values reach the map.
        this.HeightSineMap.Height = value; // Real check is done in the API
      }
    }

    /// <summary>
    /// Gets or sets the length of the profile.
    /// </summary>
    /// <value>The length of the profile.</value>
    public double Length
    {
      get
      {
        // Internal Length maps to the map's ProfileLength, and internal ProfileLength maps to the
        // map's Length.
        return this.HeightSineMap.ProfileLength;
      }
      set
      {
        // Values below the configured minimal double value are refused before reaching the map;
        // equal values pass.
        if (value < DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
        {
          throw new ArgumentOutOfRangeException();
        }
        this.HeightSineMap.ProfileLength = value; // Real check is done in the API
      }
    }

    /// <summary>
    /// Gets the maximum number of the profiles.
    /// </summary>
    /// <value>The maximum number of profiles.</value>
    public int MaxProfileCount
    {
      get
      {
        return this.HeightSineMap.MaxProfileCount;
      }
    }

    /// <summary>
    /// Gets or sets the number of the profiles in the direction orthogonal to the profile direction.
    /// </summary>
    /// <value>The number of profiles.</value>
    public int ProfileCount
    {
      get
      {
        return this.HeightSineMap.ProfileCount;
      }
      set
      {
        // Accepted range is 0 to MaxProfileCount inclusive; with a maximum of 10, both 0 and 10
        // pass and 11 throws.
        if (value < 0 || value > this.MaxProfileCount)
        {
          throw new ArgumentOutOfRangeException();
        }
        this.HeightSineMap.ProfileCount = value; // Real check is done in the API
      }
    }

    /// <summary>
    /// Gets or sets the length of the profile.
    /// </summary>
    /// <value>The length of the profile.</value>
    public double ProfileLength
    {
      get
      {
        // Crossed mapping: this property reads and writes the map's Length.
        return this.HeightSineMap.Length;
      }
      set
      {

        if (value < DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
        {
          throw new ArgumentOutOfRangeException();
        }
        this.HeightSineMap.Length = value; // Real check is done in the API
      }
    }

    /// <summary>
    /// Gets the type of the 3-dimensional surface.
    /// </summary>
    /// <value>The type of the 3-dimensional surface.</value>
    public virtual HeightBasedSurfaceTypes Type
    {
      get
      {
        // The base type is always HeightSine; derived wrappers may report another type by
        // overriding.
        return HeightBasedSurfaceTypes.HeightSine;
      }
    }

    /// <summary>
    /// Gets or sets the width of the profile (perpendicular to the center line).
    /// </summary>
    /// <value>Width of the profile. </value>
    public double Width
    {
      get
      {
        return this.HeightSineMap.Width;
      }
      set
      {
        if (value < DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
        {
          throw new ArgumentOutOfRangeException();
        }
        this.HeightSineMap.Width = value; // Real check is done in the API
      }
    }
    
#endregion

    /// <summary>
    /// One invoker per wrapper instance decides whether a call must be marshalled to the STA
    /// thread.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    /// <summary>
    /// Initializes a new instance of the <see cref="torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation.SinusoidalMapAutomation"/> class.
    /// </summary>
    /// <param name="HeightSineMap">The height sine map.</param>
    public SinusoidalMapAutomation(HeightSineMap HeightSineMap)
      : base(HeightSineMap)
    {
    }

  }
}
