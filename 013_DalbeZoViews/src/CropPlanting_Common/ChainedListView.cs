using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalbeZo.CropRecordsChainedListView
{
	/// <summary>
	/// The scrolling frame around a ChainedListViewContainer: it passes the layout settings and the
	/// items on to the container, which draws the chains and sizes itself, and raises SubItemClicked
	/// when the container reports a click on a box.
	/// </summary>
	public class ChainedListView : UserControl
	{
		public delegate void SubItemClickedHandler(ChainedListViewSubItem subItem);

		public event SubItemClickedHandler SubItemClicked;

		private readonly ChainedListViewContainer container = new ChainedListViewContainer();

		public ChainedListView()
		{
			container.ParentChainedListView = this;
			container.Location = new Point(0, 0);
			// Only the setter hooks the list's changes to a repaint.
			container.Items = container.Items;
			Controls.Add(container);
			BackColor = Color.White;
		}

		public void RaiseSubItemClickedHandlerEvent(ChainedListViewSubItem subItem)
		{
			SubItemClicked?.Invoke(subItem);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BindingList<ChainedListViewItem> Items => container.Items;

		public int Spacing { get => container.Spacing; set => container.Spacing = value; }
		public Size ChainRootSize { get => container.ChainRootSize; set => container.ChainRootSize = value; }
		public Size ChainLinkSize { get => container.ChainLinkSize; set => container.ChainLinkSize = value; }
		public Color ChainRootBackColor { get => container.ChainRootBackColor; set => container.ChainRootBackColor = value; }
		public Color ChainRootSelectedColor { get => container.ChainRootSelectedColor; set => container.ChainRootSelectedColor = value; }
		public Color ChainLinkBackColor { get => container.ChainLinkBackColor; set => container.ChainLinkBackColor = value; }
		public Color ChainLinkSelectedColor { get => container.ChainLinkSelectedColor; set => container.ChainLinkSelectedColor = value; }
		public Orientation ChainOrientation { get => container.ChainOrientation; set => container.ChainOrientation = value; }

		public override void Refresh()
		{
			base.Refresh();
			container.Refresh();
		}
	}
}
