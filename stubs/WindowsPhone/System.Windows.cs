// Stand-in for the phone's Silverlight runtime (System.Windows): only the types and members that the app calls.
// Nothing is drawn: message boxes go to the console, and the XAML is read only as far as Xaml.cs says.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Interop;
using System.Windows.Navigation;
using Microsoft.Phone;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            Host = new SilverlightHost();
            // The phone's theme resources: here always the dark theme.
            Resources = new ResourceDictionary();
            Resources["PhoneDarkThemeVisibility"] = Visibility.Visible;
            ApplicationLifetimeObjects = new List<object>();
        }

        public static Application Current { get; private set; }
        public SilverlightHost Host { get; private set; }
        public ResourceDictionary Resources { get; private set; }
        public IList ApplicationLifetimeObjects { get; private set; }
        public UIElement RootVisual { get; set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        protected void InitializeComponent()
        {
            Xaml.InitializeComponent(this);
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        None,
        OK,
        Cancel
    }

    /// <summary>
    /// Prints the message; an OKCancel box reads its answer from standard input: "ok" is OK, anything else Cancel.
    /// One box at a time, as on the phone.
    /// </summary>
    public static class MessageBox
    {
        private static readonly object aperto = new object();

        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, "", MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            lock (aperto)
            {
                Console.WriteLine("MessageBox: " + (caption + " " + messageBoxText).Trim());
                if (button == MessageBoxButton.OK)
                    return MessageBoxResult.OK;

                Console.WriteLine("MessageBox: answer ok or cancel");
                string risposta = Console.ReadLine();
                return risposta != null && risposta.Trim() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
            }
        }
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        public object DataContext { get; set; }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public SilverlightHost()
        {
            Settings = new Settings();
        }

        public Settings Settings { get; private set; }
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Frame : FrameworkElement
    {
        public object Content { get; set; }

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Opens the .xaml at the uri's path in the app's folder, creates its x:Class and shows it.
        /// </summary>
        public bool Navigate(Uri source)
        {
            string file = Xaml.File(source.OriginalString);
            if (!System.IO.File.Exists(file))
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs());
                return false;
            }

            Content = Xaml.Create(file);
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs(Content));
            return true;
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content)
        {
            Content = content;
        }

        public object Content { get; private set; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
    }
}
