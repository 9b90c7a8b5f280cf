using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace telmeren.SensorMat.DataSources
{
    /// <summary>
    /// A point of a cross section, with the value Z the section shows there.
    /// </summary>
    public class SectionPoint : Math.Geometry.D2.Point
    {
        public SectionPoint(double x, double y) : base(x, y)
        {
        }

        public double Z { get; set; }
    }

    /// <summary>
    /// A cross section along the polyline through its control points.
    /// </summary>
    public abstract class CrossSectionItem : Section
    {
        private SectionPoint[] controlPoints;

        protected CrossSectionItem()
        {
        }

        protected CrossSectionItem(DataSource2D src, SectionPoint[] controlPoints) : base(src)
        {
            ControlPoints = controlPoints;
        }

        /// <summary>
        /// Setting them computes the sample points anew.
        /// </summary>
        public SectionPoint[] ControlPoints
        {
            get => controlPoints;
            set
            {
                controlPoints = value;
                SamplePoints = Sample(value);
                OnItemChanged();
            }
        }

        /// <summary>
        /// One point per mm along the polyline, its ends and corners included.
        /// </summary>
        public SectionPoint[] SamplePoints { get; private set; }

        private static SectionPoint[] Sample(SectionPoint[] points)
        {
            var samples = new List<SectionPoint> { new SectionPoint(points[0].X, points[0].Y) };
            for (int i = 1; i < points.Length; i++)
            {
                SectionPoint a = points[i - 1], b = points[i];
                int steps = System.Math.Max(1, (int)System.Math.Ceiling(a.DistanceTo(b)));
                for (int s = 1; s <= steps; s++)
                    samples.Add(new SectionPoint(a.X + (b.X - a.X) * s / steps, a.Y + (b.Y - a.Y) * s / steps));
            }
            return samples.ToArray();
        }

        public override XElement ToXml()
        {
            XElement e = base.ToXml();
            foreach (SectionPoint p in ControlPoints)
                e.Add(new XElement("Point", new XAttribute("X", p.X), new XAttribute("Y", p.Y)));
            return e;
        }

        public override void FromXml(XElement e)
        {
            base.FromXml(e);
            ControlPoints = e.Elements("Point").Select(p => new SectionPoint((double)p.Attribute("X"), (double)p.Attribute("Y"))).ToArray();
        }
    }

    /// <summary>
    /// A straight cross section between two points.
    /// </summary>
    public class LineItem : CrossSectionItem
    {
        public LineItem()
        {
        }

        public LineItem(DataSource2D src, SectionPoint start, SectionPoint end) : base(src, new[] { start, end })
        {
        }
    }

    /// <summary>
    /// A cross section along two or more points.
    /// </summary>
    public class LineStripItem : CrossSectionItem
    {
        public LineStripItem()
        {
        }

        public LineStripItem(DataSource2D src, params SectionPoint[] points) : base(src, points)
        {
        }
    }
}
