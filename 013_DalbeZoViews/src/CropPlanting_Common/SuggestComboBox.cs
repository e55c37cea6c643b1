/*
 * Shows a floating ListBox of suggestions just under the combo box, placed on the same parent.
 * OnTextChanged rebuilds the list from the matching items. OnKeyDown routes Up, Down, Enter and
 * Escape into it, and OnLostFocus hides it. TakeSuggestion copies the chosen text back into the
 * combo and returns focus to it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DalbeZo.Views
{
	/// <summary>
	/// A combo box that, while the user types, lists the items matching the typed text in a box
	/// under it; clicking a suggestion (or Enter) takes it. FilterRule, PropertySelector and
	/// SuggestListOrderRule left null mean: the item's text contains the typed text (any case),
	/// the item's ToString(), and the items' own order.
	/// </summary>
	public class SuggestComboBox : CRComboBox
	{
		/// <summary>
		/// IntegralHeight is off so the box keeps exactly SuggestBoxHeight instead of shrinking to
		/// whole rows.
		/// </summary>
		private readonly ListBox _suggestions = new ListBox { Visible = false, IntegralHeight = false };

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Func<string, string, bool> FilterRule { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Func<object, string> PropertySelector { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Func<string, string> SuggestListOrderRule { get; set; }

		[DefaultValue(96)]
		public int SuggestBoxHeight { get; set; } = 96;

		public SuggestComboBox()
		{
			// A mouse click takes whatever item the click selected.
			_suggestions.MouseClick += (s, e) => TakeSuggestion();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// The list must share the combo's parent, because its Bounds are built from the
			// combo's Left and Bottom, which are in the parent's coordinates.
			_suggestions.Parent = Parent;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			// Text changed while the combo lacks focus, such as text set by code, hides the list
			// instead of opening it.
			if (!Focused || ReadOnly || Text.Length == 0)
			{
				_suggestions.Visible = false;
				return;
			}

			// The default filter matches anywhere in the text, in any case: typing "wheat" matches
			// "Spring Wheat".
			var filter = FilterRule ?? ((item, typed) => item.IndexOf(typed, StringComparison.CurrentCultureIgnoreCase) >= 0);
			var select = PropertySelector ?? (item => item?.ToString() ?? "");
			// Items are turned into strings before filtering, so the suggestions are strings and
			// not the original item objects.
			var matches = Items.Cast<object>().Select(select).Where(t => filter(t, Text));
			if (SuggestListOrderRule != null)
			{
				matches = matches.OrderBy(SuggestListOrderRule);
			}

			_suggestions.Items.Clear();
			_suggestions.Items.AddRange(matches.Cast<object>().ToArray());
			// For example, a combo at Left 10 and Bottom 40 with Width 200 gets a box at (10, 40)
			// sized 200 by SuggestBoxHeight.
			_suggestions.Bounds = new System.Drawing.Rectangle(Left, Bottom, Width, SuggestBoxHeight);
			_suggestions.Visible = _suggestions.Items.Count > 0;
			// BringToFront lets the box overlay the sibling controls laid out below the combo.
			_suggestions.BringToFront();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (_suggestions.Visible)
			{
				// With nothing selected (index -1), Down moves to the first suggestion; at the
				// last one it does nothing. Handled stops the combo from changing its own item.
				if (e.KeyCode == Keys.Down && _suggestions.SelectedIndex < _suggestions.Items.Count - 1)
				{
					_suggestions.SelectedIndex++;
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.Up && _suggestions.SelectedIndex > 0)
				{
					_suggestions.SelectedIndex--;
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.Enter && _suggestions.SelectedIndex >= 0)
				{
					TakeSuggestion();
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.Escape)
				{
					// Escape only hides the list and is left unhandled, so the combo still gets
					// the key.
					_suggestions.Visible = false;
				}
			}
			base.OnKeyDown(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			// When focus has moved into the list, for instance on a mouse click, the list stays
			// visible so the click can still take a suggestion.
			if (!_suggestions.Focused)
			{
				_suggestions.Visible = false;
			}
		}

		private void TakeSuggestion()
		{
			// With no suggestion selected the list just hides; otherwise the caret moves to the
			// end of the taken text.
			if (_suggestions.SelectedItem != null)
			{
				Text = _suggestions.SelectedItem.ToString();
				SelectionStart = Text.Length;
			}
			_suggestions.Visible = false;
			Focus();
		}
	}
}
