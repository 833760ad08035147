// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the Pocket PC soft keyboard (a device
// this host has not): it keeps Enabled and raises EnabledChanged when the value changes.
using System;
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : Component
	{
		private bool enabled;

		public event EventHandler EnabledChanged;

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				if (enabled == value)
					return;
				enabled = value;
				if (EnabledChanged != null)
					EnabledChanged(this, EventArgs.Empty);
			}
		}
	}
}
