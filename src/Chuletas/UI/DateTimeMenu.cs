using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Workspace;

namespace Chuletas.UI
{
	class DateTimeMenu : KryptonContextMenu
	{
		public DateTimeMenu()
		{
			// VS in design mode doesn't support some expressions (for example with numeric indexes). This is a workaround.
			Items.Add(new KryptonContextMenuItems());
		}

		public DocumentWorkspace Workspace { get; set; }

		protected override void OnOpening(CancelEventArgs e)
		{
			base.OnOpening(e);

			// Read once so every entry shows the same moment.
			var dateTime = DateTime.Now;

			var items = new List<string> {
				dateTime.ToShortDateString(),
				dateTime.ToLongDateString(),
				dateTime.ToString("d-MMM-yy"),
				dateTime.ToString("dddd, dd MMMM, yyyy"),
				dateTime.ToString("d MMMM, yyyy"),

				dateTime.ToShortTimeString(),
				dateTime.ToLongTimeString()
			};

			var kitems = new KryptonContextMenuItem[items.Count];

			// Each handler reads the clicked item's Text rather than items[i], so every entry
			// inserts its own string. Workspace must be set before a click.
			for (int i = 0; i < items.Count; i++)
				kitems[i] = new KryptonContextMenuItem(items[i], (sender, e1) => { Workspace.CurrentEditor.InsertText(((KryptonContextMenuItem)sender).Text, false); });

			((KryptonContextMenuItems)Items[0]).Items.AddRange(kitems);
		}

		/// <summary>
		/// Emptied on close so the next opening rebuilds with the current time instead of
		/// appending.
		/// </summary>
		protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
		{
			base.OnClosed(e);
			((KryptonContextMenuItems)Items[0]).Items.Clear();
		}
	}
}
