using System;
using System.ComponentModel;

namespace Pellelor.XamarinTools.Core.ViewModels
{
	/// <summary>
	/// A marker interface used to identify viewmodels.
	/// </summary>
	public interface IViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Page title text shown for the view model.
		/// </summary>
		string Title { get; set; }

		/// <summary>
		/// Sets the state of the viewmodel.
		/// </summary>
		/// <typeparam name="T">A viewmodel type.</typeparam>
		/// <param name="action">An action to invoke in order to set state.</param>
		void SetState<T> (Action<T> action)
            where T : class, IViewModel;
	}
}
