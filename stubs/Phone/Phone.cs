// Stand-in for the Windows Phone classes (Microsoft.Phone.Controls, Microsoft.Phone.Shell) as the
// apps call them: a frame that the host navigates, and the application service with its
// lifetime event arguments.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : UIElement
    {
        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public void Navigate(Uri source)
        {
            if (Navigated != null) Navigated(this, new NavigationEventArgs());
        }
    }

    public class PhoneApplicationPage : UserControl
    {
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class PhoneApplicationService
    {
        private static PhoneApplicationService current = new PhoneApplicationService();

        public static PhoneApplicationService Current
        {
            get { return current; }
        }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }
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
