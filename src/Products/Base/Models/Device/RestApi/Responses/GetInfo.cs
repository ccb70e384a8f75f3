/*
 * Response to the device info request. GetMessage parses the reply body into an Info message, and
 * a debug-only popup can show the body text.
 */
using System.Diagnostics;

using IxviDor.Main.Models.Views;
using IxviDor.Main.Views;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Base.Models.Device.RestApi.Responses
{
    public class GetInfo : AbstractResponse
    {
        readonly bool _showDebugPopup;

        public GetInfo(Requests.GetInfo request, AbstractResponseParser responseParser) : base(request, responseParser)
        {
        }

        public Messages.Info GetMessage()
        {
            return Messages.Info.FromString(GetStringBody());
        }

        /// <summary>
        /// Calls to this method take effect only in builds that define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        private void ShowDebugPopup(string stringBody)
        {
            if (!_showDebugPopup) return;

            // Declared before the button so the OK callback can capture it; it is assigned before
            // the popup is shown, and so before any click.
            MessagePopup popup = null;
            
            var buttons = new System.Collections.Generic.List<MessagePopupButtonItem>();
            buttons.Add(new MessagePopupButtonItem(Properties.Resources.MessagePopup_Button_OK, () =>
            {
                popup.Close();
            }));

            popup = MessagePopup.CreateInformationMessagePopup("Device Info received:", stringBody, buttons);
            popup.Show();
        }
    }
}
