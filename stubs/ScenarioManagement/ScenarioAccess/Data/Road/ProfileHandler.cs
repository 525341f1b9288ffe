// Stand-in for the host's road data model: the points of a road profile, kept ordered by S, with
// thinning and a plain file export and import.
// The host writes and reads MAT files here; this stand-in writes a plain text file instead (no
// real MAT format): a header line naming the profile and its columns, then one line of values a point.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class ProfileHandler<T> : ObservableCollection<T> where T : ProfilePoint
    {
        protected ProfileHandler(T firstPoint)
        {
            Add(firstPoint);
        }

        /// <summary>
        /// Name written to and expected in the header line of a profile file.
        /// </summary>
        protected abstract string ProfileName { get; }

        /// <summary>
        /// Names of the columns of a profile file; the first one is S.
        /// </summary>
        protected abstract string[] ColumnNames { get; }

        /// <summary>
        /// The values of one point, in the order of ColumnNames.
        /// </summary>
        protected abstract double[] ToColumns(T point);

        /// <summary>
        /// A new point from the values of one line, in the order of ColumnNames.
        /// </summary>
        protected abstract T FromColumns(double[] values);

        /// <summary>
        /// The profile value of a point (height, slope angle) that thinning compares.
        /// </summary>
        protected abstract double ProfileValue(T point);

        /// <summary>
        /// The profile value at the road start: that of the last point at S 0, or of the first point
        /// where none lies there.
        /// </summary>
        internal double StartValue
        {
            get { return ProfileValue(this.LastOrDefault(point => point.S <= 0.0) ?? this[0]); }
        }

        /// <summary>
        /// Removes the given points; the last point of a profile is never removed.
        /// </summary>
        public void RemoveItems(IEnumerable<T> items)
        {
            foreach (T item in new List<T>(items))
            {
                Remove(item);
            }
        }

        /// <summary>
        /// Removes every inner point that lies within the tolerance of the straight line between the
        /// last kept point before it and the point after it. The first and last points stay.
        /// </summary>
        public void ReduceNumberOfPoints(double tolerance)
        {
            int index = 1;
            while (index < Count - 1)
            {
                T previous = this[index - 1];
                T point = this[index];
                T next = this[index + 1];
                double length = next.S - previous.S;
                double lineValue = length > 0.0
                    ? ProfileValue(previous) + (ProfileValue(next) - ProfileValue(previous)) * (point.S - previous.S) / length
                    : ProfileValue(previous);
                if (Math.Abs(ProfileValue(point) - lineValue) <= tolerance)
                {
                    RemoveAt(index);
                }
                else
                {
                    index++;
                }
            }
        }

        /// <summary>
        /// Writes the points to the file; false when the file cannot be written.
        /// </summary>
        public bool ExportMATFile(string filePath)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(filePath))
                {
                    writer.WriteLine("% " + ProfileName + " " + string.Join(" ", ColumnNames));
                    foreach (T point in this)
                    {
                        double[] values = ToColumns(point);
                        string[] fields = new string[values.Length];
                        for (int i = 0; i < values.Length; i++)
                        {
                            fields[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
                        }
                        writer.WriteLine(string.Join(" ", fields));
                    }
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the points by those of a file written by ExportMATFile; false, with the profile
        /// unchanged, when the file cannot be read or is not such a profile file.
        /// </summary>
        public bool ImportMATFile(string filePath)
        {
            List<T> points = new List<T>();
            try
            {
                string[] lines = File.ReadAllLines(filePath);
                if (lines.Length < 2 || lines[0].Trim() != "% " + ProfileName + " " + string.Join(" ", ColumnNames))
                {
                    return false;
                }
                for (int lineIndex = 1; lineIndex < lines.Length; lineIndex++)
                {
                    if (lines[lineIndex].Trim().Length == 0)
                    {
                        continue;
                    }
                    string[] fields = lines[lineIndex].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length != ColumnNames.Length)
                    {
                        return false;
                    }
                    double[] values = new double[fields.Length];
                    for (int i = 0; i < fields.Length; i++)
                    {
                        if (!double.TryParse(fields[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]) || double.IsNaN(values[i]) || double.IsInfinity(values[i]))
                        {
                            return false;
                        }
                    }
                    points.Add(FromColumns(values));
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return false;
            }
            if (points.Count == 0)
            {
                return false;
            }

            points.Sort((a, b) => a.S.CompareTo(b.S));
            Clear();
            this[0] = points[0];
            for (int i = 1; i < points.Count; i++)
            {
                Add(points[i]);
            }
            return true;
        }

        /// <summary>
        /// A new point goes to its place by S (after points of equal S), whatever index is asked for.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            Attach(item);
            base.InsertItem(PlaceOf(item, -1), item);
        }

        protected override void SetItem(int index, T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            Detach(this[index]);
            Attach(item);
            base.SetItem(index, item);
            Reposition(item);
        }

        /// <summary>
        /// A profile keeps at least one point: removing the last one is refused.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            if (Count <= 1)
            {
                return;
            }
            Detach(this[index]);
            base.RemoveItem(index);
        }

        /// <summary>
        /// Clearing keeps the first point, as a profile keeps at least one; it raises Reset.
        /// </summary>
        protected override void ClearItems()
        {
            CheckReentrancy();
            if (Count <= 1)
            {
                return;
            }
            for (int i = Count - 1; i >= 1; i--)
            {
                Detach(Items[i]);
                Items.RemoveAt(i);
            }
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void Attach(T item)
        {
            item.Owner = this;
            item.PropertyChanged += Point_PropertyChanged;
        }

        private void Detach(T item)
        {
            item.Owner = null;
            item.PropertyChanged -= Point_PropertyChanged;
        }

        private void Point_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "S")
            {
                Reposition((T)sender);
            }
        }

        /// <summary>
        /// Moves a point whose S changed to its place by S.
        /// </summary>
        private void Reposition(T item)
        {
            int oldIndex = IndexOf(item);
            if (oldIndex < 0)
            {
                return;
            }
            int newIndex = PlaceOf(item, oldIndex);
            if (newIndex != oldIndex)
            {
                Move(oldIndex, newIndex);
            }
        }

        /// <summary>
        /// The index the item gets among the other points: after every other point with S not
        /// greater than its own.
        /// </summary>
        private int PlaceOf(T item, int ownIndex)
        {
            int place = 0;
            for (int i = 0; i < Count; i++)
            {
                if (i != ownIndex && this[i].S <= item.S)
                {
                    place++;
                }
            }
            return place;
        }
    }
}
