/*
 * Keeps an ordered list of items and tracks selection and focus through flags stored on the items
 * themselves, scanning in list order so the first flagged item wins. It re-raises each item's
 * change, property and lock events as list-level events carrying that item. Add subscribes to an
 * item's events and Remove and Clear unsubscribe, so an item forwards events only while held here.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace telmeren.SensorMat.DataSources
{
	public class ItemList : IEnumerable<Item>
	{
		List<Item> items = new List<Item>();

		#region Selected items
		/// <summary>
		/// Reads return the first item whose Selected flag is set, or null when none is; writes
		/// clear Selected and Focused on every item, then select the value only if it is in the
		/// list.
		/// </summary>
		public Item SelectedItem
		{
			get
			{
				foreach (Item l in items)
				{
					if (l.Selected) return l;
				}

				return null;
			}
			set
			{
				foreach (Item l in items)
				{
					l.Selected = false;
					l.Focused = false;
				}

				int index = items.IndexOf(value);
				if (index != -1)
				{
					items[index].Selected = true;
				}

				// Raised on every write, even for an unchanged or absent value; the argument is
				// read back through the getter, so a value not in the list reports null.
				OnSelectedItemChanged(new ItemEventArgs(SelectedItem));
			}
		}
		public event SelectedItemChangedEventHandler SelectedItemChanged;
		public delegate void SelectedItemChangedEventHandler(object sender, ItemEventArgs e);
		protected void OnSelectedItemChanged(ItemEventArgs e)
		{
			if (SelectedItemChanged != null)
			{
				SelectedItemChanged(this, e);
			}
		}
		#endregion

		#region Highlighted items
		public Item FocusedItem
		{
			get
			{
				foreach (Item l in items)
				{
					if (l.Focused) return l;
				}

				return null;
			}
			// A value in the list gains Focused without clearing other items; any other value,
			// null included, clears focus on every item.
			set
			{
				int index = items.IndexOf(value);
				if (index != -1)
				{
					items[index].Focused = true;
				}
				else
				{
					foreach (Item l in items)
					{
						l.Focused = false;
					}
				}
			}
		}
		#endregion

		#region Elements
		public int Count
		{
			get
			{
				return items.Count;
			}
		}

		public void ClearHighlights()
		{
			foreach (Item l in items)
			{
				l.Focused = false;
			}
		}

		public void ClearSelection()
		{
			foreach (Item l in items)
			{
				l.Selected = false;
			}
		}

		/// <summary>
		/// There is no duplicate check: adding the same item twice stores it twice and subscribes
		/// its handlers twice.
		/// </summary>
		public void Add(Item l)
		{
			items.Add(l);

			l.ItemChanged += new Item.ItemChangedEventHandler(L_ItemChanged);
			l.ItemPropertiesChanged += new Item.ItemPropertiesChangedEventHandler(L_ItemPropertiesChanged);
			l.LockedChanged += new Item.LockedChangedEventHandler(L_LockedChanged);

			OnItemAdded(new ItemEventArgs(l));
		}

		#region Events

		/// <summary>
		/// Each forwarder casts the sender to Item and re-raises with that item as the argument.
		/// </summary>
		void L_ItemPropertiesChanged(object sender, ItemChangedEventArgs e)
		{
			OnItemPropertiesChanged(new ItemEventArgs((Item)sender));
		}

		void L_LockedChanged(object sender, EventArgs e)
		{
			OnLockesUpdated(new ItemEventArgs((Item)sender));
		}

		void L_ItemChanged(object sender, EventArgs e)
		{
			OnItemChanged(new ItemEventArgs((Item)sender));
		}

		/// <summary>
		/// Occurs when a measurement item is added to the item list.
		/// </summary>
		public event ItemAddedEventHandler ItemAdded;
		public delegate void ItemAddedEventHandler(object sender, ItemEventArgs e);
		protected void OnItemAdded(ItemEventArgs e)
		{
			if (ItemAdded != null)
			{
				ItemAdded(this, e);
			}
		}

		/// <summary>
		/// Occurs when an item is removed from the list.
		/// </summary>
		public event ItemRemovedEventHandler ItemRemoved;
		public delegate void ItemRemovedEventHandler(object sender, ItemEventArgs e);
		protected void OnItemRemoved(ItemEventArgs e)
		{
			if (ItemRemoved != null)
			{
				ItemRemoved(this, e);
			}
		}

		/// <summary>
		/// Occurs when an item has been changed.
		/// </summary>
		public event ItemChangedEventHandler ItemChanged;
		public delegate void ItemChangedEventHandler(object sender, ItemEventArgs e);
		protected void OnItemChanged(ItemEventArgs e)
		{
			if (ItemChanged != null)
			{
				ItemChanged(this, e);
			}
		}

		/// <summary>
		/// Occurs when the properties of an item have been changed.
		/// </summary>
		public event ItemPropertiesChangedEventHandler ItemPropertiesChanged;
		public delegate void ItemPropertiesChangedEventHandler(object sender, ItemEventArgs e);
		protected void OnItemPropertiesChanged(ItemEventArgs e)
		{
			if (ItemPropertiesChanged != null)
			{
				ItemPropertiesChanged(this, e);
			}
		}

		/// <summary>
		/// Occurs when the locked state of an item has been changed.
		/// </summary>
		public event LockesUpdatedEventHandler LockesUpdated;
		public delegate void LockesUpdatedEventHandler(object sender, ItemEventArgs e);
		protected void OnLockesUpdated(ItemEventArgs e)
		{
			if (LockesUpdated != null)
			{
				LockesUpdated(this, e);
			}
		}
		#endregion

		/// <summary>
		/// Drops items, unsubscribing their handlers, and raises no ItemRemoved.
		/// </summary>
		public void Clear()
		{
			foreach (Item l in items)
			{
				// Removing with a fresh delegate works because delegates compare equal by target
				// and method.
				l.ItemChanged -= new Item.ItemChangedEventHandler(L_ItemChanged);
				l.ItemPropertiesChanged -= new Item.ItemPropertiesChangedEventHandler(L_ItemPropertiesChanged);
				l.LockedChanged -= new Item.LockedChangedEventHandler(L_LockedChanged);
			}
			items.Clear();
		}

		/// <summary>
		/// Duplicates selected dataset.
		/// </summary>
		public void DuplicateSelected()
		{
			if (SelectedItem != null)
			{
				Item l = SelectedItem.Copy();

				// Set new color based on the ID
				l.Color = Item.Colors.GetColorByIndex(l.ID);

				l.Selected = true;
				l.Locked = false;

				Add(l);

				// The copy was appended with Selected already set, so the original still comes
				// first and this getter returns it; after the next line the getter returns the
				// copy. None of these flag changes raises SelectedItemChanged.
				SelectedItem.Locked = true;
				SelectedItem.Selected = false;
			}
		}

		public void Remove(Item l)
		{
			// Handlers are detached, and ItemRemoved is raised, even when the item is not in the
			// list.
			l.ItemChanged -= new Item.ItemChangedEventHandler(L_ItemChanged);
			l.ItemPropertiesChanged -= new Item.ItemPropertiesChangedEventHandler(L_ItemPropertiesChanged);
			l.LockedChanged -= new Item.LockedChangedEventHandler(L_LockedChanged);

			items.Remove(l);

			// If is a quantity - remove also all components
			foreach (Item s in l.Items)
			{
				if (items.Contains(s)) Remove(s);
			}

			// Fires after the recursive removals, so listeners hear each component's ItemRemoved
			// before the owner's.
			OnItemRemoved(new ItemEventArgs(l));
		}
		#endregion

		#region Indexers
		/// <summary>
		/// Out-of-range indexes throw ArgumentOutOfRangeException from the underlying list.
		/// </summary>
		public Item this[int i]
		{
			get
			{
				return items[i];
			}
		}
		#endregion

		#region IEnumerable interface
		/// <summary>
		/// Returns the list's own enumerator, so adding or removing items during a foreach throws
		/// InvalidOperationException.
		/// </summary>
		IEnumerator<Item> IEnumerable<Item>.GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
		#endregion
	}
}
