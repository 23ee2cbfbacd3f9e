// Stand-in for the framework's chart series and data points, which do not work under Mono: the
// members that WorkTix's report calls, holding the bound values.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartValueType
    {
        Auto,
        Double,
        String,
        Date
    }

    public class Series
    {
        public string Name { get; set; }
        public SeriesChartType ChartType { get; set; }
        public string CustomProperties { get; set; } = "";
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public int YValuesPerPoint { get; set; } = 1;
        public SmartLabelStyle SmartLabelStyle { get; } = new SmartLabelStyle();
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class SmartLabelStyle
    {
        public bool Enabled { get; set; }
        public bool IsOverlappedHidden { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>
        /// Replaces the points with one a pair of X and Y values.
        /// </summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            Clear();
            List<object> xs = xValue.Cast<object>().ToList();
            List<object> ys = yValues[0].Cast<object>().ToList();
            for (int i = 0; i < xs.Count; i++)
            {
                object x = xs[i];
                Add(new DataPoint
                {
                    XValue = (x is DateTime) ? ((DateTime)x).ToOADate() : (x is string) ? i + 1 : Convert.ToDouble(x),
                    XText = (x is DateTime) ? ((DateTime)x).ToShortDateString() : Convert.ToString(x),
                    YValues = new[] { Convert.ToDouble(ys[i]) }
                });
            }
        }
    }

    public class DataPoint
    {
        readonly Dictionary<string, string> customProperties = new Dictionary<string, string>();

        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];
        public string Label { get; set; } = "";

        /// <summary>
        /// The X value as the label's "#VALX" shows it.
        /// </summary>
        internal string XText { get; set; } = "";

        public string this[string name]
        {
            get { return customProperties.ContainsKey(name) ? customProperties[name] : null; }
            set { customProperties[name] = value; }
        }
    }
}
