// Stand-in for Telerik UI for WPF charts (not served), written from the project's callers: a pie/doughnut chart that
// draws its series' data points as slices (share of the sum of values), with labels when ShowLabels is set.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    [ContentProperty("Series")]
    public class RadPieChart : Control
    {
        /// <summary>
        /// Slice brushes come from this fixed list by point position, starting again after the
        /// seventh point. Telerik's charts instead take their colours from a settable Palette
        /// property.
        /// </summary>
        private static readonly Brush[] Palette =
        {
            Brushes.SteelBlue, Brushes.Orange, Brushes.SeaGreen, Brushes.IndianRed, Brushes.MediumPurple, Brushes.Goldenrod, Brushes.CadetBlue
        };

        private readonly ObservableCollection<PieSeries> series = new ObservableCollection<PieSeries>();

        public RadPieChart()
        {
            series.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                {
                    foreach (PieSeries item in e.NewItems)
                    {
                        item.Changed += (o, a) => InvalidateVisual();
                    }
                }
                InvalidateVisual();
            };
        }

        public ObservableCollection<PieSeries> Series
        {
            get { return series; }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            var center = new Point(ActualWidth / 2, ActualHeight / 2);
            double radius = Math.Min(ActualWidth, ActualHeight) / 2 - 4;
            if (radius <= 0)
            {
                return;
            }
            foreach (PieSeries s in series)
            {
                double total = s.DataPoints.Sum(p => Math.Max(0, p.Value));
                if (total <= 0)
                {
                    continue;
                }
                double inner = radius * s.InnerRadiusFactor;
                double start = -90;
                int index = 0;
                foreach (PieDataPoint point in s.DataPoints)
                {
                    double sweep = 360 * Math.Max(0, point.Value) / total;
                    Brush brush = Palette[index++ % Palette.Length];
                    if (sweep > 0)
                    {
                        dc.DrawGeometry(brush, new Pen(Brushes.White, 1), Slice(center, radius, inner, start, sweep));
                    }
                    if (s.ShowLabels && sweep > 0)
                    {
                        string text = point.Label != null ? Convert.ToString(point.Label) : point.Value.ToString(CultureInfo.CurrentCulture);
                        var label = new FormattedText(text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 12, Brushes.Black,
                            VisualTreeHelper.GetDpi(this).PixelsPerDip);
                        Point at = OnCircle(center, (radius + inner) / 2 + (inner > 0 ? 0 : radius * 0.15), start + sweep / 2);
                        dc.DrawText(label, new Point(at.X - label.Width / 2, at.Y - label.Height / 2));
                    }
                    start += sweep;
                }
            }
        }

        private static Point OnCircle(Point center, double r, double degrees)
        {
            double a = degrees * Math.PI / 180;
            return new Point(center.X + r * Math.Cos(a), center.Y + r * Math.Sin(a));
        }

        // 扇形（inner > 0 时为环形段）
        private static Geometry Slice(Point center, double r, double inner, double start, double sweep)
        {
            if (sweep >= 360)
            {
                var ring = new GeometryGroup { FillRule = FillRule.EvenOdd };
                ring.Children.Add(new EllipseGeometry(center, r, r));
                if (inner > 0)
                {
                    ring.Children.Add(new EllipseGeometry(center, inner, inner));
                }
                return ring;
            }
            var geometry = new StreamGeometry();
            using (StreamGeometryContext ctx = geometry.Open())
            {
                bool large = sweep > 180;
                ctx.BeginFigure(inner > 0 ? OnCircle(center, inner, start) : center, true, true);
                ctx.LineTo(OnCircle(center, r, start), true, false);
                ctx.ArcTo(OnCircle(center, r, start + sweep), new Size(r, r), 0, large, SweepDirection.Clockwise, true, false);
                if (inner > 0)
                {
                    ctx.LineTo(OnCircle(center, inner, start + sweep), true, false);
                    ctx.ArcTo(OnCircle(center, inner, start), new Size(inner, inner), 0, large, SweepDirection.Counterclockwise, true, false);
                }
            }
            geometry.Freeze();
            return geometry;
        }
    }

    public class PieSeries : DependencyObject
    {
        public static readonly DependencyProperty ShowLabelsProperty = DependencyProperty.Register("ShowLabels", typeof(bool), typeof(PieSeries),
            new PropertyMetadata(false, (d, e) => ((PieSeries)d).OnChanged()));

        private readonly ObservableCollection<PieDataPoint> dataPoints = new ObservableCollection<PieDataPoint>();

        public PieSeries()
        {
            dataPoints.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                {
                    foreach (PieDataPoint point in e.NewItems)
                    {
                        point.Changed += (o, a) => OnChanged();
                    }
                }
                OnChanged();
            };
        }

        public bool ShowLabels
        {
            get { return (bool)GetValue(ShowLabelsProperty); }
            set { SetValue(ShowLabelsProperty, value); }
        }

        /// <summary>
        /// Points can only be added to this collection in this stub. There is no ItemsSource or
        /// ValueBinding, which Telerik's PieSeries offers for building points from bound data.
        /// </summary>
        public ObservableCollection<PieDataPoint> DataPoints
        {
            get { return dataPoints; }
        }

        internal virtual double InnerRadiusFactor
        {
            get { return 0; }
        }

        internal event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }

    public class DoughnutSeries : PieSeries
    {
        /// <summary>
        /// The factor is fixed at 0.5 and cannot be set in this stub, unlike Telerik, where
        /// DoughnutSeries exposes InnerRadiusFactor as a public settable property.
        /// </summary>
        internal override double InnerRadiusFactor
        {
            get { return 0.5; }
        }
    }
}

namespace Telerik.Charting
{
    public class PieDataPoint : DependencyObject
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(PieDataPoint),
            new PropertyMetadata(0.0, OnChanged));
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(object), typeof(PieDataPoint),
            new PropertyMetadata(null, OnChanged));

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public object Label
        {
            get { return GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        internal event EventHandler Changed;

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var point = (PieDataPoint)d;
            if (point.Changed != null)
            {
                point.Changed(point, EventArgs.Empty);
            }
        }
    }
}
