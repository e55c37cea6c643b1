/*
 * Pairs a display label with the typed value it stands for; both are set once in the constructor
 * and are read-only after that.
 */
namespace RenraTec.Class
{
    public class DisplayableValue<T>
    {
        #region Public Constructors

        public DisplayableValue(string displayName, T value)
        {
            DisplayName = displayName;
            Value = value;
        }

        #endregion Public Constructors

        #region Public Properties

        public string DisplayName { get; }
        public T Value { get; }

        #endregion Public Properties
    }
}
