/*
 * Common view-model base that can publish a keyed value to App recipients through MVVM Light's
 * default messenger.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

namespace AppPhone1
{
    public class BaseViewModel : ViewModelBase
    {
        public BaseViewModel()
        {

        }

        /// <summary>
        /// Only recipients of type App receive the message, and key becomes its notification text.
        /// </summary>
        protected void BroadcastData(string key, object value)
        {
            var msg = new NotificationMessage<object>(this, typeof(App), value, key);
            Messenger.Default.Send<NotificationMessage<object>, App>(msg);
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
