// Stand-in for the host's road data model: the common part of road and junction connection points; connecting pairs two points, moving or modifying the owner first so that they meet head to head.
using System;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public abstract partial class ConnectionPoint : Element, IConnectionPoint
    {
        private const double PositionTolerance = 1e-4;
        private const double AngleTolerance = 1e-3;

        private IConnectionPoint counterPart;

        protected ConnectionPoint(RoadNetworkElement owner)
        {
            Owner = owner;
        }

        public RoadNetworkElement Owner { get; }

        public IConnectionPoint CounterPart
        {
            get { return counterPart; }
            protected internal set { Set(ref counterPart, value); }
        }

        public object WrapperAutomation { get; set; }

        /// <summary>
        /// Where the point lies; AngleZ points away from the owner.
        /// </summary>
        public abstract Position AbsolutePositionExtended { get; }

        public virtual int Orientation { get; protected set; } = 1;

        /// <summary>
        /// Consistent while unconnected, or while the counterpart lies at the same place facing the
        /// opposite way.
        /// </summary>
        public virtual bool IsValid
        {
            get { return CounterPart == null || Meets(CounterPart); }
        }

        public void Disconnect()
        {
            IConnectionPoint other = CounterPart;
            if (other == null)
            {
                return;
            }
            CounterPart = null;
            if (other is ConnectionPoint otherPoint && otherPoint.CounterPart == this)
            {
                otherPoint.CounterPart = null;
            }
        }

        /// <summary>
        /// Changes the owner's shape so that this point meets the counterpart, then connects.
        /// </summary>
        public bool ModifyAndConnect(IConnectionPoint counterPart)
        {
            return Connect(counterPart, ModifyOwnerTo);
        }

        /// <summary>
        /// Moves the owner as a whole so that this point meets the counterpart, then connects.
        /// </summary>
        public bool MoveAndConnect(IConnectionPoint counterPart)
        {
            return Connect(counterPart, MoveOwnerTo);
        }

        /// <summary>
        /// Takes over from the counterpart what has to match across the connection.
        /// </summary>
        public abstract void AdaptFromCounterpart();

        /// <summary>
        /// Moves the owner so that this point comes to lie at the target (AngleZ as this point's).
        /// </summary>
        protected abstract bool MoveOwnerTo(Position target);

        /// <summary>
        /// Reshapes the owner so that this point comes to lie at the target (AngleZ as this point's).
        /// </summary>
        protected abstract bool ModifyOwnerTo(Position target);

        /// <summary>
        /// Pairs two points that meet already, without changing either owner.
        /// </summary>
        public bool ConnectInPlace(IConnectionPoint counterPart)
        {
            return Connect(counterPart, target => true);
        }

        public bool Meets(IConnectionPoint other)
        {
            Position mine = AbsolutePositionExtended;
            Position theirs = other.AbsolutePositionExtended;
            double distance = Math.Sqrt(Math.Pow(mine.ReadOnlyX - theirs.ReadOnlyX, 2) + Math.Pow(mine.ReadOnlyY - theirs.ReadOnlyY, 2));
            double angle = Math.Abs(Math.IEEERemainder(mine.AngleZ - theirs.AngleZ - 180.0, 360.0));
            return distance <= PositionTolerance && angle <= AngleTolerance;
        }

        private bool Connect(IConnectionPoint other, Func<Position, bool> place)
        {
            if (other == null || other == this || other.Owner == Owner)
            {
                return false;
            }
            if (other.CounterPart != null && other.CounterPart != this)
            {
                return false;
            }
            Position theirs = other.AbsolutePositionExtended;
            Position target = new Position(theirs.ReadOnlyX, theirs.ReadOnlyY, theirs.Z, theirs.AngleZ + 180.0);
            if (!place(target))
            {
                return false;
            }
            if (CounterPart != null && CounterPart != other)
            {
                Disconnect();
            }
            CounterPart = other;
            if (other is ConnectionPoint otherPoint)
            {
                otherPoint.CounterPart = this;
            }
            return true;
        }
    }
}
