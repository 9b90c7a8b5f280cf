/*
 * Base for per-sensor calibration that holds a sensor ID and quantity; subclasses convert raw
 * values and serialize to XML.
 */
namespace telmeren.SensorMat.Hardware.Calibration
{
    public abstract class Info
    {
        public string SensorID { get; set; }
        public string Quantity { get; set; }

        /// <summary>
        /// Lets subclasses set properties afterwards, as Linear's loader does.
        /// </summary>
        protected Info() { }
        public Info(string sensorID, string quantity)
        {
            SensorID = sensorID;
            Quantity = quantity;
        }

        public abstract double ProcessValue(double value);
        public abstract System.Xml.Linq.XElement SaveToxXml();
    }
}
