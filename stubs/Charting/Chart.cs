// Stands in for System.Windows.Forms.DataVisualization.Charting (Mono's copy throws when a Series is added).
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Unlike the library's Chart, this stub has no chart areas, axes, legends or chart types, and
    /// each series is drawn only as a plain line.
    /// </summary>
    public class Chart : Control
    {
        /// <summary>
        /// Only red and blue alternate over the series, where the library's Chart picks colours
        /// from a larger palette.
        /// </summary>
        private static readonly Color[] colors = { Color.Red, Color.Blue };

        public Chart()
        {
            DoubleBuffered = true;
            Series = new SeriesCollection(this);
        }

        public SeriesCollection Series { get; }

        // Each enabled series as a polyline: its min..max over the height, its index over the width.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int s = 0; s < Series.Count; s++)
            {
                int[] v = Series[s].Points.Values;
                if (!Series[s].Enabled || v.Length < 2)
                {
                    continue;
                }
                int min = v.Min();
                float range = Math.Max(1, v.Max() - min);
                PointF[] p = new PointF[v.Length];
                for (int i = 0; i < v.Length; i++)
                {
                    p[i] = new PointF(i * (Width - 1f) / (v.Length - 1), (Height - 1) * (1 - (v[i] - min) / range));
                }
                using (Pen pen = new Pen(colors[s % colors.Length]))
                {
                    e.Graphics.DrawLines(pen, p);
                }
            }
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        private readonly Chart chart;

        internal SeriesCollection(Chart chart)
        {
            this.chart = chart;
        }

        public Series this[string name]
        {
            get { return this.First(s => s.Name == name); }
        }

        protected override void InsertItem(int index, Series item)
        {
            item.Chart = chart;
            base.InsertItem(index, item);
            chart.Invalidate();
        }
    }

    public class Series
    {
        private bool enabled = true;

        public Series(string name)
        {
            Name = name;
            Points = new DataPointCollection(this);
        }

        public string Name { get; set; }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                Chart?.Invalidate();
            }
        }

        public DataPointCollection Points { get; }

        internal Chart Chart { get; set; }
    }

    public class DataPointCollection
    {
        private readonly Series series;

        internal DataPointCollection(Series series)
        {
            this.series = series;
        }

        internal int[] Values { get; private set; } = new int[0];

        public void DataBindY(int[] values)
        {
            Values = (int[])values.Clone();
            series.Chart?.Invalidate();
        }
    }
}
