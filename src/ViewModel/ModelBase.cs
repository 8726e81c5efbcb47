/*
 * Base for view models: it raises PropertyChanged by name for bindings and reports when it runs
 * without a real app.
 */
using System;
using System.ComponentModel;
using System.Windows;
using PriroFen.Mobile.Utility;
using System.Resources;

namespace Converter.ViewModel
{
    public class ModelBase : INotifyPropertyChanged
    {
        public bool IsDesignTime
        {
            get
            {
                // True when no Application exists or the current one is exactly the base
                // Application type rather than a subclass.
                return (Application.Current == null) || Application.Current.GetType() == typeof(Application);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));

        }
    }
}
