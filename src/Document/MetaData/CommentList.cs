using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace telmeren.SensorMat.Document.MetaData
{
	/// <summary>
	/// The user's comments on a measurement.
	/// </summary>
	public class CommentList : List<string>
	{
		public CommentList()
		{
		}

		/// <summary>
		/// Reads the comments of a UserComments element.
		/// </summary>
		public CommentList(XElement x) : base(x.Elements("Comment").Select(c => c.Value))
		{
		}

		public XElement SaveToXml()
			=> new XElement("UserComments", this.Select(c => new XElement("Comment", c)));
	}
}
