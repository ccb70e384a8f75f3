/*
 * Runs the device section of the ESign product: it looks for a device every three seconds, spins
 * the refresh icon while a device info request runs, and offers links for configurations, the
 * manual, legal notice, support mail and software or firmware update checks. The timer, the
 * refresh button, Activate and the reconnect after a firmware upload all go through ConnectDevice.
 * Its _isConnectDeviceActive flag lets only one GetInfo request run at a time. The receiver's
 * finish action clears that flag and records whether a device answered. Update checks fetch on
 * worker threads and marshal every popup and label access back to the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using IxviDor.Main.Extensions;
using IxviDor.Main.Models;
using IxviDor.Main.Models.Update;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.ViewModels.Sections;
using IxviDor.Products.ESign.Models.Device;
using IxviDor.Products.ESign.Models.Device.RestApi;
using IxviDor.Products.ESign.Models.Device.RestApi.Requests;
using IxviDor.Products.ESign.Models.Update;
using IxviDor.Products.ESign.Views.Items;
using IxviDor.Products.ESign.ViewModels.Sections.Device.RestApiResponseReceiver;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.ESign.Views.Sections.Device
{
    public partial class Base : AbstractSection, IDisposable
    {
        /// <summary>
        /// Handed to GetInfoReceiver in ConnectDevice together with the title labels, simulator and
        /// firmware button.
        /// </summary>
        private readonly RightIconLink _loadFromDeviceButton;
        private readonly RightIconLink _updateFirmwareButton;
        private readonly RightIconLink _uploadFirmwareButton;

        /* buttons */
        private readonly RightIconLink _newConfigurationButton;
        private readonly RightIconLink _openFileButton;
        private readonly RightIconLink _openManualButton;

        /// <summary>
        /// Set as RefreshButton's render transform; ConnectDevice animates its Angle, and the same
        /// transform is handed to GetInfoReceiver.
        /// </summary>
        private readonly RotateTransform _rotateTransform;
        /// <summary>
        /// One full turn per second, repeated forever; nothing in this class stops it, so the spin
        /// continues until the transform's animation is replaced or cleared elsewhere.
        /// </summary>
        private readonly DoubleAnimation _rotateAnimation;
        /// <summary>
        /// A DispatcherTimer ticks on the UI thread, so ticks and the other callers of
        /// ConnectDevice never run concurrently.
        /// </summary>
        private readonly DispatcherTimer _connectTimer;
        private readonly Simulator _simulator;

        /// <summary>
        /// Set when a GetInfo request is sent and cleared only by the receiver's finish action;
        /// while set, every ConnectDevice call returns without sending anything.
        /// </summary>
        private bool _isConnectDeviceActive = false;
        /// <summary>
        /// Last connection result from the finish action; while true, timer ticks do nothing, but
        /// the refresh button and the post-upload reconnect still call ConnectDevice directly.
        /// </summary>
        private bool _isConnected = false;

        public Base()
        {
            // Must run first, because the named elements used below are created by it.
            InitializeComponent();

            _rotateTransform = new RotateTransform();
            _rotateAnimation = new DoubleAnimation
            {
                From = 0,
                To = 360,
                Duration = TimeSpan.FromSeconds(1),
                RepeatBehavior = RepeatBehavior.Forever
            };

            _connectTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(3)
            };
            _connectTimer.Tick += ConnectTimer_OnTick;
            // Polling starts at construction, before Activate is ever called.
            _connectTimer.Start();

            // Initial placeholder values; these same labels are passed to GetInfoReceiver in
            // ConnectDevice.
            SectionDeviceTitle.Content = Properties.Resources.Device_Title_NoDeviceConnected;
            SectionSubtitle.Content = string.Format(Properties.Resources.Device_ArtNr_Prefix, "-");
            // The firmware update check reads this content back as the current version, so "-" is
            // what gets compared when no device info has arrived yet.
            FirmwareVersionLabel.Content = "-";

            // The same instance is given to GetInfoReceiver on every connect attempt.
            _simulator = new Simulator(null, true, true);
            SimulatorContent.Content = _simulator;

            _newConfigurationButton = new RightIconLink(Properties.Resources.LinkNewConfiguration,
                (ImageSource)Application.Current.FindResource("IconNewActive"), null);
            _newConfigurationButton.Click += NewConfigurationButton_OnClick;
            BoxConfigurationStackPanel.Children.Add(_newConfigurationButton);
            // Children.Add order is display order, so the template link sits directly under the
            // new configuration link.
            BoxConfigurationStackPanel.Children.Add(IconLinkFactory.CreateNewFromTemplateLink());

            _loadFromDeviceButton = new RightIconLink(Properties.Resources.LinkEditConfiguration,
                (ImageSource)Application.Current.FindResource("IconConfigurationActive"), null);
            _loadFromDeviceButton.Click += LoadFromDeviceButton_Click;
            BoxConfigurationStackPanel.Children.Add(_loadFromDeviceButton);

            _openFileButton = IconLinkFactory.CreateOpenFileIconLink();
            _openFileButton.Click += OpenFileButton_OnClick;
            BoxConfigurationStackPanel.Children.Add(_openFileButton);

            _openManualButton = IconLinkFactory.CreateOpenManualIconLink();
            _openManualButton.Click += OpenManualButton_OnClick;
            BoxDeviceInformationStackPanel.Children.Add(_openManualButton);
            RightIconLink legalNoticeButton =
                IconLinkFactory.CreateTextOnly(Properties.Resources.SectionDevice_LinkLegalNotice);
            legalNoticeButton.Click += LegalNoticeButton_OnClick;
            BoxDeviceInformationStackPanel.Children.Add(legalNoticeButton);

            _updateFirmwareButton = IconLinkFactory.CreateTextOnly(Properties.Resources.FirmwareUpdate_Button);
            _updateFirmwareButton.Click += FirmwareUpdateButton_OnClick;
            BoxFirmwareStackPanel.Children.Add(_updateFirmwareButton);
            
            RightIconLink supportIconLink =
                IconLinkFactory.CreateTextOnly("support@vendor.example");
            supportIconLink.Click += SupportButton_OnClick;
            // Inserted at index 0 so it appears before any children the panel already has from
            // XAML; clicking opens a mailto built from the resource address.
            BoxSupportStackPanel.Children.Insert(0, supportIconLink);

            RefreshButtonImage.Source = (ImageSource)Application.Current.FindResource("IconRefreshActive");
            RefreshButton.RenderTransform = _rotateTransform;
            // RenderTransformOrigin is relative to the button size, so the spin pivots near its
            // middle.
            RefreshButton.RenderTransformOrigin = new System.Windows.Point(0.485, 0.52);
            RefreshButton.Click += RefreshButton_OnClick;

            // The software update check later casts this label's content back to a string as the
            // current version.
            string currentSoftwareVersion = VersionInfo.GetVersion();
            ThisSoftwareVersionLabel.Content = currentSoftwareVersion;
            RightIconLink softwareUpdateIconLink =
                IconLinkFactory.CreateTextOnly(Properties.Resources.ConfiguratorUpdate_Button);
            softwareUpdateIconLink.Click += SoftwareUpdateButton_OnClick;
            BoxThisSoftwareStackPanel.Children.Add(softwareUpdateIconLink);
        }

        private void ConnectTimer_OnTick(object? sender, EventArgs e)
        {
            ConnectDeviceFromTimer();
        }

        private void ConnectDeviceFromTimer()
        {
            // Timer polls only while disconnected and when either no product is active or ESign
            // is; a null ActiveProduct still polls.
            if (_isConnected || (Section.GetInstance().ActiveProduct != null &&
                Section.GetInstance().ActiveProduct != Section.PRODUCT_ESIGN))
            {
                return;
            }

            this.ConnectDevice();
        }

        private void SoftwareUpdateButton_OnClick(object sender, RoutedEventArgs args)
        {
            // The indicator is shown on the UI thread before the worker starts; every exit path
            // below hides it before showing a popup.
            Section.GetInstance().ShowLoadIndicator(Properties.Resources.FirmwareUpdate_Progress_DownloadingFirmware);

            Task.Run(() =>
            {
                SoftwareUpdater updater = new SoftwareUpdater();
                // Blocking on Result here ties up only the worker thread, not the UI.
                Response response = updater.GetResponse().Result;

                // Label reads and popups need the UI thread, so the rest of the check is marshaled
                // there.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (response.error is not null)
                    {
                        Section.GetInstance().HideLoadIndicator();
                        MessagePopup
                            .CreateErrorMessagePopup(Properties.Resources.ConfiguratorUpdate_SuccessNoNewVersionAvailableTitle, response.error)
                            .Show();
                        return;
                    }

                    String currentVersion = (String)ThisSoftwareVersionLabel.Content;
                    try
                    {
                        // The comparison is inside try because it can throw, for example on a
                        // label text that does not parse as a version, which leads to the
                        // parse-error popup.
                        if (!updater.IsNewVersionAvailable(response, currentVersion))
                        {
                            Section.GetInstance().HideLoadIndicator();
                            MessagePopup
                                .CreateInformationMessagePopup(Properties.Resources.ConfiguratorUpdate_SuccessNoNewVersionAvailableTitle, "")
                                .Show();
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        Section.GetInstance().HideLoadIndicator();
                        MessagePopup
                            .CreateErrorMessagePopup(Properties.Resources.ConfiguratorUpdate_SuccessNoNewVersionAvailableTitle, Properties.Resources.Update_Error_FailedToParseCurrentVersionString)
                            .Show();
                        return;
                    }

                    // Declared before the buttons so their lambdas capture the variable; it is
                    // assigned below before the popup is shown, so it is set by the time any
                    // button is clicked.
                    MessagePopup? messagePopup = null;
                    List<MessagePopupButtonItem> buttons = new List<MessagePopupButtonItem>();
                    buttons.Add(new MessagePopupButtonItem(Properties.Resources.ConfiguratorUpdate_SuccessOpenLinkButton, () =>
                    {
                        // UseShellExecute makes the operating system open the returned URL with
                        // its default handler.
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = response.url, UseShellExecute = true });
                        messagePopup!.Close();
                    }));
                    buttons.Add(new MessagePopupButtonItem(Properties.Resources.ConfiguratorUpdate_ButtonClose, () =>
                    {
                        messagePopup!.Close();
                    }));
                    Section.GetInstance().HideLoadIndicator();
                    messagePopup = MessagePopup.CreateInformationMessagePopup(
                        Properties.Resources.ConfiguratorUpdate_SuccessTitle,
                        "",
                        buttons
                    );
                    messagePopup.Show();
                });
            });
        }

        private void RefreshButton_OnClick(object sender, RoutedEventArgs e)
        {
            this.ConnectDevice();
        }

        private static void SupportButton_OnClick(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = "mailto:" + Properties.Resources.SectionDevice_Support_MailAddress, UseShellExecute = true });
        }

        private void FirmwareUpdateButton_OnClick(object sender, RoutedEventArgs args)
        {
            // The whole check, including showing the load indicator, starts on a worker thread.
            Task.Run(() =>
            {
                Section.GetInstance().ShowLoadIndicator(Properties.Resources.FirmwareUpdate_Progress_DownloadingFirmware);

                FirmwareUpdater updater = new FirmwareUpdater();
                Response response = updater.GetResponse().Result;

                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (response.error is not null)
                    {
                        Section.GetInstance().HideLoadIndicator();
                        MessagePopup
                            .CreateErrorMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, Properties.Resources.FirmwareUpdate_Message_thereIsNoNewFirmware_Text + ":\n" + response.error)
                            .Show();
                        return;
                    }

                    // Holds "-" or whatever GetInfoReceiver last wrote, or the version set after
                    // an upload.
                    String currentVersion = (String)FirmwareVersionLabel.Content;
                    try
                    {
                        if (!updater.IsNewVersionAvailable(response, currentVersion))
                        {
                            Section.GetInstance().HideLoadIndicator();
                            MessagePopup
                                .CreateInformationMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, Properties.Resources.FirmwareUpdate_Message_thereIsNoNewFirmware_Text)
                                .Show();
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        Section.GetInstance().HideLoadIndicator();
                        MessagePopup
                            .CreateErrorMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, Properties.Resources.FirmwareUpdate_Message_thereIsNoNewFirmware_Text + ":\n" + Properties.Resources.Update_Error_FailedToParseCurrentVersionString)
                            .Show();
                        return;
                    }

                    // The binary download runs on another worker so the UI thread stays free while
                    // it blocks on Result.
                    Task.Run(() =>
                    {
                        byte[] data = new IxviDor.Products.Base.Models.Update.BinaryHttpClient().FetchFrom(response.url).Result;
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            Section.GetInstance().HideLoadIndicator();
                            // A null result from FetchFrom is treated as a missing file, and the
                            // update stops with an error popup.
                            if (data == null)
                            {
                                MessagePopup
                                    .CreateErrorMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, Properties.Resources.FirmwareUpdate_Message_thereIsNoNewFirmware_Text + ":\n" + Properties.Resources.Update_Error_FileNotFound)
                                    .Show();
                                return;
                            }

                            MessagePopup? messagePopup = null;
                            List<MessagePopupButtonItem> buttons = new List<MessagePopupButtonItem>();
                            buttons.Add(new MessagePopupButtonItem(Properties.Resources.FirmwareUpdate_ButtonLoad, () =>
                            {
                                // latestVersion is asserted non-null; StartFirmwareUpload writes
                                // it into the firmware label once the reset callback fires.
                                this.StartFirmwareUpload(data, response.latestVersion!);
                                messagePopup!.Close();
                            }));
                            buttons.Add(new MessagePopupButtonItem(Properties.Resources.FirmwareUpdate_ButtonCancel, () =>
                            {
                                messagePopup!.Close();
                            }));
                            messagePopup = MessagePopup.CreateInformationMessagePopup(
                                Properties.Resources.FirmwareUpdate_Message_Title,
                                Properties.Resources.FirmwareUpdate_Message_UpdateIsAvailable,
                                buttons
                            );
                            messagePopup.Show();
                        });
                    });
                });
            });
        }

        private static void LegalNoticeButton_OnClick(object sender, RoutedEventArgs args)
        {
            // Looks up the legal notice section held by the section singleton and switches to it.
            Main.Models.Views.Section section = Section.GetInstance().SectionLegalNotice;
            Section.GetInstance().Activate(section);
        }

        private static void LoadFromDeviceButton_Click(object sender, RoutedEventArgs e)
        {
            // Shows the transmission indicator, then sends a GetConfig request whose reply goes to
            // GetConfigConfigurator.
            Section.GetInstance().ShowLoadIndicator(IxviDor.Properties.Resources.LoadIndicator_DeviceTransmissionInProgress);

            GetConfigConfigurator handler = new GetConfigConfigurator();
            Connector.Instance.Execute(new GetConfig(handler));
        }

        private static void NewConfigurationButton_OnClick(object sender, RoutedEventArgs args)
        {
            Section.GetInstance().Activate(Section.GetInstance().GetNewFileSection());
        }

        private static void OpenFileButton_OnClick(object sender, RoutedEventArgs args)
        {
            LinkActionBuilder.GetOpenFileDialogAction().Invoke();
        }

        private static void OpenManualButton_OnClick(object sender, RoutedEventArgs args)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = Properties.Resources.SectionDevice_Manual_Link, UseShellExecute = true });
        }

        public override AbstractSection DuplicateStateful()
        {
            // Builds a fresh instance with its own timer, placeholder labels and cleared
            // connection flags; no state of this instance is carried over.
            return new Base();
        }

        /// <summary>
        /// Called when a duplicate replaces this section, so the replaced one stops polling the
        /// device.
        /// </summary>
        public void Dispose()
        {
            _connectTimer.Stop();
        }

        public override void Activate(ViewContext context)
        {
            base.Activate(context);
            ActivateTitle(context);
            // Activation triggers a connect attempt only when the connector reports itself as not
            // initialized; otherwise the timer handles it.
            if (!Connector.Instance.IsInitialized())
            {
                ConnectDevice();
            }
        }

        private static void ActivateTitle(ViewContext context)
        {
            // The title label belongs to the surrounding section context, and its content is set
            // through InvokeOnMainThread.
            Label title = context.SectionContext.GetTitle();
            title.InvokeOnMainThread(() =>
            {
                title.Content = Properties.Resources.SectionDevice_Title;
            });
        }

        public void ConnectDevice()
        {
            // Re-entry guard: refresh clicks or timer ticks during a pending request are ignored
            // instead of queuing more GetInfo requests.
            if (_isConnectDeviceActive)
            {
                return;
            }

            _isConnectDeviceActive = true;

            // Dispatcher.Invoke runs inline when already on the UI thread and marshals otherwise,
            // so the animation starts correctly from any caller.
            Application.Current.Dispatcher.Invoke(() =>
            {
                _rotateTransform.BeginAnimation(RotateTransform.AngleProperty, _rotateAnimation);
            });

            GetInfoReceiver handler = new GetInfoReceiver(SectionDeviceTitle, SectionSubtitle, _simulator,
                FirmwareVersionLabel,
                _loadFromDeviceButton, _updateFirmwareButton, _rotateTransform, _uploadFirmwareButton);
            // Until this action runs, the guard stays set and every later ConnectDevice call
            // returns at once; isConnected becomes the state that gates the timer.
            handler.AddFinishAction(isConnected =>
            {
                _isConnectDeviceActive = false;
                _isConnected = isConnected;
            });

            // The request goes through the shared Connector singleton; the response is handled by
            // the receiver built above.
            Connector.Instance.Execute(new GetInfo(handler));
        }

        private void StartFirmwareUpload(byte[] data, string version)
        {
            // The receiver is given the firmware bytes and a callback that updates the version
            // label and schedules a reconnect.
            StartFirmwareSystemResetReceiver handler = new StartFirmwareSystemResetReceiver(data, () =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    this.FirmwareVersionLabel.Content = version;
                    // The reconnect runs on the UI thread, like the timer's, so the two cannot
                    // both pass the active check.
                    Task.Delay(3000).ContinueWith(task =>
                    {
                        // Runs three seconds after the callback; if an earlier request still holds
                        // the active flag, this call does nothing.
                        ConnectDevice();
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                });
            });

            // The upload begins with a system reset request of type TO_BOOTLOADER_DRIVE, handled
            // by the receiver created above.
            Connector.Instance.Execute(new PutSystemReset(handler, SystemResetTypes.TO_BOOTLOADER_DRIVE));
        }
    }
}
