/*
 * Holds one DAQMaster, created with the document and never replaced.
 */
namespace telmeren.SensorMat.Document
{
	public class Document
	{
		public DAQ.DAQMaster DAQMaster { get; } = new DAQ.DAQMaster();
	}
}
