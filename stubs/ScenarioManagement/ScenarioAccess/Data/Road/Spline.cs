// Stand-in for the host's road data model: a cubic spline segment P(p) = A + B p + C p^2 + D p^3, p in [0, 1], in the frame of its start (x along the start tangent).
using System;
using System.ComponentModel;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Spline : Segment
    {
        private static readonly double[] GaussNodes = { -0.9061798459386640, -0.5384693101056831, 0.0, 0.5384693101056831, 0.9061798459386640 };
        private static readonly double[] GaussWeights = { 0.2369268850561891, 0.4786286704993665, 0.5688888888888889, 0.4786286704993665, 0.2369268850561891 };
        private const int LengthIntervals = 32;

        private readonly Point a = new Point();
        private readonly Point b = new Point();
        private readonly Point c = new Point();
        private readonly Point d = new Point();
        private SplineTypes typeOfSplineCalculation = SplineTypes.DynamicDurringCalculation;

        public Spline() : base(0.0)
        {
            a.PropertyChanged += CoefficientChanged;
            b.PropertyChanged += CoefficientChanged;
            c.PropertyChanged += CoefficientChanged;
            d.PropertyChanged += CoefficientChanged;
            RelativeEndVector = new SplineVector(100.0, 0.0, 0.0);
            Fit();
            RelativeEndVector.PropertyChanged += RelativeEndVectorChanged;
            AbsoluteEndVector.PropertyChanged += AbsoluteEndVectorChanged;
        }

        public override SegmentTypes Type
        {
            get { return SegmentTypes.Spline; }
        }

        public IPoint A
        {
            get { return a; }
        }

        public IPoint B
        {
            get { return b; }
        }

        public IPoint C
        {
            get { return c; }
        }

        public IPoint D
        {
            get { return d; }
        }

        /// <summary>
        /// The end of the spline in the frame of its start; editing it refits the coefficients.
        /// </summary>
        public SplineVector RelativeEndVector { get; }

        /// <summary>
        /// The end of the spline in world coordinates; editing it refits the coefficients.
        /// </summary>
        public SplineVector AbsoluteEndVector
        {
            get { return AbsoluteEndPosition; }
        }

        public SplineTypes TypeOfSplineCalculation
        {
            get { return typeOfSplineCalculation; }
            set { Set(ref typeOfSplineCalculation, value); }
        }

        /// <summary>
        /// The arc length; setting it scales the spline about its start.
        /// </summary>
        public override double Length
        {
            get
            {
                return ArcLength(1.0);
            }
            set
            {
                double current = ArcLength(1.0);
                if (!(value > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue) || double.IsInfinity(value) || current <= 0.0)
                {
                    return;
                }
                double factor = value / current;
                AssignCoefficients(Scale(Get(A), factor), Scale(Get(B), factor), Scale(Get(C), factor), Scale(Get(D), factor));
                RelativeEndVector.Assign(RelativeEndVector.X * factor, RelativeEndVector.Y * factor, RelativeEndVector.Tangent);
                OnPropertyChanged(nameof(Length));
                GeometryChanged();
            }
        }

        /// <summary>
        /// Places the spline's end at a world pose, keeping its start.
        /// </summary>
        internal void SetAbsoluteEnd(Pose end)
        {
            SetRelativeEnd(StartPose.ToLocal(end));
            OnPropertyChanged(nameof(Length));
            GeometryChanged();
        }

        /// <summary>
        /// Fits the spline to an end pose given in the frame of its start.
        /// </summary>
        internal void SetRelativeEnd(Pose end)
        {
            RelativeEndVector.Assign(end.X, end.Y, Pose.ToDegrees(end.Heading));
            Fit();
        }

        internal void SetCoefficients(double[] a, double[] b, double[] c, double[] d)
        {
            AssignCoefficients(a, b, c, d);
            UpdateEndFromCoefficients();
        }

        private void RelativeEndVectorChanged(object sender, PropertyChangedEventArgs e)
        {
            Fit();
            OnPropertyChanged(nameof(Length));
            GeometryChanged();
        }

        private void AbsoluteEndVectorChanged(object sender, PropertyChangedEventArgs e)
        {
            SetAbsoluteEnd(Pose.FromVector(AbsoluteEndVector));
        }

        private void CoefficientChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateEndFromCoefficients();
            OnPropertyChanged(nameof(Length));
            GeometryChanged();
        }

        /// <summary>
        /// Hermite fit from the start (origin, tangent along x) to the relative end vector, with
        /// tangent lengths equal to the chord.
        /// </summary>
        private void Fit()
        {
            double ex = RelativeEndVector.X;
            double ey = RelativeEndVector.Y;
            double k = Math.Sqrt(ex * ex + ey * ey);
            double tx = Math.Cos(Pose.ToRadians(RelativeEndVector.Tangent));
            double ty = Math.Sin(Pose.ToRadians(RelativeEndVector.Tangent));
            AssignCoefficients(
                new[] { 0.0, 0.0 },
                new[] { k, 0.0 },
                new[] { 3.0 * ex - 2.0 * k - k * tx, 3.0 * ey - k * ty },
                new[] { -2.0 * ex + k + k * tx, -2.0 * ey + k * ty });
        }

        private void UpdateEndFromCoefficients()
        {
            double[] end = Evaluate(1.0);
            double[] derivative = Derivative(1.0);
            double[] start = Evaluate(0.0);
            RelativeEndVector.Assign(end[0] - start[0], end[1] - start[1], Pose.ToDegrees(Math.Atan2(derivative[1], derivative[0])));
        }

        private void AssignCoefficients(double[] a, double[] b, double[] c, double[] d)
        {
            Assign(A, a);
            Assign(B, b);
            Assign(C, c);
            Assign(D, d);
        }

        private void Assign(IPoint point, double[] value)
        {
            Point p = (Point)point;
            p.PropertyChanged -= CoefficientChanged;
            p.X = value[0];
            p.Y = value[1];
            p.PropertyChanged += CoefficientChanged;
        }

        private static double[] Get(IPoint point)
        {
            return new[] { point.X, point.Y };
        }

        private static double[] Scale(double[] value, double factor)
        {
            return new[] { value[0] * factor, value[1] * factor };
        }

        private double[] Evaluate(double p)
        {
            return new[]
            {
                A.X + p * (B.X + p * (C.X + p * D.X)),
                A.Y + p * (B.Y + p * (C.Y + p * D.Y))
            };
        }

        private double[] Derivative(double p)
        {
            return new[] { B.X + p * (2.0 * C.X + 3.0 * p * D.X), B.Y + p * (2.0 * C.Y + 3.0 * p * D.Y) };
        }

        private double[] SecondDerivative(double p)
        {
            return new[] { 2.0 * C.X + 6.0 * p * D.X, 2.0 * C.Y + 6.0 * p * D.Y };
        }

        private double Speed(double p)
        {
            double[] d = Derivative(p);
            return Math.Sqrt(d[0] * d[0] + d[1] * d[1]);
        }

        private double ArcLength(double upTo)
        {
            double sum = 0.0;
            double h = upTo / LengthIntervals;
            for (int i = 0; i < LengthIntervals; i++)
            {
                double mid = (i + 0.5) * h;
                for (int j = 0; j < GaussNodes.Length; j++)
                {
                    sum += GaussWeights[j] * Speed(mid + 0.5 * h * GaussNodes[j]);
                }
            }
            return sum * 0.5 * h;
        }

        private double ParameterAt(double t)
        {
            double total = ArcLength(1.0);
            if (t <= 0.0)
            {
                return 0.0;
            }
            if (t >= total)
            {
                return 1.0;
            }
            double low = 0.0;
            double high = 1.0;
            for (int i = 0; i < 60; i++)
            {
                double mid = 0.5 * (low + high);
                if (ArcLength(mid) < t)
                {
                    low = mid;
                }
                else
                {
                    high = mid;
                }
            }
            return 0.5 * (low + high);
        }

        private double LocalHeading(double p)
        {
            if (p >= 1.0)
            {
                return Pose.ToRadians(RelativeEndVector.Tangent);
            }
            double[] d = Derivative(p);
            return Math.Atan2(d[1], d[0]);
        }

        internal override Pose PoseAt(double t)
        {
            double p = ParameterAt(t);
            double[] point = Evaluate(p);
            double[] start = Evaluate(0.0);
            return StartPose.Transform(new Pose(point[0] - start[0], point[1] - start[1], LocalHeading(p)));
        }

        internal override double CurvatureAt(double t)
        {
            double p = ParameterAt(t);
            double[] d1 = Derivative(p);
            double[] d2 = SecondDerivative(p);
            double speed = Math.Sqrt(d1[0] * d1[0] + d1[1] * d1[1]);
            return speed > 0.0 ? (d1[0] * d2[1] - d1[1] * d2[0]) / (speed * speed * speed) : 0.0;
        }

        /// <summary>
        /// The first part keeps the start frame; the second part is P(p + (1 - p) u) moved into
        /// the frame of the split point.
        /// </summary>
        internal override Segment[] SplitAt(double t)
        {
            double p = ParameterAt(t);
            double q = 1.0 - p;
            Spline first = new Spline { Name = Name, TypeOfSplineCalculation = TypeOfSplineCalculation };
            first.SetCoefficients(
                new[] { 0.0, 0.0 },
                new[] { B.X * p, B.Y * p },
                new[] { C.X * p * p, C.Y * p * p },
                new[] { D.X * p * p * p, D.Y * p * p * p });

            double[] d1 = Derivative(p);
            double angle = -Math.Atan2(d1[1], d1[0]);
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            Func<double, double, double[]> rotate = (x, y) => new[] { cos * x - sin * y, sin * x + cos * y };
            Spline second = new Spline { Name = Name, TypeOfSplineCalculation = TypeOfSplineCalculation };
            second.SetCoefficients(
                new[] { 0.0, 0.0 },
                rotate(d1[0] * q, d1[1] * q),
                rotate((C.X + 3.0 * D.X * p) * q * q, (C.Y + 3.0 * D.Y * p) * q * q),
                rotate(D.X * q * q * q, D.Y * q * q * q));
            return new Segment[] { first, second };
        }
    }
}
