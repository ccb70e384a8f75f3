/*
 * Shows the connected device's details and the actions around it, with link buttons built in code
 * and put into the XAML panels. A three-second timer, the refresh button and Activate all lead to
 * ConnectDevice, which sends a GetInfo request and spins the refresh icon until the receiver's
 * finish action reports the connection state. The software and firmware update checks fetch on
 * worker tasks and return to the dispatcher to show popups. A firmware upload chains the upload,
 * update and reset requests, then reconnects. The flags _isConnectDeviceActive, _isConnected and
 * _isDisposed decide whether a timer tick or connect call does any work, and Dispose stops the
 * timer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using IxviDor.Main.Models;
using IxviDor.Main.Models.Update;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Update;
using IxviDor.Products.Base.ViewModels.Sections;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators;
using IxviDor.Products.Mc55Touch.Models.Device;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi.Requests;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi.RequestBundles;
using IxviDor.Products.Mc55Touch.Models.Update;
using IxviDor.Products.Mc55Touch.ViewModels.Sections.Device.RestApiResponseReceiver;
using IxviDor.Products.Mc55Touch.Views.Items;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;

namespace IxviDor.Products.Mc55Touch.Views.Sections.Device
{
	public partial class Base : AbstractSection, IDisposable
	{
		private readonly RightIconLink _newConfigurationButton;
		private readonly RightIconLink _loadFromDeviceButton;
		private readonly RightIconLink _updateFirmwareButton;
		private readonly RightIconLink _uploadFirmwareButton;
		private readonly RightIconLink _openFileButton;
		private readonly RightIconLink _openManualButton;
		/// <summary>
		/// Handed to GetInfoReceiver and used as the refresh button's render transform, so the spin
		/// set up in ConnectDevice is visible on that button.
		/// </summary>
		private readonly RotateTransform _rotateTransform;
		/// <summary>
		/// Turns 0 to 360 degrees once per second with RepeatBehavior.Forever, so it keeps spinning
		/// until something replaces or stops the animation on the transform.
		/// </summary>
		private readonly DoubleAnimation _rotateAnimation;
		private readonly DispatcherTimer _connectTimer;
		/// <summary>
		/// Set true when ConnectDevice starts and cleared only by the GetInfoReceiver finish
		/// action, so clicks and ticks that arrive while a request is in flight do nothing.
		/// </summary>
		private bool _isConnectDeviceActive;
		/// <summary>
		/// Written by the same finish action; while it is true, timer ticks skip connecting, but
		/// the refresh button and Activate do not check it.
		/// </summary>
		private bool _isConnected;
		/// <summary>
		/// Created in the constructor, passed to GetInfoReceiver on every connect, then disposed
		/// and set to null in Dispose.
		/// </summary>
		private Simulator? _simulator;
		private bool _isDisposed;
		
		public Base()
		{
			// Must run first because every named element used below is created by the XAML.
			InitializeComponent();

			this._rotateTransform = new RotateTransform();
			this._rotateAnimation = new DoubleAnimation
			{
				From = 0,
				To = 360,
				Duration = TimeSpan.FromSeconds(1),
				RepeatBehavior = RepeatBehavior.Forever,
			};

			// Auto-connect timer: polls for device every 3 seconds.
			this._connectTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };
			this._connectTimer.Tick += this.ConnectTimer_OnTick;
			// Started right away and runs for the whole life of the view until Dispose stops it.
			this._connectTimer.Start();

			// Placeholder text until a GetInfo response fills these labels. The firmware update
			// check later reads FirmwareVersionLabel as its current version, so "-" is what gets
			// compared when no device has answered.
			this.SectionDeviceTitle.Content = Properties.Resources.Device_Title_NoDeviceConnected;
			this.SectionSubtitle.Content = string.Format(Properties.Resources.Device_ArtNr_Prefix, "-");
			this.FirmwareVersionLabel.Content = "-";

			this._simulator = new Simulator(null);
			this.SimulatorContent.Content = this._simulator;

		// Each Add appends, so the links show in the order they are added here.
		this._newConfigurationButton = new RightIconLink(
			Properties.Resources.LinkNewConfiguration,
			(ImageSource)Application.Current.FindResource("IconNewActive"),
			null);
		this._newConfigurationButton.Click += NewConfigurationButton_OnClick;
		BoxConfigurationStackPanel.Children.Add(this._newConfigurationButton);

		BoxConfigurationStackPanel.Children.Add(
			IconLinkFactory.CreateNewFromTemplateLink());

		this._loadFromDeviceButton = new RightIconLink(
			Properties.Resources.LinkEditConfigurationMc55TouchPro,
			(ImageSource)Application.Current.FindResource("IconConfigurationActive"),
			null);
		this._loadFromDeviceButton.Click += LoadFromDeviceButton_OnClick;
		BoxConfigurationStackPanel.Children.Add(this._loadFromDeviceButton);
            
            this._openFileButton = IconLinkFactory.CreateOpenFileIconLink();
            this._openFileButton.Click += OpenFileButton_OnClick;
            this.BoxConfigurationStackPanel.Children.Add(this._openFileButton);
            
            this._openManualButton = IconLinkFactory.CreateOpenManualIconLink();
            this._openManualButton.Click += OpenManualButton_OnClick;
            this.BoxDeviceInformationStackPanel.Children.Add(this._openManualButton);
            
            RightIconLink legalNoticeButton = IconLinkFactory.CreateTextOnly(Properties.Resources.SectionDevice_LinkLegalNotice);
            legalNoticeButton.Click += LegalNoticeButton_OnClick;
            this.BoxDeviceInformationStackPanel.Children.Add(legalNoticeButton);
            
            this._updateFirmwareButton = IconLinkFactory.CreateTextOnly(Properties.Resources.FirmwareUpdate_Button);
            this._updateFirmwareButton.Click += this.UpdateFirmwareButton_OnClick;
            this.BoxFirmwareStackPanel.Children.Add(this._updateFirmwareButton);
            
            RightIconLink supportButton = IconLinkFactory.CreateTextOnly("support@vendor.example");
            supportButton.Click += this.SupportButton_OnClick;
            // Insert at index 0 puts this link ahead of any children the XAML already placed in
            // the panel.
            this.BoxSupportStackPanel.Children.Insert(0, supportButton);

			this.RefreshButtonImage.Source = (ImageSource)Application.Current.FindResource("IconRefreshActive");
			this.RefreshButton.RenderTransform = this._rotateTransform;
			// RenderTransformOrigin is relative to the button's size, so the rotation turns about
			// a point near the middle of the icon.
			this.RefreshButton.RenderTransformOrigin = new Point(0.485, 0.52);
			this.RefreshButton.Click += this.RefreshButton_OnClick;

			// The software update check later reads this label back as the current version string.
			this.ThisSoftwareVersionLabel.Content = VersionInfo.GetVersion();
            RightIconLink softwareUpdateButton = IconLinkFactory.CreateTextOnly(Properties.Resources.ConfiguratorUpdate_Button);
			softwareUpdateButton.Click += this.SoftwareUpdateButton_OnClick;
			this.BoxThisSoftwareStackPanel.Children.Add(softwareUpdateButton);
		}

		/// <summary>
		/// Raised on the dispatcher thread. The disposed check covers a tick that was already
		/// queued when Dispose ran.
		/// </summary>
		private void ConnectTimer_OnTick(object? sender, EventArgs e)
		{
			if (this._isDisposed)
            {
	            return;
            }
            
            this.ConnectDeviceFromTimer();
        }

        private void ConnectDeviceFromTimer()
        {
	        if (this._isDisposed)
	        {
		        return;
	        }

	        // Skips when already connected or when a different product is active. A null active
	        // product still allows connecting: null or PRODUCT_MC55_TOUCH_S connect, any other
	        // product returns here.
	        if (this._isConnected || Main.ViewModels.Section.GetInstance().ActiveProduct is not (null or Main.ViewModels.Section.PRODUCT_MC55_TOUCH_S))
	        {
				return;
	        }
	        
	        this.ConnectDevice();
        }

		private void SoftwareUpdateButton_OnClick(object sender, RoutedEventArgs args)
		{
			// Shown on the UI thread before the worker starts. Each exit path below hides it
			// again.
			Main.ViewModels.Section.GetInstance().ShowLoadIndicator(Properties.Resources.FirmwareUpdate_Progress_DownloadingFirmware);

			Task.Run(() =>
			{
				SoftwareUpdater softwareUpdater = new SoftwareUpdater();

				// Blocking on Result ties up only the worker thread. The UI work that follows is
				// sent back through Dispatcher.Invoke.
				Response response = softwareUpdater.GetResponse().Result;

				Application.Current.Dispatcher.Invoke(() =>
				{
					if (response.error != null)
					{
						Main.ViewModels.Section.GetInstance().HideLoadIndicator();
						MessagePopup.CreateErrorMessagePopup(Properties.Resources.ConfiguratorUpdate_SuccessNoNewVersionAvailableTitle, response.error).Show();
						return;
					}

					try
					{
						// The current version comes from the label set in the constructor. Any
						// exception from the comparison ends in the parse-error popup rather than
						// escaping the dispatcher callback.
						if (!softwareUpdater.IsNewVersionAvailable(response, (string)this.ThisSoftwareVersionLabel.Content))
						{
							Main.ViewModels.Section.GetInstance().HideLoadIndicator();
							MessagePopup.CreateInformationMessagePopup(Properties.Resources.ConfiguratorUpdate_SuccessNoNewVersionAvailableTitle, "").Show();
							return;
						}
					}
					catch (Exception)
					{
						Main.ViewModels.Section.GetInstance().HideLoadIndicator();
						MessagePopup.CreateErrorMessagePopup(Properties.Resources.ConfiguratorUpdate_SuccessNoNewVersionAvailableTitle, Properties.Resources.Update_Error_FailedToParseCurrentVersionString).Show();
						return;
					}

					// Declared before the button lambdas so they can close the popup. It is
					// assigned before Show, so it is set by the time a button can be clicked.
					MessagePopup? messagePopup = null;
					List<MessagePopupButtonItem> buttons = new List<MessagePopupButtonItem>();
					buttons.Add(new MessagePopupButtonItem(Properties.Resources.ConfiguratorUpdate_SuccessOpenLinkButton,
						() =>
						{
							// Only an absolute http or https URL is handed to the shell. Any other
							// value just closes the popup.
							if (TryGetWebUri(response.url, out Uri? downloadUri))
							{
								Process.Start(new ProcessStartInfo { FileName = downloadUri!.AbsoluteUri, UseShellExecute = true });
							}
							messagePopup!.Close();
						}
					));
					buttons.Add(new MessagePopupButtonItem(Properties.Resources.ConfiguratorUpdate_ButtonClose,
						() =>
						{
							messagePopup!.Close();
						}
					));

					Main.ViewModels.Section.GetInstance().HideLoadIndicator();
					messagePopup = MessagePopup.CreateInformationMessagePopup(Properties.Resources.ConfiguratorUpdate_SuccessTitle, "", buttons);
					messagePopup.Show();
				});
			});
		}

		private static bool TryGetWebUri(string? url, out Uri? uri)
		{
			if (Uri.TryCreate(url, UriKind.Absolute, out uri)
				&& (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp))
			{
				return true;
			}
			uri = null;
			return false;
		}

		private void RefreshButton_OnClick(object sender, RoutedEventArgs args)
		{
			// A manual retry. It is still ignored while a connect is in flight or after Dispose.
			this.ConnectDevice();
		}

		private void SupportButton_OnClick(object sender, RoutedEventArgs args)
		{
			// Passes a mailto URI to the shell, so the system's default mail handler opens.
			Process.Start(new ProcessStartInfo { FileName = "mailto:"+Properties.Resources.SectionDevice_Support_MailAddress, UseShellExecute = true });
		}

		private void UpdateFirmwareButton_OnClick(object sender, RoutedEventArgs args)
		{
			// Runs in stages: fetch the update metadata, compare it on the UI thread with the
			// shown firmware version, download the binary on a second worker, then offer a popup
			// that starts the upload.
			Task.Run(() =>
			{
				Main.ViewModels.Section.GetInstance().ShowLoadIndicator(Properties.Resources.FirmwareUpdate_Progress_DownloadingFirmware);

				FirmwareUpdater updater = new FirmwareUpdater();

				Response response = updater.GetResponse().Result;

				Application.Current.Dispatcher.Invoke(() =>
				{
					if (response.error != null)
					{
						Main.ViewModels.Section.GetInstance().HideLoadIndicator();
						MessagePopup.CreateErrorMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, Properties.Resources.FirmwareUpdate_Message_thereIsNoNewFirmware_Text + ":\n" + response.error).Show();
						return;
					}

					try
					{
						if (!updater.IsNewVersionAvailable(response, (string)this.FirmwareVersionLabel.Content))
						{
							Main.ViewModels.Section.GetInstance().HideLoadIndicator();
							MessagePopup.CreateInformationMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, Properties.Resources.FirmwareUpdate_Message_thereIsNoNewFirmware_Text).Show();
							return;
						}
					}
					catch (Exception)
					{
						Main.ViewModels.Section.GetInstance().HideLoadIndicator();
						MessagePopup.CreateErrorMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, Properties.Resources.FirmwareUpdate_Message_thereIsNoNewFirmware_Text + ":\n" + Properties.Resources.Update_Error_FailedToParseCurrentVersionString).Show();
						return;
					}

					Task.Run(() =>
					{
						// FetchFrom blocks this second worker. A null result means nothing was
						// downloaded and leads to the file-not-found popup.
						byte[]? data = new BinaryHttpClient().FetchFrom(response.url).Result;

						Application.Current.Dispatcher.Invoke(() =>
						{
							// Hidden before branching, so both the error popup and the offer popup
							// appear without the indicator.
							Main.ViewModels.Section.GetInstance().HideLoadIndicator();

							if (data == null)
							{
								MessagePopup.CreateErrorMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, Properties.Resources.FirmwareUpdate_Message_thereIsNoNewFirmware_Text + ":\n" + Properties.Resources.Update_Error_FileNotFound).Show();
								return;
							}

							MessagePopup? messagePopup = null;
							List<MessagePopupButtonItem> buttons = new List<MessagePopupButtonItem>();
							buttons.Add(new MessagePopupButtonItem(Properties.Resources.FirmwareUpdate_ButtonLoad,
								() =>
								{
									// The downloaded bytes and the reported latest version are
									// captured here. The version is written to
									// FirmwareVersionLabel only after the reset request completes.
									this.StartFirmwareUpload(data, response.latestVersion);
									messagePopup!.Close();
								}
							));
							buttons.Add(new MessagePopupButtonItem(Properties.Resources.FirmwareUpdate_ButtonCancel,
								() =>
								{
									messagePopup!.Close();
								}
							));

							messagePopup = MessagePopup.CreateInformationMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, Properties.Resources.FirmwareUpdate_Message_UpdateIsAvailable, buttons);
							messagePopup.Show();
						});
					});
				});
			});
		}

		private static void LegalNoticeButton_OnClick(object sender, RoutedEventArgs args)
		{
			Section sectionLegalNotice = Main.ViewModels.Section.GetInstance().SectionLegalNotice;
			Main.ViewModels.Section.GetInstance().Activate(sectionLegalNotice);
		}
		
		private static void LoadFromDeviceButton_OnClick(object sender, RoutedEventArgs args)
		{
			// The indicator is shown here but not hidden here. That is left to the
			// GetConfigConfigurator callbacks passed to GetConfig.Start.
			Main.ViewModels.Section.GetInstance().ShowLoadIndicator(Properties.Resources.LoadIndicator_DeviceTransmissionInProgress);

			GetConfigConfigurator getConfigConfigurator = new GetConfigConfigurator();
			Models.Device.RestApi.RequestBundles.GetConfig.Start(getConfigConfigurator.OnResponseReceived, getConfigConfigurator.OnFailure);
		}

		private static void NewConfigurationButton_OnClick(object sender, RoutedEventArgs args)
		{
            Section section = Main.ViewModels.Section.GetInstance().SectionConfiguratorMc55TouchPro;
            // Builds the standard template first. The siren template replaces it only when the
            // default variant is DEFAULT_WITH_SIREN.
            Config config = new TemplateStandardNewConfiguration().GenerateDemo();
            if (Models.Configurator.Config.Device.DefaultVariant == DeviceVariantEnum.DEFAULT_WITH_SIREN)
            {
                config = new TemplateSirenNewConfiguration().GenerateDemo();
            }
            foreach (StateConfig stateConfig in config.StateConfigs)
            {
                // Clears Mode on every state config of the generated config before it reaches the
                // configurator.
                stateConfig.Mode = null;
            }
            ((Configurator.Configurator)section.ContentControl).SetConfig(config);
            Main.ViewModels.Section.GetInstance().Activate(section);
		}


        private static void OpenFileButton_OnClick(object sender, RoutedEventArgs? args)
        {
            LinkActionBuilder.GetOpenFileDialogAction().Invoke();
        }
        
        private static void OpenManualButton_OnClick(object sender, RoutedEventArgs? args)
        {
            Process.Start(new ProcessStartInfo(Properties.Resources.SectionDevice_Manual_Link ) { UseShellExecute = true });
        }

		public override AbstractSection DuplicateStateful()
		{
			// Returns a new instance with its own timer and simulator. No connection state or
			// label text is carried over.
			return new Base();
		}

		public override void Activate(ViewContext context)
		{
			base.Activate(context);
			context.SectionContext.GetTitle().Content = Properties.Resources.SectionDevice_Title;

			// Connects on activation only while Connector reports it is not initialized. Otherwise
			// polling and the refresh button handle connecting.
			if (!Connector.Instance.IsInitialized())
			{
				this.ConnectDevice();
			}
		}

		public void ConnectDevice()
		{
			if (this._isDisposed)
			{
				return;
			}

			if (this._isConnectDeviceActive)
			{
				return;
			}
			this._isConnectDeviceActive = true;

			// Invoke lets this run from non-UI threads, such as the Task.Delay continuation after
			// a firmware reset, because the animation has to start on the dispatcher.
			Application.Current.Dispatcher.Invoke(() =>
			{
				this._rotateTransform.BeginAnimation(RotateTransform.AngleProperty, this._rotateAnimation);
			});

			// Configure the receiver that will handle the successful response of the GetInfo response receiver.
			GetInfoReceiver getInfoReceiver = new GetInfoReceiver(
				this.SectionDeviceTitle, this.SectionSubtitle, this._simulator!, this.FirmwareVersionLabel
				, this._loadFromDeviceButton, this._updateFirmwareButton, this._rotateTransform, this._uploadFirmwareButton);
			// The only place the in-flight guard is reset. It also records whether GetInfo found a
			// device, which the timer reads.
			getInfoReceiver.AddFinishAction((bool isConnected) =>
			{
				this._isConnectDeviceActive = false;
				this._isConnected = isConnected;
			});

			// Send request.
			Connector.Instance.Execute(new GetInfo(getInfoReceiver));
		}

		private void StartFirmwareUpload(byte[] data, string version)
		{
			// Each receiver's callback sends the next request: the upload first, then PutUpdate,
			// then PutSystemReset. A later step runs only after the one before it has reported
			// completion.
			PutFirmwareReceiver putFirmwareReceiver = new PutFirmwareReceiver(() =>
			{
				PutFirmwareUpdateReceiver putFirmwareUpdateReceiver = new PutFirmwareUpdateReceiver(() =>
				{
					PutFirmwareSystemResetReceiver putFirmwareSystemResetReceiver = new PutFirmwareSystemResetReceiver(() =>
					{
						Application.Current.Dispatcher.Invoke(() =>
						{
							this.FirmwareVersionLabel.Content = version;

							// Waits three seconds after the reset completes, then calls
							// ConnectDevice on a thread-pool thread to reread the device info.
							Task.Delay(3000).ContinueWith((_) => this.ConnectDevice());
						});
					});

					Connector.Instance.Execute(new PutSystemReset(putFirmwareSystemResetReceiver, "app"));
				});

				Connector.Instance.Execute(new PutUpdate(putFirmwareUpdateReceiver));
			});

			Connector.Instance.Execute(new PutFirmware(putFirmwareReceiver, data));
		}

		public void Dispose()
		{
			// Repeat calls return here, so disposing twice is harmless.
			if (this._isDisposed)
			{
				return;
			}
			this._isDisposed = true;

			this._connectTimer?.Stop();
			if (this._connectTimer != null)
			{
				// Unsubscribing means no further Tick can reach this view even if the timer is
				// started again elsewhere.
				this._connectTimer.Tick -= this.ConnectTimer_OnTick;
			}

			this._simulator?.Dispose();
			this._simulator = null;
			// Detaches the disposed simulator from the visual tree.
			this.SimulatorContent.Content = null;
		}
	}
}
