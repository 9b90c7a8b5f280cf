/*
 * Applies a linear calibration, value times gain plus offset, and round-trips its settings through
 * an XML element whose numeric attributes are written in the invariant culture.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace telmeren.SensorMat.Hardware.Calibration
{
    public class Linear : Info
    {
        /// <summary>
        /// Defaults to 1 so an unset gain leaves values unscaled.
        /// </summary>
        public double Gain { get; set; } = 1.0;
        /// <summary>
        /// Private so that only LoadFromXml creates an instance without constructor arguments.
        /// </summary>
        private Linear() { }
        public Linear(string sensorID, string quantity) : base(sensorID, quantity) { }

        public double Offset { get; set; }

        public override double ProcessValue(double value)
        {
            // Example: gain 2 and offset 0.5 turn 3 into 6.5.
            return value * this.Gain + this.Offset;
        }

        public override XElement SaveToxXml()
        {
            return new XElement("info",
                new XAttribute("sensorID", this.SensorID),
                new XAttribute("quantity", this.Quantity),
                new XAttribute("gain", this.Gain.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("offset", this.Offset.ToString(CultureInfo.InvariantCulture))
                );
        }
        /// <summary>
        /// Numbers are parsed in the invariant culture, as SaveToxXml writes them, so a file loads
        /// under any locale. A missing attribute throws.
        /// </summary>
        public static Linear LoadFromXml(XElement xml)
        {
            // The private constructor runs the empty base constructor, so SensorID and Quantity
            // are set here instead.
            Linear linear = new Linear()
            {
                SensorID = xml.Attribute("sensorID").Value,
                Quantity = xml.Attribute("quantity").Value,
                Gain = double.Parse(xml.Attribute("gain").Value, CultureInfo.InvariantCulture),
                Offset = double.Parse(xml.Attribute("offset").Value, CultureInfo.InvariantCulture)
            };
            return linear;
        }
    }
}
