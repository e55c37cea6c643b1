/*
 * Holds a piece of text and a Guid, raises a change notification each time either one is set, and
 * compares instances by their text.
 */
using System;

namespace CropRecordsWPF;
    public class UnLinkedComboBoxTextAndIDViewModel : ViewModelBaseWPF, IComparable<UnLinkedComboBoxTextAndIDViewModel>
    {
        #region Fields (1)

        private Guid id;
    private string _text;

        #endregion Fields

        #region Properties (2)
        /// <summary>
        /// Overrides ID from ViewModelBaseWPF. The setter raises PropertyChanged even when the
        /// value is unchanged.
        /// </summary>
        public override Guid ID
        {
            get { return id; }
            set
            {
                id = value;
                RaisePropertyChanged(nameof(ID));
            }
        }
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                RaisePropertyChanged(nameof(Text));
            }
        }

        #endregion Properties

        #region Constructors (1)

        public UnLinkedComboBoxTextAndIDViewModel(string text, Guid id)
        {       
        // Going through the properties means construction raises notifications too: Text first,
        // then ID.
        Text = text;
        ID = id;
        }



        #endregion Constructors

        #region Methods (1)

        public void SetTextAndID(string text, Guid id)
        {
        // Text is set before ID, so listeners see two separate notifications in that order.
        Text = text;
        ID = id;
        }

        #endregion Methods
        public int CompareTo(UnLinkedComboBoxTextAndIDViewModel other)
        {

            // string.CompareTo is culture-sensitive. A null _text or a null other throws
            // NullReferenceException, while a null other.Text returns 1, so this instance sorts
            // after it.
            return this._text.CompareTo(other.Text);
        }
    }
