/*
 * Base for view models that raise PropertyChanged; setters call SetProperty with a lambda that
 * names the property, such as () => Title, and the event fires only when the value changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace CropRecordsPCL
{
    public class ViewModelBase_Lite : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns whether the value changed; the field is assigned before the name is extracted,
        /// so an expression that is not a member access throws after the new value is already
        /// stored.
        /// </summary>
        protected bool SetProperty<T>(ref T backingField, T Value, Expression<Func<T>> propertyExpression)
        {
            var different = !EqualityComparer<T>.Default.Equals(backingField, Value);
            if (different)
            {
                backingField = Value;
                RaisePropertyChanged(ExtractPropertyName(propertyExpression));
            }

            return different;
        }

        private static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (!(propertyExpression.Body is MemberExpression memberExpression))
                throw new ArgumentException("Expression must be a MemberExpression.",
                    nameof(propertyExpression));

            return memberExpression.Member.Name;
        }


        /// <summary>
        /// These overridable raisers are separate from RaisePropertyChanged, so overriding them
        /// does not change the notifications that SetProperty sends.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(this, args);
        }


        /// <summary>
        /// Does nothing here; because it is virtual, derived classes can override it.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
