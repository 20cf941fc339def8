/*
 * Makes one main menu entry and a list of equivalent items (OBMenuStripItem, OBMenuStripSeparator
 * or TaggedMenuItem) act as one command. The constructor and AddEquivalentMenu attach this link's
 * handlers to each item through an EquivalentMenuEventMapper, kept per equivalent in eventHandlers
 * so removal can detach those delegates. Clicks, checked state and text are copied from the hooked
 * item that raised the event to the main entry and every other equivalent; shortcut keys go from
 * an equivalent to the main entry only; the main entry's enabled and available state become the OR
 * of the equivalents' state and its own, which counts only when DirectlyAccessible. Per-event
 * flags stop the events these writes raise from starting another round.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Editors;

namespace MELTAZA.ELNOREN.Forms.Controls
{
    /// <summary>
    /// Keeps a main menu entry in step with its equivalent menu items.
    /// </summary>
    public class EquivalentMenuLink
    {
        /// <summary>
        /// Only stored and exposed through GlobalMenuName; nothing in this class reads it.
        /// </summary>
        string globalMenuName;
        /// <summary>
        /// Holds the equivalents as IOBLinkableMenu or TaggedMenuItem objects; it can also hold the
        /// main entry itself when that is passed to AddEquivalentMenu.
        /// </summary>
        ArrayList equivalentMenuItems;
        IOBLinkableMenu mainEntry;
        /// <summary>
        /// Maps each hooked equivalent to the mapper holding its delegates; the main entry's mapper
        /// lives in mainEntryEventHandler instead, so RemoveEquivalentMenu never unhooks it.
        /// </summary>
        Hashtable eventHandlers;
        EquivalentMenuEventMapper mainEntryEventHandler;

        /// <summary>
        /// Each flag is true only while this link is pushing out a change of that kind, so the same
        /// event raised by its own writes is ignored instead of recursing.
        /// </summary>
        bool handlingClickEvent;
        bool handlingAvailableChangedEvent;
        bool handlingEnabledChangedEvent;
        bool handlingShortcutKeysChangedEvent;
        bool handlingCheckedChangedEvent;
        bool handlingTextChangedEvent;

        /// <summary>
        /// The main entry is hooked at once, so its own Click, CheckedChanged and TextChanged also
        /// fan out to the equivalents. mainEntry is expected to be non-null, since
        /// UpdateAvailableState dereferences it directly.
        /// </summary>
        public EquivalentMenuLink(string globalMenuName, IOBLinkableMenu mainEntry)
        {
            this.equivalentMenuItems = new ArrayList();
            this.eventHandlers = new Hashtable();

            this.globalMenuName = globalMenuName;
            this.mainEntry = mainEntry;

            mainEntryEventHandler = CreateEventMappings(this.mainEntry);
        }

        /// <summary>
        /// Detaches only the main entry's handlers; equivalents stay hooked until each is removed
        /// through RemoveEquivalentMenu or RemoveEquivalentsWithOwnerName.
        /// </summary>
        public void RemoveEventHandlers()
        {
            RemoveEventMappings(mainEntryEventHandler, mainEntry);
        }

        public void RemoveEquivalentMenu(OBMenuStripItem item)
        {
            RemoveEquivalentMenu((object)item);
        }

        public void RemoveEquivalentMenu(TaggedMenuItem item)
        {
            RemoveEquivalentMenu((object)item);
        }

        private void RemoveEquivalentMenu(object item)
        {
            // Unhooks with the stored mapper before dropping the item from both collections; an
            // item that was never added is a no-op, and the main entry listed as an equivalent has
            // no mapper, so it is only taken off the list.
            if (eventHandlers.ContainsKey(item))
            {
                EquivalentMenuEventMapper eventMap = (EquivalentMenuEventMapper)eventHandlers[item];
                RemoveEventMappings(eventMap, item);
                eventHandlers.Remove(item);
            }

            if (equivalentMenuItems.Contains(item))
            {
                equivalentMenuItems.Remove(item);
            }
        }

        public void RemoveEquivalentsWithOwnerName(string ownerName)
        {
            // Matches are collected first because RemoveEquivalentMenu changes
            // equivalentMenuItems, and changing an ArrayList during foreach makes the enumerator
            // throw InvalidOperationException.
            ArrayList itemsToRemove = new ArrayList();

            foreach (object o in equivalentMenuItems)
            {
                if (o is IOBLinkableMenu)
                {
                    // Owner names compare with string ==, which is ordinal and case-sensitive;
                    // items of neither type are never removed here.
                    if (((IOBLinkableMenu)o).OwnerName == ownerName)
                    {
                        itemsToRemove.Add(o);
                    }
                }
                else if (o is TaggedMenuItem)
                {
                    if (((TaggedMenuItem)o).OwnerName == ownerName)
                    {
                        itemsToRemove.Add(o);
                    }
                }
            }

            foreach (object o in itemsToRemove)
            {
                RemoveEquivalentMenu(o);
            }

        }

        public void AddEquivalentMenu(IOBLinkableMenu newItem)
        {
            // Added even when it is the main entry, but it is hooked only when it is a different
            // object, so the main entry never gets two sets of handlers. An item added again is
            // first removed with its handlers, so it is listed and hooked once.
            RemoveEquivalentMenu((object)newItem);
            equivalentMenuItems.Add(newItem);

            if (!object.ReferenceEquals(this.mainEntry, newItem))
            {
                EquivalentMenuEventMapper eventMap = CreateEventMappings(newItem);

                if (eventHandlers.Contains(newItem))
                    eventHandlers.Remove(newItem);

                if (eventMap != null)
                {
                    eventHandlers.Add(newItem, eventMap);
                }

                // Recomputing now lets the new item count at once: with the main entry disabled
                // and not DirectlyAccessible, adding an enabled item turns the main entry on.
                UpdateEnabledState();
                UpdateAvailableState();
            }

        }

        public void AddEquivalentMenu(TaggedMenuItem newItem)
        {
            // An item added again is first removed with its handlers, so Hashtable.Add does not
            // throw on a duplicate key and the item is listed and hooked once.
            RemoveEquivalentMenu((object)newItem);
            equivalentMenuItems.Add(newItem);
            // For a TaggedMenuItem only Click, VisibleChanged, EnabledChanged and TextChanged are
            // hooked; unlike the other overload, the main entry's state is not recomputed here but
            // on the item's next enabled or visible change.
            EquivalentMenuEventMapper eventMap = CreateEventMappings(newItem);
            if (eventMap != null)
            {
                eventHandlers.Add(newItem, eventMap);
            }
        }

        /// <summary>
        /// Mirrors CreateEventMappings branch by branch, so exactly the events attached there are
        /// detached; other object types are ignored.
        /// </summary>
        private void RemoveEventMappings(EquivalentMenuEventMapper eventMap, object targetMenuEntry)
        {
            if (targetMenuEntry is IOBLinkableMenu || targetMenuEntry is TaggedMenuItem)
            {
                if (targetMenuEntry is OBMenuStripItem)
                {   
                    OBMenuStripItem entry = (OBMenuStripItem)targetMenuEntry;

                    entry.Click -= eventMap.ClickEventHandler;
                    entry.AvailableChanged -= eventMap.AvailableChangedEventHandler;
                    entry.EnabledChanged -= eventMap.EnabledChangedEventHandler;
                    entry.CheckedChanged -= eventMap.CheckedChangedEventHandler;
                    entry.ShortcutKeysChanged -= eventMap.ShortcutKeysChangedEventHandler;
                    entry.TextChanged -= eventMap.TextChangedEventHandler;
                }
                else if (targetMenuEntry is OBMenuStripSeparator)
                {
                    OBMenuStripSeparator entry = (OBMenuStripSeparator)targetMenuEntry;

                    entry.Click -= eventMap.ClickEventHandler;
                    entry.AvailableChanged -= eventMap.AvailableChangedEventHandler;
                }
                else if (targetMenuEntry is TaggedMenuItem)
                {
                    TaggedMenuItem entry = (TaggedMenuItem)targetMenuEntry;

                    entry.Click -= eventMap.ClickEventHandler;
                    entry.VisibleChanged -= eventMap.AvailableChangedEventHandler;
                    entry.EnabledChanged -= eventMap.EnabledChangedEventHandler;
                    entry.TextChanged -= eventMap.TextChangedEventHandler;
                    
                }
            }
        }

        /// <summary>
        /// Every delegate targets this link's handlers, so one link serves all its items; returns
        /// null for objects that are neither IOBLinkableMenu nor TaggedMenuItem, and for an
        /// IOBLinkableMenu of another class builds a mapper without attaching it.
        /// </summary>
        private EquivalentMenuEventMapper CreateEventMappings(object targetMenuEntry)
        {
            EquivalentMenuEventMapper eventMap = null;
            if (targetMenuEntry is IOBLinkableMenu || targetMenuEntry is TaggedMenuItem)
            {
                eventMap = new EquivalentMenuEventMapper();

                eventMap.ClickEventHandler = new EventHandler(obMenuStripItem_Click);
                eventMap.AvailableChangedEventHandler = new EventHandler(obMenuStripItem_AvailableChanged);
                eventMap.EnabledChangedEventHandler = new EventHandler(obMenuStripItem_EnabledChanged);
                eventMap.CheckedChangedEventHandler = new EventHandler(obMenuStripItem_CheckedChanged);
                eventMap.ShortcutKeysChangedEventHandler = new EventHandler(obMenuStripItem_ShortcutKeysChanged);
                eventMap.TextChangedEventHandler = new EventHandler(obMenuStripItem_TextChanged);

                if (targetMenuEntry is OBMenuStripItem)
                {
                    OBMenuStripItem ti = (OBMenuStripItem)targetMenuEntry;

                    ti.Click += eventMap.ClickEventHandler;
                    ti.AvailableChanged += eventMap.AvailableChangedEventHandler;
                    ti.EnabledChanged += eventMap.EnabledChangedEventHandler;
                    ti.CheckedChanged += eventMap.CheckedChangedEventHandler;
                    ti.ShortcutKeysChanged += eventMap.ShortcutKeysChangedEventHandler;
                    ti.TextChanged += eventMap.TextChangedEventHandler;
                }
                else if (targetMenuEntry is OBMenuStripSeparator)
                {
                    OBMenuStripSeparator ti = (OBMenuStripSeparator)targetMenuEntry;

                    // Separators report only clicks and availability.
                    ti.Click += eventMap.ClickEventHandler;
                    ti.AvailableChanged += eventMap.AvailableChangedEventHandler;

                }
                else if (targetMenuEntry is TaggedMenuItem)
                {

                    TaggedMenuItem ti = (TaggedMenuItem)targetMenuEntry;

                    ti.Click += eventMap.ClickEventHandler;
                    // TaggedMenuItem has no Available, so VisibleChanged feeds the availability
                    // handler.
                    ti.VisibleChanged += eventMap.AvailableChangedEventHandler;
                    ti.EnabledChanged += eventMap.EnabledChangedEventHandler;
                    ti.TextChanged += eventMap.TextChangedEventHandler;
                }
            }
            return eventMap;
        }

        public string GlobalMenuName
        {
            get
            {
                return this.globalMenuName;
            }
            set
            {
                this.globalMenuName = value;
            }
        }

        public ArrayList EquivalentMenuItems
        {
            get
            {
                return this.equivalentMenuItems;
            }
            // Replacing the list does not hook the new items or unhook the old ones; eventHandlers
            // keeps its entries.
            set
            {
                this.equivalentMenuItems = value;
            }
        }

        public IOBLinkableMenu MainEntry
        {
            get
            {
                return this.mainEntry;
            }
            // Replacing the main entry does not move mainEntryEventHandler: the old entry stays
            // hooked and the new one is not hooked.
            set
            {
                this.mainEntry = value;
            }
        }

        private void obMenuStripItem_EnabledChanged(System.Object sender, EventArgs e)
        {
            // Changes on the main entry itself are ignored, so only an equivalent's change
            // triggers a recompute, and only when the main entry is an OBMenuStripItem.
            if (!this.handlingEnabledChangedEvent &&
                !Object.ReferenceEquals(sender, this.mainEntry) &&
                this.mainEntry is OBMenuStripItem)
            {
                UpdateEnabledState();
            }
        }

        private void obMenuStripItem_ShortcutKeysChanged(object sender, EventArgs e)
        {
            if (!this.handlingShortcutKeysChangedEvent && !Object.ReferenceEquals(sender, this.mainEntry))
            {

                if (sender is OBMenuStripItem)
                {

                    // The key combination is copied to the main entry only, not to other
                    // equivalents; the flag is held around the write.
                    Keys s = ((OBMenuStripItem)sender).ShortcutKeys;

                    this.handlingShortcutKeysChangedEvent = true;
                    if (!Object.ReferenceEquals(sender, this.mainEntry) && this.mainEntry is OBMenuStripItem)
                    {
                        ((OBMenuStripItem)this.mainEntry).ShortcutKeys = s;
                    }


                    this.handlingShortcutKeysChangedEvent = false;

                }

            }

        }

        /// <summary>
        /// Example: main entry DirectlyAccessible and disabled, equivalents [disabled, enabled]
        /// gives false OR false OR true = true, so the main entry is enabled; with every equivalent
        /// disabled and the main entry not DirectlyAccessible the result is false. Writing Enabled
        /// raises the main entry's EnabledChanged, which the flag and the sender check both ignore.
        /// </summary>
        private void UpdateEnabledState()
        {
            if (!this.handlingEnabledChangedEvent)
            {
                this.handlingEnabledChangedEvent = true;
                if (this.mainEntry is OBMenuStripItem)
                {
                    bool enabled = false;
                    if (this.mainEntry.DirectlyAccessible == true)
                    {
                        enabled = ((OBMenuStripItem)mainEntry).Enabled;
                    }

                    foreach (object o in this.equivalentMenuItems)
                    {
                        if (o is OBMenuStripItem)
                        {
                            enabled |= ((OBMenuStripItem)o).Enabled;
                        }
                        else if (o is TaggedMenuItem)
                        {
                            enabled |= ((TaggedMenuItem)o).Enabled;
                        }

                        // OR cannot fall back once true, so the rest of the list is skipped.
                        if (enabled == true) break;
                    }

                    ((OBMenuStripItem)mainEntry).Enabled = enabled;
                }

                this.handlingEnabledChangedEvent = false;
            }
        }

        private void obMenuStripItem_AvailableChanged(System.Object sender, EventArgs e)
        {
            // Only an equivalent's change triggers a recompute; while UpdateAvailableState runs,
            // the flag makes this ignore the AvailableChanged raised by its write to the main
            // entry.
            if (!this.handlingAvailableChangedEvent)
            {

                if (!Object.ReferenceEquals(sender, this.mainEntry))
                {

                    UpdateAvailableState();

                }
                this.handlingAvailableChangedEvent = false;
            }
        }

        private void UpdateAvailableState()
        {

            // A TaggedMenuItem counts through Visible. Example: main entry not DirectlyAccessible,
            // equivalents [TaggedMenuItem with Visible false, OBMenuStripItem with Available true]
            // gives true, so the main entry is shown; if every equivalent is unavailable it is
            // hidden. Unlike the enabled state, this applies to any IOBLinkableMenu main entry.
            if (!this.handlingAvailableChangedEvent)
            {
                this.handlingAvailableChangedEvent = true;
                bool available = false;
                if (this.mainEntry.DirectlyAccessible == true)
                {
                    available = this.mainEntry.Available;
                }

                foreach (object o in this.equivalentMenuItems)
                {
                    if (o is IOBLinkableMenu)
                    {
                        available |= ((IOBLinkableMenu)o).Available;
                    }
                    else if (o is TaggedMenuItem)
                    {
                        available |= ((TaggedMenuItem)o).Visible;
                    }

                    if (available == true) break;
                }

                this.mainEntry.Available = available;

                this.handlingAvailableChangedEvent = false;
            }
        }

        private void obMenuStripItem_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.handlingCheckedChangedEvent)
            {
                // Fires for the main entry or an equivalent OBMenuStripItem, since CheckedChanged
                // is hooked only on OBMenuStripItem; the sender's value is copied to the main
                // entry and to each other OBMenuStripItem or TaggedMenuItem in the list.
                if (sender is OBMenuStripItem || sender is TaggedMenuItem)
                {
                    bool checkVal = false;

                    if (sender is OBMenuStripItem)
                        checkVal = ((OBMenuStripItem)sender).Checked;
                    else if (sender is TaggedMenuItem)
                        checkVal = ((TaggedMenuItem)sender).Checked;

                    // Setting the flag before the writes makes each CheckedChanged they raise
                    // return at once.
                    this.handlingCheckedChangedEvent = true;
                    if (!Object.ReferenceEquals(sender, this.mainEntry) && this.mainEntry is OBMenuStripItem)
                    {
                        ((OBMenuStripItem)this.mainEntry).Checked = checkVal ;
                    }

                    foreach (object o in this.equivalentMenuItems)
                    {
                        if (!Object.ReferenceEquals(o, sender))
                        {
                            if (o is OBMenuStripItem)
                            {
                                ((OBMenuStripItem)o).Checked = checkVal;
                            }
                            else if (o is TaggedMenuItem)
                            {
                                ((TaggedMenuItem)o).Checked = checkVal;
                            }
                        }
                    }

                    this.handlingCheckedChangedEvent = false;

                }
            }
        }

        private void obMenuStripItem_Click(object sender, EventArgs e)
        {
            // A click on any hooked item clicks the main entry (unless it was the sender) and each
            // other equivalent; any Click raised back into this handler by those PerformClick
            // calls is dropped by the flag, so no loop forms.
            if (!this.handlingClickEvent)
            {
                this.handlingClickEvent = true;
                if (!Object.ReferenceEquals(sender, this.mainEntry) && this.mainEntry is OBMenuStripItem)
                {
                    ((OBMenuStripItem)this.mainEntry).PerformClick();
                }

                // ToArray iterates a snapshot, so click handlers that add or remove equivalents do
                // not change the list being enumerated.
                foreach (object o in this.equivalentMenuItems.ToArray())
                {
                    if (!Object.ReferenceEquals(o, sender))
                    {
                        if (o is OBMenuStripItem)
                        {
                            ((OBMenuStripItem)o).PerformClick();
                        }
                        else if (o is TaggedMenuItem)
                        {
                            ((TaggedMenuItem)o).PerformClick();
                        }
                    }
                }

                this.handlingClickEvent = false;
            }
        }

        private void obMenuStripItem_TextChanged(object sender, EventArgs e)
        {
            if (!this.handlingTextChangedEvent)
            {
                this.handlingTextChangedEvent = true;

                // Defaults to the main entry's text and is replaced by the sender's text when the
                // sender is a menu type handled here, so a change on any hooked item becomes the
                // text of all the others.
                string strText = this.MainEntry.Text;

                if (sender is IOBLinkableMenu)
                    strText = ((IOBLinkableMenu)sender).Text;
                else if (sender is TaggedMenuItem)
                    strText = ((TaggedMenuItem)sender).Text;



                if (!Object.ReferenceEquals(sender, this.mainEntry) && this.mainEntry is OBMenuStripItem)
                {
                    ((OBMenuStripItem)this.mainEntry).Text = strText;
                }

                // Every other equivalent gets the same text, TaggedMenuItem objects included.
                foreach (object o in this.equivalentMenuItems)
                {
                    if (!Object.ReferenceEquals(o, sender))
                    {
                        if (o is OBMenuStripItem)
                        {
                            ((OBMenuStripItem)o).Text = strText;
                        }
                        else if (o is TaggedMenuItem)
                        {
                            ((TaggedMenuItem)o).Text = strText;
                        }
                    }
                }

                this.handlingTextChangedEvent = false;
            }
        }
    }

    /// <summary>
    /// Holds the six delegates that CreateEventMappings made for one item, so RemoveEventMappings
    /// detaches the same ones; which of them are actually attached depends on the item's type.
    /// </summary>
    public class EquivalentMenuEventMapper
    {
        private EventHandler clickEventHandler;
        private EventHandler availableChangedEventHandler;
        private EventHandler enabledChangedEventHandler;
        private EventHandler checkedChangedEventHandler;
        private EventHandler shortcutKeysChangedEventHandler;
        private EventHandler textChangedEventHandler;

        public EventHandler ClickEventHandler
        {
            get
            {
                return clickEventHandler;
            }
            set
            {
                clickEventHandler = value;
            }
        }

        public EventHandler AvailableChangedEventHandler
        {
            get
            {
                return availableChangedEventHandler;
            }
            set
            {
                availableChangedEventHandler = value;
            }
        }

        public EventHandler EnabledChangedEventHandler
        {
            get
            {
                return enabledChangedEventHandler;
            }
            set
            {
                enabledChangedEventHandler = value;
            }
        }

        public EventHandler CheckedChangedEventHandler
        {
            get
            {
                return checkedChangedEventHandler;
            }
            set
            {
                checkedChangedEventHandler = value;
            }
        }

        public EventHandler ShortcutKeysChangedEventHandler
        {
            get
            {
                return shortcutKeysChangedEventHandler;
            }
            set
            {
                shortcutKeysChangedEventHandler = value;
            }
        }

        public EventHandler TextChangedEventHandler
        {
            get
            {
                return textChangedEventHandler;
            }
            set
            {
                textChangedEventHandler = value;
            }
        }

    }
}
