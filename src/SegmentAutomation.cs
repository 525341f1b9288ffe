/*
 * Wraps a road segment for scripting, exposing its name, position along the road, index, geometric
 * type, start vector and consistency flag. The start vector wrapper is created once in the
 * constructor and handed out on every read. DisableElement invalidates it together with this
 * wrapper.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using Data = torneTec.ScenarioManagement.ScenarioAccess.Data;
	/// <summary>
	/// Manages access to elements of the ASAM::RoadSegment class.
	/// </summary>
    [ComVisible(false)]
    public abstract class SegmentAutomation : AliasElement, IBaseSegmentInternal
	{
        /// <summary>
        /// Built once from the segment's absolute start position; the same instance is returned
        /// each time.
        /// </summary>
        private ReadOnlyVectorAutomation absoluteStartVector;

        protected SegmentAutomation(Data.Road.Segment segment) : base(segment)
        {
            if (segment == null)
            {
                throw new ArgumentNullException("segment");
            }
            EncapsulatedObject = segment;
            // The start position is cast to SplineVector with as, so a position of another type is
            // passed on as null.
            absoluteStartVector = new ReadOnlyVectorAutomation(EncapsulatedObject.AbsoluteStartPosition as Data.Road.SplineVector);
        }

        public Data.Road.Segment EncapsulatedObject { get; private set; }

        /// <summary>
        /// The vector wrapper is also marked invalid, so scripts still holding it stop working
        /// along with the segment.
        /// </summary>
        protected override void DisableElement()
        {
            EncapsulatedObject = null;
            this.absoluteStartVector.IsValid = false;
            base.DisableElement();
        }

        [DataPropertyName("Name")]
        public string Name
        {
            get
            {
                return EncapsulatedObject.Name;
            }

            set
            {
                EncapsulatedObject.Name = value;
            }
        }

        public double S
        {
            get
            {
                return EncapsulatedObject.S;
            }
        }

        public int Index
        {
            get
            {
                return EncapsulatedObject.Index;
            }
        }

        public SegmentTypesInternal Type
        {
            get
            {
                // Some names differ between the layers: Circular reads as Circle and GeneralSpiral
                // as Spiral. Any unlisted type falls back to Line instead of throwing.
                switch (EncapsulatedObject.Type)
                {
                    case Data.Road.Interfaces.SegmentTypes.Line:
                        {
                            return SegmentTypesInternal.Line;
                        }

                    case Data.Road.Interfaces.SegmentTypes.Circular:
                        {
                            return SegmentTypesInternal.Circle;
                        }

                    case Data.Road.Interfaces.SegmentTypes.Clothoid:
                        {
                            return SegmentTypesInternal.Clothoid;
                        }
                        
                    case Data.Road.Interfaces.SegmentTypes.Parameter:
                        {
                            return SegmentTypesInternal.Parameter;
                        }

                    case Data.Road.Interfaces.SegmentTypes.GeneralSpiral:
                        {
                            return SegmentTypesInternal.Spiral;
                        }

                    default:
                        {
                            return SegmentTypesInternal.Line;
                        }
                }
            }
        }

        public IReadOnlyVectorInternal AbsoluteStartVector
        {
            get
            {
                return absoluteStartVector;
            }
        }

        /// <summary>
        /// Reports the data segment's own IsValid flag, which describes the segment and not this
        /// wrapper's state.
        /// </summary>
        public bool IsConsistent
        {
            get
            {
                return EncapsulatedObject.IsValid;
            }
        }
    }
}
