// Stand-in for the phone's Silverlight classes (System.Windows and its Controls, Navigation,
// Threading and Interop namespaces) as the apps call them. The XAML compiler is not here: the
// base classes hold a plain InitializeComponent that loads no markup, and the host does the
// binding that the markup declares. A message box prints its message; the dispatcher runs what it
// is given, in order, on its own thread, which is the apps' UI thread.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows.Interop;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            Host = new SilverlightHost();
        }

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; private set; }

        public UIElement RootVisual { get; set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        protected void InitializeComponent()
        {
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public class UIElement
    {
        public object DataContext { get; set; }

        protected void InitializeComponent()
        {
        }
    }

    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            Console.WriteLine("MessageBox: " + messageBoxText);
        }
    }

    public class Deployment
    {
        private static Deployment current = new Deployment();

        public Deployment()
        {
            Dispatcher = new Dispatcher();
        }

        public static Deployment Current
        {
            get { return current; }
        }

        public Dispatcher Dispatcher { get; private set; }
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

namespace System.Windows.Threading
{
    public class Dispatcher : SynchronizationContext
    {
        private BlockingCollection<Action> actions = new BlockingCollection<Action>();

        public Dispatcher()
        {
            Thread thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (Action action in actions.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void BeginInvoke(Action a)
        {
            actions.Add(a);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            BeginInvoke(() => d(state));
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : UIElement
    {
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}
