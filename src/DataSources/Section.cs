using System.Xml.Linq;
using telmeren.SensorMat.Surface;

namespace telmeren.SensorMat.DataSources
{
    /// <summary>
    /// Base class of quantity measurement regions defined by <see cref="Section"/>s.
    /// </summary>
    public abstract class Section : Item
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Protected constructor for derived classes to initialize parent stuffs.
        /// </summary>
        protected Section()
        { }

        /// <summary>
        /// Basic constructor for derived classes.
        /// </summary>
        /// <param name="src">The <see cref="DataSource2D"/> from which this <see cref="Item"/> was instantiated.</param>
        public Section(DataSource2D src) : base(src)
        { }
        #endregion

        #region DE-SERIALIZATION
        /// <summary>
        /// This only passes through to Item. Derived sections that add state must override both
        /// methods and call base, so that saving and loading stay symmetric.
        /// </summary>
        public override XElement ToXml()
        {
            return base.ToXml();
        }

        public override void FromXml(XElement e)
        {
            base.FromXml(e);
        }
        #endregion
    }
}
