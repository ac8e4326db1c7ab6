/*
 * Base view model over MVVM Light's ViewModelBase, with a helper that publishes keyed values on
 * the default messenger.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

namespace AppPhone3
{
    public class BaseViewModel : ViewModelBase
    {

        public BaseViewModel()
            : base()
        {

        }

        protected void BroadcastData(string key, object value)
        {
            // The key travels as the notification text, and only recipients of type App receive
            // the message.
            NotificationMessage<object> message = new NotificationMessage<object>(this, typeof(App), value, key);
            Messenger.Default.Send<NotificationMessage<object>, App>(message); 
        }

        public override void Cleanup()
        {
            // Properly end binding
            base.Cleanup();
        }

    }
}
