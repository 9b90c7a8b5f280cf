using System;
using System.IO;
using telmeren.SensorMat.DAQ;
using telmeren.SensorMat.Data;
using System.Collections.Generic;

namespace telmeren.SensorMat.Document
{
	class DataFrame
	{
		#region Properties
		internal DAQ.DAQ DAQController { get; private set; }

		/// <summary>
		/// Time when the data were measured
		/// </summary>
		internal DateTime TimeStamp { get; private set; }

		/// <summary>
		/// Data
		/// </summary>
		internal SensorDataCollection Data { get; private set; }
		#endregion

		#region Constructors
		private DataFrame() { }

		internal DataFrame(DAQ.DAQ daqController, DateTime time, SensorDataCollection data)
		{
			DAQController = daqController;
			TimeStamp = time;
			Data = data;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Frame layout: one byte DAQ index, an Int64 DateTime binary value, then for each sensor
		/// of that DAQ in order a boolean header followed, when true, by that sensor's measure
		/// reply bytes.
		/// </summary>
		internal static DataFrame Parse(byte[] bytes, DAQ.DAQMaster daqMaster)
		{
			DataFrame frame = new DataFrame();
			using (BinaryReader r = new BinaryReader(new MemoryStream(bytes)))
			{
				// DAQ controller
				frame.DAQController = daqMaster.DAQs[r.ReadByte()];

				// Time stamp
				frame.TimeStamp = DateTime.FromBinary(r.ReadInt64());

				// Data
				frame.Data = new SensorDataCollection(frame.DAQController.Sensors);
				// Sensors must be read in the same order the sender wrote them, since nothing in
				// the stream identifies a sensor; any mismatch shifts every following read.
				foreach (Hardware.Sensors.Sensor i in frame.DAQController.Sensors)
				{
					// Header
					bool exists = r.ReadBoolean();

					// Data of the sensor
					if (exists) frame.Data[i] = i.Parse(r.ReadBytes((int)i.getNumberOfReturnBytes(Hardware.Commands.Measure)));
					else frame.Data[i] = null;
				}
			}
			return frame;
		}

		/// <summary>
		/// Parses a data frame. The list of sensor IDs is currently not used.
		/// </summary>
		/// <param name="bytes">Data that are going to be parsed to sensor data</param>
		/// <param name="daqMaster">DACQ master</param>
		/// <param name="SensorIDs">List of Sensor ID numbers</param>
		/// <returns>Data frame set for sensors</returns>
		internal static DataFrame Parse(byte[] bytes, DAQ.DAQMaster daqMaster, List<string> SensorIDs)
		{
			DataFrame frame = new DataFrame();
			using (BinaryReader r = new BinaryReader(new MemoryStream(bytes)))
			{

				// DAQ controller
				frame.DAQController = daqMaster.DAQs[r.ReadByte()];

				// Time stamp
				frame.TimeStamp = DateTime.FromBinary(r.ReadInt64());

				// Data
				frame.Data = new SensorDataCollection(frame.DAQController.Sensors);
				foreach (Hardware.Sensors.Sensor i in frame.DAQController.Sensors)
				{
					// Header
					bool exists = r.ReadBoolean();

					// Data of the sensor
					if (exists) frame.Data[i] = i.Parse(r.ReadBytes((int)i.getNumberOfReturnBytes(Hardware.Commands.Measure)));
					else frame.Data[i] = null;
				}
			}
			return frame;
		}
		#endregion
	}
}
