/*
 * Declares how an object writes itself into an XElement and reads itself back from one, along with
 * an integer XML version.
 */
using telmeren.SensorMat.DataSources;
using telmeren.SensorMat.Gui;
using telmeren.SensorMat.Hardware;
using System.Xml.Linq;

namespace telmeren.SensorMat.DataSources
{
    public interface ISerializeToXml
    {
        int XmlVersion { get; }
        void ToXml(XElement e);
        object FromXml(XElement e);
        object FromXml(object o, XElement e);
    }


}
