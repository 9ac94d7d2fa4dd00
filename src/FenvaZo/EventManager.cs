/*
 * Relays cross-promo notifications: each public method raises its matching event, and the
 * null-conditional invoke makes a raise with no subscribers do nothing. Init passes a format
 * string, click and shown pass the asset, and error passes the exception.
 */
namespace FenvaZo
{
    internal class EventManager
    {
        public delegate void InitEventHandler(string format);
        public delegate void EventHandler(AssetModel asset);
        public delegate void ErrorHandler(System.Exception message);

        public event InitEventHandler initComplete;
        public event EventHandler click;
        public event EventHandler shown;
        public event ErrorHandler error;

        public void InitComplete(string format)
        {
            initComplete?.Invoke(format);
        }

        public void ClickEvent(AssetModel asset)
        {
            click?.Invoke(asset);
        }

        public void ShownEvent(AssetModel asset)
        {
            shown?.Invoke(asset);
        }

        public void ErrorEvent(System.Exception message)
        {
            error?.Invoke(message);
        }
    }
}
