/*
 * Base for the view models. Setters route through SetField, which stores a new value and raises
 * PropertyChanged only when it differs. OnUiThread queues work on the main thread for code running
 * in background tasks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        private bool _isBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsBusy
        {
            get => _isBusy;
            set => SetField(ref _isBusy, value);
        }

        public bool IsInitialized { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // An equal value returns false so callers can skip follow-up work; for example,
            // setting IsBusy to true twice raises one event.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnUiThread(Action action) => Device.BeginInvokeOnMainThread(action);
    }
}
