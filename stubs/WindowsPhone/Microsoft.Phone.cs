// Stand-in for the phone's Microsoft.Phone library: only the types and members that the app calls.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : Frame
    {
    }

    public class PhoneApplicationPage : FrameworkElement
    {
        protected void InitializeComponent()
        {
            Xaml.InitializeComponent(this);
        }
    }
}

namespace Microsoft.Phone.Shell
{
    /// <summary>
    /// The phone raises these events; here the start (PhoneHost) and the tests raise them.
    /// </summary>
    public class PhoneApplicationService
    {
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        public void RaiseLaunching()
        {
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        public void RaiseClosing()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Phone.Tasks
{
    public class MarketplaceDetailTask
    {
        public void Show()
        {
            Console.WriteLine("Marketplace: the app's page opens");
        }
    }
}

namespace Microsoft.Phone.Marketplace
{
    /// <summary>
    /// The app is never bought here: it always runs as a trial.
    /// </summary>
    public class LicenseInformation
    {
        public bool IsTrial()
        {
            return true;
        }
    }
}
