/*
 * Extension method that sets a list box's client height to the first item's height times the item
 * count (5 items of 13 pixels give 65), or 10 pixels when empty.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace DalbeZo
{
     public static class ListBoxHelper
    {
        public static void ResizeListBoxToFit(this ListBox listbox)
        {
            if (listbox.Items.Count > 0)
            {
                listbox.ClientSize = new Size(listbox.Width, listbox.GetItemRectangle(0).Height * listbox.Items.Count);

            }
            else
            {
                listbox.ClientSize = new Size(listbox.Width, 10);
            }
        }
    }
}
