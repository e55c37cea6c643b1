/*
 * Base view model for tabbed WPF screens. It raises PropertyChanged and, in the same call,
 * ErrorsChanged, so bindings query GetErrors again, which runs the property's
 * ValidateMethodAttribute method through Validator. It holds tab state such as the header text,
 * close-button visibility and a short-lived highlight flag. On Dispose it disposes the objects
 * registered with TrackForDisposal. Several virtual members do nothing, return a fixed value or
 * throw NotImplementedException in this base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace CropRecordsWPF
{
	public class ViewModelBaseWPF : INotifyPropertyChanged, IDisposable, INotifyDataErrorInfo
    {
		private bool _subscribedToEvents;
		private bool _highlightTabHeader;

		//delegates and events
		public event PropertyChangedEventHandler PropertyChanged;

		//list of objects to dispose
		readonly List<Object> _objectsToDispose = new List<Object>();

		private Guid _sourceScreen = Guid.Empty;

		public virtual Type WPFViewType() { return null; }
		public bool SubscribedToEvents
		{
			get
			{
				return _subscribedToEvents;
			}
			set
			{
				this._subscribedToEvents = false;
			}
		}

		/// <summary>
		/// The base getter and setter throw NotImplementedException, so helpers that compare ID,
		/// such as RemoveMatchingItems, need a class that overrides it. The debugger attribute
		/// hides the throwing getter from variable windows.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public virtual Guid ID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }

		public Guid SourceScreen
		{
			get { return _sourceScreen; }
			set { _sourceScreen = value; }
		}

		public string ScreenID { get; set; }
		public bool HighlightTabHeader
		{
			get
			{
				return _highlightTabHeader;
			}
			set
			{
				_highlightTabHeader = value;
				RaisePropertyChanged("HighlightTabHeader");

				if (_highlightTabHeader)
				{
					// After about one second, a thread-pool task sets the flag back to false and
					// raises the change again, which gives a brief pulse. Setting it to true again
					// starts another task.
					System.Threading.Tasks.Task.Run(async () =>
					{
						await System.Threading.Tasks.Task.Delay(1000);
						_highlightTabHeader = false;
						RaisePropertyChanged("HighlightTabHeader");
						return;
					});
				}
			}
		}

		//constructors
		public ViewModelBaseWPF()
		{
			if (HeaderText == null)
				HeaderText = "";
		}

		//protected methods

		#region Events
		protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
		{
			// ErrorsChanged is raised only when PropertyChanged has subscribers, and then right
			// after it for the same property name.
			if (PropertyChanged != null)
			{
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				NotifyErrorsChanged(propertyName);
			}
		}

		protected bool SetProperty<T>(ref T backingField, T Value, Expression<Func<T>> propertyExpression)
		{
			if (EqualityComparer<T>.Default.Equals(backingField, Value))
				return false;

			backingField = Value;
			// The lambda's body must be a direct member access such as () => Name, and that
			// member's name becomes the notified name. Any other shape throws ArgumentException.
			RaisePropertyChanged(ExtractPropertyName(propertyExpression));

			return true;
		}

		protected bool SetProperty<T>(ref T backingField, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(backingField, value))
			{
				return false;
			}

			backingField = value;

			RaisePropertyChanged(propertyName);

			return true;
		}

		private static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
		{
			var memberExpression = propertyExpression.Body as MemberExpression;

			if (memberExpression == null)
			{
				throw new ArgumentException("Expression must be a MemberExpression.", "propertyExpression");
			}
			return memberExpression.Member.Name;
		}

		/// <summary>
		/// Unlike RaisePropertyChanged, this path does not raise ErrorsChanged.
		/// </summary>
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			if (PropertyChanged != null)
			{
                PropertyChanged(this, args);
			}
		}
		#endregion

		#region WindowFunctions
		public Window ParentWindow { get; set; }

 		public void CloseParentWindow()
		{	
			if (ParentWindow != null)
				ParentWindow.Close();
		}
		#endregion

		protected virtual void CloseTab() {}

		public class CommandHandler : ICommand
		{
			private readonly Action _action;
			private bool _canExecute;
			/// <summary>
			/// CanExecute always returns the flag fixed here. CanExecuteChanged is raised only by a
			/// derived class through OnCanExecuteChanged.
			/// </summary>
			public CommandHandler(Action action, bool canExecute)
			{
				_action = action;
				_canExecute = canExecute;
			}
			public bool CanExecute(object parameter)
			{
				return _canExecute;
			}
			public event EventHandler CanExecuteChanged;
			public void Execute(object parameter)
			{
				_action();
			}

			protected virtual void OnCanExecuteChanged()
			{
				CanExecuteChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public virtual void SubscribeEvents() 
		{ 
			this._subscribedToEvents = true;
		}
		public virtual void UnsubscribeEvents() 
		{ 
			this._subscribedToEvents = false;
		}

		public virtual void Dispose()
		{
			UnsubscribeEvents();

			DisposeTrackedObjects();
		}

		private void DisposeTrackedObjects()
		{
			if (_objectsToDispose != null)
			{
				// Items are taken from the front and removed after disposal. For an enumerable,
				// each element that is IDisposable is disposed but the collection itself is not.
				// Items that are not disposable are just dropped.
				while (_objectsToDispose.Count > 0)
				{
					if (_objectsToDispose[0] is IEnumerable)
					{
						foreach (var disposable in (_objectsToDispose[0] as IEnumerable))
						{
							(disposable as IDisposable)?.Dispose();
						}
					}
					else
					{
						(_objectsToDispose[0] as IDisposable)?.Dispose();
					}
					_objectsToDispose.RemoveAt(0);
				}
			}
		}

		public virtual bool WindowWillClose()
		{
			return true;
		}

		/// <summary>
		/// Field initializers run before the constructor, so a new view model's header is "Tab".
		/// </summary>
		string headerText = "Tab";
		public string HeaderText
		{ 
			get { return headerText; }

			set
			{ 
				headerText = value;
				RaisePropertyChanged("HeaderText");
			}
		}
		
		/// <summary>
		/// Returns the tab header, so showing the view model as text shows its header.
		/// </summary>
		public override string ToString()
		{
			return HeaderText;
		}

		bool showTabCloseButton = true;
		public bool ShowTabCloseButton 
		{
			get
			{
				return showTabCloseButton;
			}
			set
			{
				showTabCloseButton = value;
				RaisePropertyChanged("ShowTabCloseButton");
			}		
		}

		#region Refresh Functions
		public virtual void Refresh()
		{
			throw new NotImplementedException();
		}

		public virtual void RefreshChildTabbedViews() { }

		protected virtual void RefreshTabbedViews<T>(BindingList<T> viewModelList)
			where T: ViewModelBaseWPF
		{
		}
		#endregion

		/// <summary>
		/// The base version ignores the action and does not run it.
		/// </summary>
		public virtual void RunOnUIThread(Action action)
        { 
        }

		#region Track for Disposal
		/// <summary>
		/// Call this function to indicate that a newly created
		/// IDisposable object needs to disposed when the ViewModel
		/// object is disposed.  This prevents memory leaks such as
		/// ViewModels with events that are never unsubscribed.
		/// 
		/// This is especially prevalent with child viewModels where
		/// the parent needs to be notified of events like HeaderText/
		/// Commit/Cancel status changes
		/// </summary>
		/// <param name="objectToDispose"></param>
		protected void TrackForDisposal(object objectToDispose)
		{
			_objectsToDispose.Add(objectToDispose);
		}
		#endregion

		public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

		public bool HasErrors
		{
			// Each read runs every ValidateMethodAttribute method on the object through
			// reflection, and it is true when any of them returns a message.
			get { return Validator.ValidateAllProperties(this).Any(); }
		}

		public IEnumerable GetErrors(string propertyName)
		{
			// A null or blank name asks for object-level errors, which return null here, so only
			// per-property errors are reported.
			if (string.IsNullOrWhiteSpace(propertyName)) { return null; }

			var error = Validator.ValidateProperty(this, propertyName);

			if (string.IsNullOrEmpty(error))
				return null;

			return new List<string> { error };
		}

		protected void NotifyErrorsChanged(string propertyName)
		{
			if (ErrorsChanged != null)
			{
				ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
			}
		}
	}
}
