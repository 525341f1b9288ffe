using System;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// base class for friction table automations
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class FrictionTableAutomation<T> : TableAutomation<T> where T : MapPoint, new()
    {
        #region ctor

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="map"></param>
        public FrictionTableAutomation(FrictionMap<T> map) : base(map)
        {
        }
        #endregion
        
        #region implementation: ITableInternal
        /// <summary>
        /// sets all values of the table with the given constant value
        /// </summary>
        /// <param name="Value">Description</param>
        public override bool SetConstantValue(double Value)
        {
            // Friction must lie between 0 and 1 inclusive; for example 0.8 is accepted and 1.2
            // throws.
            if (Value < 0 || 1 < Value)
            {
                throw new ArgumentOutOfRangeException();
            }
            ((FrictionMap<T>)this.EncapsulatedObject).Friction = Value;
            ((FrictionMap<T>)this.EncapsulatedObject).FrictionMapTableType = FrictionMapType.ConstantFriction;
            return true;
        }

        /// <summary>
        /// sets the table
        /// </summary>
        /// <param name="VectorS">s vector</param>
        /// <param name="VectorD">vector</param>
        /// <param name="Values">values</param>
        public override bool SetTable(object VectorS, object VectorD, object Values)
        {
            bool retVal = base.SetTable(VectorS, VectorD, Values);

            // The table type becomes Table only after the base accepted the data, so a failed set
            // leaves the type as it was.
            if (retVal)
            {
                ((FrictionMap<T>)this.EncapsulatedObject).FrictionMapTableType = FrictionMapType.Table;
            }

            return retVal;
        }
        #endregion
    }
}
