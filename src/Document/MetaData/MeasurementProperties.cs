using System.Xml.Linq;
using telmeren.SensorMat.DataSources;

namespace telmeren.SensorMat.Document.MetaData
{
	public class MeasurementProperties
	{
		#region Comments
		public CommentList UserComments
		{
			get
			{
				return userComments;
			}
			set
			{
				userComments = value;
			}
		}
		/// <summary>
		/// Stays empty after the XML constructor when no UserComments element is present.
		/// </summary>
		CommentList userComments = null;
		#endregion

		#region Other
		public ItemList ItemList { get; set; }
		#endregion

		#region Methods
		public XElement SaveToXml()
		{
			XElement doc = new XElement("MeasurementProperties");

			// User comments
			doc.Add(userComments.SaveToXml());

			return doc;
		}

		public MeasurementProperties()
		{
			// Create new instance of the user comments
			UserComments = new CommentList();
		}

		/// <summary>
		/// Only user comments are restored from XML; ItemList is never set here.
		/// </summary>
		public MeasurementProperties(XElement x) : this()
		{
			Parse(x);
		}

		void Parse(XElement doc)
		{
			// User comments
			XElement comments = doc.Element("UserComments");
			if (comments != null) userComments = new CommentList(comments);
		}
		#endregion
	}
}
