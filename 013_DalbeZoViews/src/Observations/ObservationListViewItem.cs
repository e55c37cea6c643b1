/*
 * Extends the WinForms ListViewItem with a type tag and a record ID, so code handling a list view
 * can tell what kind of observation record an item stands for. Each subclass sets ListViewItemType
 * to its own fixed string in every constructor, after the base ListViewItem constructor has run
 * with the given text or group. Each subclass also adds one Guid field that starts as Guid.Empty
 * until a caller assigns it. Code reading an item can branch on the tag or the subclass type, then
 * read that subclass's ID field.
 */
using System;
using System.Windows.Forms;

namespace DalbeZo.Views.Observations
{
    internal class ObservationListViewItem : ListViewItem
    {
        /// <summary>
        /// Stays empty on a plain ObservationListViewItem; only the subclasses fill it.
        /// </summary>
        public string ListViewItemType = "";

        public ObservationListViewItem() { }

        /// <summary>
        /// The text goes to the base ListViewItem as the item's first column.
        /// </summary>
        public ObservationListViewItem(string text) : base(text)
        {
        }

        /// <summary>
        /// Places the item in the given group when it is created.
        /// </summary>
        public ObservationListViewItem(ListViewGroup group) : base(group)
        {
        }
    }


    internal class CropHealthObservationDetailListViewItem : ObservationListViewItem
    {
        /// <summary>
        /// Guid.Empty means no crop health detail record has been assigned to the item yet.
        /// </summary>
        public Guid CropHealthObservationDetailID = Guid.Empty;

        public CropHealthObservationDetailListViewItem()
        {
            // All three constructors set the same tag, so the tag does not depend on which
            // constructor built the item.
            this.ListViewItemType = "CropHealthObservationDetail";

        }

        public CropHealthObservationDetailListViewItem(string text) : base(text)
        {
            this.ListViewItemType = "CropHealthObservationDetail";
        }

        public CropHealthObservationDetailListViewItem(ListViewGroup group) : base(group)
        {
            this.ListViewItemType = "CropHealthObservationDetail";
        }
    }

    internal class DiseaseObservationDetailListViewItem : ObservationListViewItem
    {
        /// <summary>
        /// Guid.Empty until a caller sets the disease detail record this item shows.
        /// </summary>
        public Guid DiseaseObservationDetailID = Guid.Empty;

        public DiseaseObservationDetailListViewItem()
        {
            this.ListViewItemType = "DiseaseObservationDetail";

        }

        public DiseaseObservationDetailListViewItem(string text) : base(text)
        {
            this.ListViewItemType = "DiseaseObservationDetail";
        }

        public DiseaseObservationDetailListViewItem(ListViewGroup group) : base(group)
        {
            this.ListViewItemType = "DiseaseObservationDetail";
        }
    }

    internal class InsectObservationDetailListViewItem : ObservationListViewItem
    {
        public Guid InsectObservationDetailID = Guid.Empty;

        public InsectObservationDetailListViewItem()
        {
            this.ListViewItemType = "InsectObservationDetail";
        }

        public InsectObservationDetailListViewItem(string text) : base(text)
        {
            this.ListViewItemType = "InsectObservationDetail";
        }

        public InsectObservationDetailListViewItem(ListViewGroup group) : base(group)
        {
            this.ListViewItemType = "InsectObservationDetail";
        }
    }

    internal class VolunteerRatingListViewItem : ObservationListViewItem
    {
        /// <summary>
        /// Guid.Empty until a caller sets the volunteer rating this item shows. Unlike its
        /// siblings, its tag names a rating rather than an observation detail.
        /// </summary>
        public Guid VolunteerRatingID = Guid.Empty;

        public VolunteerRatingListViewItem()
        {
            this.ListViewItemType = "VolunteerRating";
        }

        public VolunteerRatingListViewItem(string text) : base(text)
        {
            this.ListViewItemType = "VolunteerRating";
        }

        public VolunteerRatingListViewItem(ListViewGroup group) : base(group)
        {
            this.ListViewItemType = "VolunteerRating";
        }
    }

    internal class WeedObservationDetailListViewItem : ObservationListViewItem
    {
        public Guid WeedObservationDetailID = Guid.Empty;

        public WeedObservationDetailListViewItem()
        {
            this.ListViewItemType = "WeedObservationDetail";
        }

        public WeedObservationDetailListViewItem(string text) : base(text)
        {
            this.ListViewItemType = "WeedObservationDetail";
        }

        public WeedObservationDetailListViewItem(ListViewGroup group) : base(group)
        {
            this.ListViewItemType = "WeedObservationDetail";
        }
    }
}
