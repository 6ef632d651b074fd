using System;
using System.ComponentModel;

namespace Pellelor.XamarinTools.Core.ViewModels
{
	/// <summary>
	/// Base of the view models: title, state, the busy flag and change notices. Its page hands it
	/// the appearing and the back button (see Views.ViewModelPage).
	/// </summary>
	public abstract class ViewModelBase : IViewModel
	{
		bool _isLoading;

		public event PropertyChangedEventHandler PropertyChanged;

		public string Title { get; set; }

		/// <summary>
		/// True while a command runs; each change is announced.
		/// </summary>
		public bool IsLoading
		{
			get { return _isLoading; }
			set
			{
				if (_isLoading != value)
				{
					_isLoading = value;
					OnPropertyChanged("IsLoading");
				}
			}
		}

		public void SetState<T>(Action<T> action)
			where T : class, IViewModel
		{
			action(this as T);
		}

		public virtual void OnAppearing()
		{
		}

		/// <summary>
		/// True when the view model has handled the back button, so the page stays.
		/// </summary>
		public virtual bool OnBackButtonPressed()
		{
			return false;
		}

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
