/*
 * A DAQ whose constructor only assigns the given ID.
 */
namespace telmeren.SensorMat.Hardware
{
	public class Sweator : DAQ.DAQ
	{
		public Sweator(string ID)
		{
			this.ID = ID;
		}
	}
}
