using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMATable
    {
        double[,] Values { get; }
        double[] VectorD { get; }
        double[] VectorS { get; }
        bool SetConstantValue(double Value);
        // A table implements one of the two SetTable overloads (the older tables the typed one);
        // the other hands its arguments on to it, the vectors as arrays of boxed doubles.
        bool SetTable(object VectorS, object VectorD, object Values)
            => SetTable((double[])VectorS, (double[])VectorD, (double[,])Values);
        bool SetTable(double[] VectorS, double[] VectorD, double[,] Values)
            => SetTable(VectorS?.Cast<object>().ToArray(), VectorD?.Cast<object>().ToArray(), (object)Values);
    }
}
