/*
 * Keeps an ordered list of items and republishes item-level changes as list-level events. Add
 * attaches handlers to each item's change, property and lock events, and Remove and Clear detach
 * them, so only items currently held relay events. Selection and focus live in each item's own
 * flags, and the getters find them by scanning the list. DuplicateSelected relies on Add and on
 * SelectedItem to copy the selected item and move selection to the copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace telmeren.SensorMat.DataSources
{
    public partial class CrossItemList : IEnumerable<Item> 
    {
        /// <summary>
        /// Insertion order matters: the SelectedItem and FocusedItem getters return the first
        /// flagged item in this order.
        /// </summary>
        private List<Item> items;

        public CrossItemList()
        {
            items = new List<Item>();
        }

        public event LockesUpdatedEventHandler LockesUpdated;
        /// <summary>
        /// Each On... method raises its event only when a handler is attached, so with no
        /// subscribers nothing happens.
        /// </summary>
        protected void OnLockesUpdated(ItemEventArgs e)
        {
            if (LockesUpdated != null)
                LockesUpdated(this, e);
        }

        public event SelectedItemChangedEventHandler SelectedItemChanged;
        protected void OnSelectedItemChanged(ItemEventArgs e)
        {
            if (SelectedItemChanged != null)
                SelectedItemChanged(this, e);
        }

        public event ItemAddedEventHandler ItemAdded;
        protected void OnItemAdded(ItemEventArgs e)
        {
            if (ItemAdded != null)
                ItemAdded(this, e);
        }

        public event ItemRemovedEventHandler ItemRemoved;
        protected void OnItemRemoved(ItemEventArgs e)
        {
            if (ItemRemoved != null)
                ItemRemoved(this, e);
        }

        public event ItemChangedEventHandler ItemChanged;
        protected void OnItemChanged(ItemEventArgs e)
        {
            if (ItemChanged != null)
                ItemChanged(this, e);
        }

        public event ItemPropertiesChangedEventHandler ItemPropertiesChanged;
        protected void OnItemPropertiesChanged(ItemEventArgs e)
        {
            if (ItemPropertiesChanged != null)
                ItemPropertiesChanged(this, e);
        }



        public Item SelectedItem
        {
            get
            {
                // Returns the first item with Selected set, or null when none is.
                foreach (Item item in items)
                {
                    if (item.Selected)
                        return item;
                }
                return null;
            }
            set
            {
                // Clearing both flags on every item first leaves at most one item selected and
                // drops all focus.
                foreach (Item item in items)
                {
                    item.Selected = false;
                    item.Focused = false;
                }

                // A value not in the list, including null, leaves nothing selected, and the event
                // then carries null because it is built from the getter.
                int itemPos = items.IndexOf(value);
                if (itemPos != -1)
                    items[itemPos].Selected = true;

                OnSelectedItemChanged(new ItemEventArgs(SelectedItem));
            }
        }
        public Item FocusedItem
        {
            get
            {
                foreach (Item item in items)
                {
                    if (item.Focused)
                        return item;
                }
                return null;
            }
            set
            {
                // Other items keep their focus, so several can be focused and the getter returns
                // the earliest; a value not in the list clears all focus.
                int itemPos = items.IndexOf(value);
                if (itemPos != -1)
                    items[itemPos].Focused = true;
                else
                {
                    foreach (Item item in items)
                        item.Focused = false;

                }
            }
        }
        public int Count
        {
            get { return items.Count; }
        }
        public void ClearHighlights()
        {
            foreach (Item item in items)
                item.Focused = false;
        }


        /// <summary>
        /// Unlike the SelectedItem setter, this leaves Focused untouched and raises no
        /// SelectedItemChanged.
        /// </summary>
        public void ClearSelection()
        {
            foreach (Item item in items)
                item.Selected = false;
        }
        public void Add(Item l)
        {
            // Adding the same item twice stores it twice and attaches each handler twice, so its
            // events are relayed twice.
            items.Add(l);
            l.ItemChanged += LItemChanged;
            l.ItemPropertiesChanged += LPropertiesChanged;
            l.LockedChanged += LLockedChanged;
            OnItemAdded(new ItemEventArgs(l));
        }

        void LPropertiesChanged(object sender, ItemChangedEventArgs e)
        {
            OnItemPropertiesChanged(new ItemEventArgs((Item)sender));
        }

        private void LLockedChanged(object sender, EventArgs e)
        {
            OnLockesUpdated(new ItemEventArgs((Item)sender));
        }

        private void LItemChanged(object sender, EventArgs e)
        {
            OnItemChanged(new ItemEventArgs((Item)sender));
        }

        /// <summary>
        /// Detaches the items' handlers and raises no ItemRemoved event.
        /// </summary>
        public void Clear()
        {
            // Handlers are detached before the list is emptied so dropped items stop raising this
            // list's events.
            foreach (Item l in items)
            {
                l.ItemChanged -= LItemChanged;
                l.ItemPropertiesChanged -= LPropertiesChanged;
                l.LockedChanged -= LLockedChanged;
            }
            items.Clear();
        }
        public void DuplicateSelected()
        {
            if (SelectedItem != null)
            {
                Item l = SelectedItem.Copy();
                l.Color = Item.Colors.GetColorByIndex(l.ID);
                l.Selected = true;
                l.Locked = false;
                Add(l);
                // SelectedItem still returns the original here, because it precedes the appended
                // copy and is still selected; running the next line first would lock the copy
                // instead.
                SelectedItem.Locked = true;
                SelectedItem.Selected = false;

            }
        }
        public void Remove(Item l)
        {
            l.ItemChanged -= LItemChanged;
            l.ItemPropertiesChanged -= LPropertiesChanged;
            l.LockedChanged -= LLockedChanged;
            // Only the first occurrence is removed; if l is not held, handlers are still detached
            // and ItemRemoved is still raised.
            items.Remove(l);
            // The item's own Items that are in this list are also removed, as items of their own.
            foreach (Item item in l.Items)
                if (items.Contains(item)) Remove(item);
            // Child items are removed first, so their ItemRemoved events arrive before the
            // parent's.
            OnItemRemoved(new ItemEventArgs(l));
        }
        public Item this[int i]
        {
            get
            {
                // An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
                return items[i];
            }
        }

        IEnumerator<Item> IEnumerable<Item>.GetEnumerator()
        {
            // Returns the inner list's enumerator, so Add, Remove or Clear during enumeration
            // throws InvalidOperationException.
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
