using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Helpers for the input checks of masks and dialogs.</summary>
	public static class FenvitoDialogHelper
	{
		/// <summary>Validates every control inside <paramref name="container"/>; false if one refuses its input.</summary>
		public static bool ValidateAllControls(ContainerControl container)
		{
			return container.ValidateChildren();
		}

		/// <summary>
		/// Checks the fields inside a control that is no container control (a group box): each
		/// IValidatableControl checks and takes over its input; the first that refuses it gets the
		/// focus and the result is false. It walks a copy of the list, as a field's error icon is
		/// added to its parent's controls. A picker's number field is no number field: the picker
		/// refuses a number it can't load as it is left, and a number may be text (a technology's).
		/// </summary>
		public static bool ValidateAllControls(Control container)
		{
			foreach (Control c in new System.Collections.ArrayList(container.Controls))
			{
				IValidatableControl v = c as IValidatableControl;
				if (v != null && !v.ValidateAndAcceptChanges())
				{
					c.Focus();
					return false;
				}
				if (!(c is BasePicker) && !ValidateAllControls(c))
					return false;
			}
			return true;
		}
	
		/// <summary>
		/// Hooks the handler to the change events of every input field inside the control (text,
		/// check, selection, date and the program's ContentChanged).
		/// </summary>
		public static void ChangedHandlerInstallieren(Control container, System.EventHandler handler)
		{
			foreach (Control c in container.Controls)
			{
				if (c is IContentchangeableControl)
					((IContentchangeableControl)c).ContentChanged += handler;
				else if (c is TextBoxBase)
					c.TextChanged += handler;
				else if (c is CheckBox)
					((CheckBox)c).CheckedChanged += handler;
				else if (c is RadioButton)
					((RadioButton)c).CheckedChanged += handler;
				else if (c is ComboBox)
				{
					((ComboBox)c).SelectedIndexChanged += handler;
					c.TextChanged += handler;
				}
				else if (c is DateTimePicker)
					((DateTimePicker)c).ValueChanged += handler;
				else if (c is NumericUpDown)
					((NumericUpDown)c).ValueChanged += handler;
				else
				{
					System.Reflection.EventInfo ei = c.GetType().GetEvent("ContentChanged");
					if (ei != null && ei.EventHandlerType == typeof(System.EventHandler))
						ei.AddEventHandler(c, handler);
				}
				ChangedHandlerInstallieren(c, handler);
			}
		}
	
		/// <summary>Unhooks the handler from the change events ChangedHandlerInstallieren hooked it to.</summary>
		public static void ChangedHandlerDeinstallieren(Control container, System.EventHandler handler)
		{
			foreach (Control c in container.Controls)
			{
				if (c is IContentchangeableControl)
					((IContentchangeableControl)c).ContentChanged -= handler;
				else if (c is TextBoxBase)
					c.TextChanged -= handler;
				else if (c is CheckBox)
					((CheckBox)c).CheckedChanged -= handler;
				else if (c is RadioButton)
					((RadioButton)c).CheckedChanged -= handler;
				else if (c is ComboBox)
				{
					((ComboBox)c).SelectedIndexChanged -= handler;
					c.TextChanged -= handler;
				}
				else if (c is DateTimePicker)
					((DateTimePicker)c).ValueChanged -= handler;
				else if (c is NumericUpDown)
					((NumericUpDown)c).ValueChanged -= handler;
				else
				{
					System.Reflection.EventInfo ei = c.GetType().GetEvent("ContentChanged");
					if (ei != null && ei.EventHandlerType == typeof(System.EventHandler))
						ei.RemoveEventHandler(c, handler);
				}
				ChangedHandlerDeinstallieren(c, handler);
			}
		}
		/// <summary>Empties the input fields inside the control.</summary>
		public static void LeereMaskeLaden(Control container)
		{
			foreach (Control c in container.Controls)
			{
				if (c is TextBoxBase)
					c.Text = "";
				else if (c is CheckBox)
					((CheckBox)c).Checked = false;
				else if (c is ComboBox)
					((ComboBox)c).SelectedIndex = -1;
				LeereMaskeLaden(c);
			}
		}

		/// <summary>
		/// Makes the inputs inside the control editable or not; a locked one shows the reason as
		/// its tooltip.
		/// </summary>
		public static void SetEditable(Control container, bool editable, ToolTip toolTip, string grund)
		{
			foreach (Control c in container.Controls)
			{
				if (c is IProtectableControl)
					((IProtectableControl)c).Protected = !editable;
				else if (c is TextBoxBase || c is ButtonBase || c is ComboBox || c is DateTimePicker || c is NumericUpDown || c is ListView)
					c.Enabled = editable;
				if (toolTip != null)
					toolTip.SetToolTip(c, editable ? null : grund);
				if (!(c is IProtectableControl))
					SetEditable(c, editable, toolTip, grund);
			}
		}

	}
}
