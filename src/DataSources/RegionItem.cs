namespace telmeren.SensorMat.DataSources
{
    /// <summary>
    /// Adds no members to Item. It only marks an item as a region, so region types can be told
    /// apart from Section types.
    /// </summary>
    public abstract class RegionItem : Item
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Parameterless constructor for de-serialization purposes only.
        /// </summary>
        public RegionItem()
        { }

        /// <summary>
        /// Basic constructor for derived classes.
        /// </summary>
        /// <param name="src">The <see cref="DataSource2D"/> from which this <see cref="Item"/> was instantiated.</param>
        public RegionItem(DataSource2D src) : base(src)
        { }
        #endregion
    }
}
