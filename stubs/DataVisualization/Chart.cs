// Stand-in for the framework's chart control, which does not work under Mono. It keeps the chart
// areas, legends and series it is given and draws every series' points plainly as bars, in
// proportion to their Y values, on screen and in SaveImage.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Column,
        StackedColumn,
        Pie,
        Doughnut
    }

    public enum ChartImageFormat
    {
        Png
    }

    public class Chart : Control
    {
        static readonly Color[] palette = { Color.SteelBlue, Color.Orange, Color.SeaGreen, Color.IndianRed, Color.MediumPurple, Color.Goldenrod, Color.Teal, Color.SlateGray };

        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();
        public Collection<Legend> Legends { get; } = new Collection<Legend>();
        public Collection<Series> Series { get; } = new Collection<Series>();

        /// <summary>
        /// Raised before each drawing, once the Y axis labels are set from the value range.
        /// </summary>
        public event EventHandler Customize;

        public Chart()
        {
            BackColor = Color.White;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        /// <summary>
        /// The format argument is ignored and the image is always written as PNG, while the
        /// framework's chart writes the format it is given.
        /// </summary>
        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(Width, 320), Math.Max(Height, 240)))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    draw(graphics, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                bitmap.Save(imageFileName, ImageFormat.Png);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            draw(e.Graphics, ClientRectangle);
        }

        void draw(Graphics graphics, Rectangle bounds)
        {
            graphics.Clear(BackColor);
            // Every series type, Pie, Doughnut and StackedColumn included, is drawn below as one
            // row of side-by-side bars, while the framework's chart draws pies, doughnuts and
            // stacks.
            var points = Series.SelectMany((series, s) => series.Points.Select((point, p) => new { Point = point, Color = palette[(series.ChartType == SeriesChartType.Pie || series.ChartType == SeriesChartType.Doughnut ? p : s) % palette.Length] })).ToList();
            double max = Math.Max(1, points.Select(i => i.Point.YValues[0]).DefaultIfEmpty(0).Max());

            // Five axis labels from zero to the largest value; each label's range is centred on its value.
            if (ChartAreas.Count > 0)
            {
                ChartAreas[0].AxisY.CustomLabels.Clear();
                for (int i = 0; i <= 4; i++)
                    ChartAreas[0].AxisY.CustomLabels.Add(new CustomLabel { FromPosition = max * (i - 0.5) / 4, ToPosition = max * (i + 0.5) / 4, Text = (max * i / 4).ToString("0") });
            }
            if (Customize != null)
                Customize(this, EventArgs.Empty);

            Rectangle plot = Rectangle.FromLTRB(bounds.Left + 80, bounds.Top + 24, bounds.Right - 10, bounds.Bottom - 10);
            if (plot.Width <= 0 || plot.Height <= 0)
                return;

            int x = bounds.Left + 4;
            for (int s = 0; s < Series.Count; s++)
            {
                using (Brush brush = new SolidBrush(palette[s % palette.Length]))
                    graphics.FillRectangle(brush, x, bounds.Top + 6, 10, 10);
                graphics.DrawString(Series[s].Name, Font, Brushes.Black, x + 12, bounds.Top + 4);
                x += 24 + (int)graphics.MeasureString(Series[s].Name, Font).Width;
            }

            if (ChartAreas.Count > 0)
                foreach (CustomLabel label in ChartAreas[0].AxisY.CustomLabels)
                {
                    float y = plot.Bottom - (float)((label.FromPosition + label.ToPosition) / 2 / max * plot.Height);
                    graphics.DrawString(label.Text, Font, Brushes.Black, bounds.Left + 4, y - Font.Height / 2);
                }
            graphics.DrawLine(Pens.Gray, plot.Left, plot.Top, plot.Left, plot.Bottom);
            graphics.DrawLine(Pens.Gray, plot.Left, plot.Bottom, plot.Right, plot.Bottom);

            float width = (float)plot.Width / Math.Max(1, points.Count);
            for (int i = 0; i < points.Count; i++)
            {
                DataPoint point = points[i].Point;
                float height = (float)(Math.Max(0, point.YValues[0]) / max * plot.Height);
                RectangleF bar = new RectangleF(plot.Left + i * width + 2, plot.Bottom - height, Math.Max(1, width - 4), height);
                using (Brush brush = new SolidBrush(points[i].Color))
                    graphics.FillRectangle(brush, bar);
                // Only the "#VALX" keyword is replaced here, while the framework's chart also
                // fills in other keywords such as #VALY and #PERCENT.
                if (!string.IsNullOrEmpty(point.Label) && point["PieLabelStyle"] != "Disabled")
                    graphics.DrawString(point.Label.Replace("#VALX", point.XText), Font, Brushes.Black, bar.Left, Math.Max(plot.Top, bar.Top - Font.Height));
            }
        }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisY { get; } = new Axis();
    }

    public class Axis
    {
        public Collection<CustomLabel> CustomLabels { get; } = new Collection<CustomLabel>();
    }

    public class CustomLabel
    {
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public string Text { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
    }
}
