/*
 * Declares the handler types for item list events; every one takes the sender and an ItemEventArgs
 * that carries the item the event concerns.
 */
namespace telmeren.SensorMat.DataSources
{
    public partial class CrossItemList
    {
        public delegate void LockesUpdatedEventHandler(object sender, ItemEventArgs e);
        public delegate void SelectedItemChangedEventHandler(object sender, ItemEventArgs e);
        public delegate void ItemAddedEventHandler(object sender, ItemEventArgs e);
        public delegate void ItemRemovedEventHandler(object sender, ItemEventArgs e);
        public delegate void ItemChangedEventHandler(object sender, ItemEventArgs e);
        public delegate void ItemPropertiesChangedEventHandler(object sender, ItemEventArgs e);
    }
}
