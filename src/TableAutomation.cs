using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Defines the members that you can use in script code to access the properties of 
    /// objects that are shared by the dynamic and the static road model.
    /// Actually, it defines the shared functionality of the heigth map access and the tire map access in the Roadmodel namespace.
    /// </summary>
    /// <typeparam name="T">An object implementing the IMapPoint and IMapColorElement interface.</typeparam>
    [ComVisible(false)]
    public abstract class TableAutomation<T> : ValidElement, ITableInternal where T : MapPoint, new()
    {
        /// <summary>
        /// Constructor of TableAccess to encapsulate the specified map.
        /// </summary>
        /// <param name="map">A TableMap object to encapsulate.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The specified map is <b>NULL<b>.
        /// </exception>
        public TableAutomation(TableMap<T> map)
        {
            // The reported parameter name is "TableMap", not the constructor's parameter name.
            if (map == null) throw new ArgumentNullException("TableMap");
            this.EncapsulatedObject = map;
        }

        /// <summary>
        /// Gets the indexer table map object.
        /// </summary>
        protected TableMap<T> EncapsulatedObject { get; private set; }

        /// <summary>
        /// Called when to clean up the resources used by the current instance.
        /// </summary>
        protected override void DisableElement()
        {
            // After invalidation every member that reads EncapsulatedObject throws a
            // NullReferenceException, so scripts must not use a wrapper once IsValid is false.
            this.EncapsulatedObject = null;
        }

        /// <summary>
        /// Validates and casts an object to a double array.
        /// </summary>
        /// <param name="source">Source object to cast. Example: (new object[] { 1.5, 2.5 }) or 1.5 or sVectorS</param>
        /// <param name="target">Target array</param>
        /// <exception cref="System.ArgumentException">Thrown if source cannot be casted.</exception>
        protected virtual void CastObjectToDoubleArray(object source, out double[] target)
        {
            target = null;

            double value;
            // A scalar is tried first, so 1.5 becomes a one-element array; parsing uses the
            // current culture, and a null source throws NullReferenceException here rather than
            // ArgumentException.
            if (double.TryParse(source.ToString(), out value))
            {
                target = new double[] { value };
            }
            else
            {
                var type = source.GetType();
                if (type.IsArray)
                {
                    // Only rectangular 2D object or double arrays are flattened here, row by row;
                    // a 2x3 input gives six values in the order [0,0],[0,1],[0,2],[1,0] and so on.
                    var sourceObject = source as object[,];
                    var sourceDouble = source as double[,];
                    if (sourceObject != null || sourceDouble != null)
                    {
                        var rows = sourceObject?.GetLength(0) ?? sourceDouble.GetLength(0);
                        var cols = sourceObject?.GetLength(1) ?? sourceDouble.GetLength(1);

                        var list = new List<double>();
                        for (var r = 0; r < rows; r++)
                        {
                            for (var c = 0; c < cols; c++)
                            {
                                var cellObject = sourceObject?[r, c].ToString();
                                // Double cells are formatted with the current culture so that the
                                // culture-dependent TryParse above reads them back to the same
                                // value.
                                cellObject ??= sourceDouble[r, c].ToString(CultureInfo.CurrentCulture);
                                double d;
                                if (!double.TryParse(cellObject, out d))
                                {
                                    throw new ArgumentException("Specified value is not of type double[].");
                                }

                                list.Add(d);
                            }
                        }
                        target = list.ToArray();
                    }
                    else
                    {
                        // okay, last check then
                        try
                        {
                            // Fallback for one-dimensional arrays: a double[] is taken as it is;
                            // in an object array each element must be a boxed double, so a boxed
                            // int throws InvalidCastException, which becomes an ArgumentException.
                            target = (source as double[]) ?? ((object[])source).Select(d => (double)d).ToArray();
                        }
                        catch (InvalidCastException)
                        {
                            throw new ArgumentException("Specified value is not of type double[].");
                        }
                    }
                }
            }

            // A non-array that does not parse as a number reaches this point with target still
            // null.
            if (target == null)
            {
                throw new ArgumentException("Specified value is not of type double[].");
            }
        }

        /// <summary>
        /// Validates and casts an object to a double array.
        /// </summary>
        /// <param name="source">Source object to cast.</param>
        /// <param name="target">Target array.</param>
        /// <exception cref="System.ArgumentException">Thrown if source cannot be casted.</exception>
        protected virtual void CastObjectTo2DDoubleArray(object source, out double[,] target)
        {
            target = null;

            var type = source.GetType();
            if (type.IsArray)
            {
                // A double[,] is passed through by reference, not copied, so later changes by the
                // caller reach the map content.
                if (source is double[,] d2DDoubleArray)
                {
                    target = d2DDoubleArray;
                }
                else
                {
                    if (source is object[,] objectArray)
                    {
                        target = new double[objectArray.GetLength(0), objectArray.GetLength(1)];
                        for (var r = 0; r < objectArray.GetLength(0); r++)
                        {
                            for (var c = 0; c < objectArray.GetLength(1); c++)
                            {
                                // Any cell that fails to parse aborts the whole conversion; the
                                // partly filled target is discarded by the throw.
                                if (!double.TryParse(objectArray[r, c].ToString(), out target[r, c]))
                                {
                                    throw new ArgumentException("Specified value is not of type double[,].");
                                }
                            }
                        }
                    }
                }
            }

            if (target == null)
            {
                throw new ArgumentException("Specified value is not of type double[,].");
            }
        }
        #region ITableInternal Members

        /// <summary>
        /// Sets the table with a constant Value, Watch Out: SetTable is recommend instead
        /// </summary>
        /// <param name="Value">This is the value the table gets.</param>
        /// <returns>Returns True if AddTable implies legal operation</returns>
        public virtual bool SetConstantValue(double Value)
        {
            // The outer loop runs over Column and the inner over Row, with the column as the first
            // index of Map.
            for (var i = 0; i < EncapsulatedObject.Map.Column; i++)
            {
                for (var j = 0; j < EncapsulatedObject.Map.Row; j++)
                {
                    EncapsulatedObject.Map[i, j] = Value;
                }
            }
            return true;
        }

        /// <summary>
        /// This methods sets the table with VectorS, VectorD and Values.
        /// </summary>
        /// <param name="VectorS">VectorS</param>
        /// <param name="VectorD">VectorD</param>
        /// <param name="Values">Values</param>
        /// <returns>True if the table has been filled successfully or false in any other case.</returns>
        /// <exception cref="System.ArgumentException">
        /// Thrown when the number of elements in VectorS is not equal to Values.columns or if the number of elements in VectorD is not equal to Values.rows.<br/>
        /// -or- The array must be named PropertyName !
        /// </exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when an element's value is out of range.</exception>
        public virtual bool SetTable(object VectorS, object VectorD, object Values)
        {
            // All three inputs are converted before the map is touched, so a bad argument throws
            // without partly updating the table.
            CastObjectToDoubleArray(VectorS, out var vectorS);
            CastObjectToDoubleArray(VectorD, out var vectorD);
            CastObjectTo2DDoubleArray(Values, out var values);
            // Dimension checks against the vectors are left to UpdateMapContent; its result is
            // returned unchanged.
            return EncapsulatedObject.UpdateMapContent(vectorS, vectorD, values, null);
        }

        /// <summary>
        /// Gets the current Values of the table.
        /// </summary>
        public double[,] Values
        {
            get { return EncapsulatedObject.DoubleMap; }
        }

        /// <summary>
        /// Gets the current Spatial vector
        /// </summary>
        public double[] VectorS
        {
            get { return EncapsulatedObject.DoubleVectorS; }
        }

        /// <summary>
        /// Gets the current Depth vector
        /// </summary>
        public double[] VectorD
        {
            get { return EncapsulatedObject.DoubleVectorD; }
        }
        #endregion
    }
}
