/*
 * Loads the communication devices (modems and a PC-Link) configured on the MCPH service, lets the
 * user add, remove, retype, edit and test them, and sends the edited list back. On load, the form
 * is cancelled if any communication job is still pending or, for a local MCPH, no MCPH process is
 * running. It then reads the service settings into currentService, fills lstCommList, and scans
 * the Archives folder for per-type files that feed both type combos. Selecting a list entry sets
 * mcphCommBeingEdited, and UpdateGUI shows the matching editor. Editor changes are written back
 * into the list entry and set configurationChanged. OK and Apply check port limits first, and
 * SaveService sends the list only when something changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.MCPHClient;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Communications.MCPH;
using System.Net.Sockets;
using System.Net;
using System.Diagnostics;
using Renvenor.BRAVEBEX.Common.ModemConfiguration;
using Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration;
using Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus;
using System.Data;
using System.Configuration;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
	public partial class frmMCPHConfig : RENBELIXBaseForm
	{
		/// <summary>
		/// Maps each accepted modem type name, as read from inside its archive file, to that file's
		/// full path. Keys are added with Add, so two archive files declaring the same type make
		/// loading throw.
		/// </summary>
		private readonly Dictionary<string, string> modemTypeConfigFiles = new Dictionary<string, string>();
		private readonly string currentUserConfigPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\RENBELIX\DLSPRO\config";
		private readonly string modemArchivesFolder = Application.StartupPath + @"\Archives";
		/// <summary>
		/// Starts at -1 so that the first selection of index 0 is not skipped by the guard in
		/// lstCommList_SelectedIndexChanged.
		/// </summary>
		private int lastSelectedIndex = -1;
		/// <summary>
		/// Set by every add, remove, type change or editor edit, and cleared only after a
		/// successful send, so a failed save is retried on the next OK or Apply.
		/// </summary>
		private bool configurationChanged;
		/// <summary>
		/// Rebuilt from mcphCommBeingEdited on every UpdateGUI call, and null while no device is
		/// being edited.
		/// </summary>
		private SerialPortConfig config;
		/// <summary>
		/// Holds the whole deserialized service. Only its device list is replaced at save; every
		/// other setting is serialized back as it was read.
		/// </summary>
		private CMCPHService currentService;
		private List<MCPHComm> serviceCommList = new List<MCPHComm>();
		private MCPHComm mcphCommBeingEdited;
		/// <summary>
		/// Both editors are created together on the first UpdateGUI call and then reused for every
		/// device.
		/// </summary>
		private RENBELIXModemConfigurationControl modemConfigControl;
		private DSCPCLinkConfigurationControl pcLinkConfigControl;

		public frmMCPHConfig()
		{
			if (!Directory.Exists(currentUserConfigPath))
			{
				//If this is a new user who's never logged into the app, the config directory needs to be created so that
				//up at the MCPH there will be somewhere to write these config files.
				Directory.CreateDirectory(currentUserConfigPath);
			}

			// Must run before the lines below, which overwrite the designer texts and images with
			// translated phrases and factory images.
			InitializeComponent();

			Icon = ImageFactory.GetImageAsIcon("Comms.ModemConfig.png");

			this.Text = LanguageController.GetTranslatedPhrase(Phrase.phr_MCPHConfiguration);
			lblModemType.Text = LanguageController.GetTranslatedPhrase(Phrase.phr_Modem);
			lblMCPH.Text = LanguageController.GetTranslatedPhrase(Phrase.MCPHConfig_Title);
			btnOK.Text = LanguageController.GetTranslatedPhrase(Phrase.phr_Ok);
			btnCancel.Text = LanguageController.GetTranslatedPhrase(Phrase.phr_Cancel);
			btnApply.Text = LanguageController.GetTranslatedPhrase(Phrase.phr_Apply);
			settings.Text = LanguageController.GetTranslatedPhrase(Phrase.phr_Settings);
			toolAdd.ToolTipText = LanguageController.GetTranslatedPhrase(Phrase.phr_Add);
			toolAdd.Text = LanguageController.GetTranslatedPhrase(Phrase.phr_Add);
			toolAdd.Image = ImageFactory.getImage("Comms.pstn.png", -1, -1);
			toolRemove.ToolTipText = LanguageController.GetTranslatedPhrase(Phrase.phr_Remove);
			toolRemove.Text = LanguageController.GetTranslatedPhrase(Phrase.phr_Remove);
			toolRemove.Image = ImageFactory.getImage("Generic.Delete.png", -1, -1);
			toolTest.Image = ImageFactory.getImage("Comms.Test.png", -1, -1);
			toolTest.Text = LanguageController.GetTranslatedPhrase(Phrase.phr_Test);

			this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			this.UpdateStyles();
		}

		/// <summary>
		/// Steps run in a fixed order: write the edited communicator back, check limits, then save.
		/// DialogResult is set only when the save succeeds, so a failed check or send leaves the
		/// form open.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			GUIHelpers.FeatureUsageLog();
			if (lstCommList.Items.Count > 0)
			{
				// Puts the communicator held by the current serial port config into the selected
				// slot, so the list that is sent reflects it.
				lstCommList.Items[lstCommList.SelectedIndex] = this.config.MCPHCommunicator;
			}
			if (!VerifyPortLimits())
			{
				return;
			}

			if (SaveService())
			{
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Nothing is sent here, so edits not yet applied are dropped.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			GUIHelpers.FeatureUsageLog();
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Also runs when the list-selection handler sets cboTypes.SelectedItem, and then the first
		/// branch restores the list entry itself. Picking a different type instead loads a fresh
		/// device of that type from its archive file. That device reaches the list only through the
		/// editor's change event or OK.
		/// </summary>
		private void cboTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cboTypes.Text == mcphCommBeingEdited.m_strModemType)
			{
				mcphCommBeingEdited = (MCPHComm)lstCommList.SelectedItem;
			}
			else
			{
				CMCPHService service = MCPHConfig.DeserializeFromString(File.ReadAllText(modemTypeConfigFiles[cboTypes.SelectedItem.ToString()]));
				mcphCommBeingEdited = service.m_mcphCommList.GetCommunicationDevice(cboTypes.Text);
			}
			configurationChanged = true;
			UpdateGUI();
		}

		/// <summary>
		/// Returns true when nothing changed, so OK can close without contacting the service. On
		/// any failure it logs, shows a message and returns false.
		/// </summary>
		private bool SaveService()
		{
			if (!configurationChanged)
			{
				return true;
			}
			try
			{
				// Copies the devices in the order they are displayed, so that order is what the
				// service receives.
				List<MCPHComm> updatedList = new List<MCPHComm>();
				foreach (MCPHComm mcc in lstCommList.Items)
				{
					updatedList.Add(mcc);
				}

				currentService.m_mcphCommList.AllTypes = updatedList;
				MCPHController.GetInstance().SendSettings(MCPHConfig.SerializeToString(currentService));
				// GTAC: 953030
				if (currentService.m_mcphCommList.CMCPHPCLinkComm == null || currentService.m_mcphCommList.CMCPHPCLinkComm.Length == 0)
				{
					// The preference records the first PC-Link's device name, or the word none
					// when the service has no PC-Link.
					Preference.Set("PCLinkPort", "none");
				}
				else
				{
					Preference.Set("PCLinkPort", currentService.m_mcphCommList.CMCPHPCLinkComm[0].m_strCommDeviceName);
				}
				Log.Info("Configuration changes to the MCPH service have been saved");
				configurationChanged = false;
			}
			catch (Exception ex)
			{
				Log.Error("Unable to save settings", ex);

				RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.UnableToSaveMCPHSettings), -1, DialogResult.OK);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Replacing the slot's object makes the list show the edited device and makes SaveService
		/// send it.
		/// </summary>
		private void modemConfigControl_PropertiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			lstCommList.Items[lstCommList.SelectedIndex] = modemConfigControl.McphComm;
			configurationChanged = true;
		}

		private void pcLinkConfigControl_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			lstCommList.Items[lstCommList.SelectedIndex] = pcLinkConfigControl.McphComm;
			configurationChanged = true;
		}

		/// <summary>
		/// Setting DialogResult to Cancel closes the form when it is shown as a dialog. So each
		/// failed check, and any exception, ends the session before the type lists are loaded.
		/// </summary>
		private void frmMCPHConfig_Load(object sender, EventArgs e)
		{
			GUIHelpers.FeatureUsageLog();
			try
			{
				if (!MCPHReady())
				{
					this.DialogResult = DialogResult.Cancel;
					return;
				}

				if (!GetCurrentMCPHSettings())
				{
					this.DialogResult = DialogResult.Cancel;
					return;
				}

				// Runs after the settings have been read, because it uses the first device already
				// placed in lstCommList.
				PopulateModemConfigDictionary();
			}
			catch (Exception ex)
			{
				RENBELIXMessageBox.Show(ex.ToString(), -1, DialogResult.OK);
				Log.Error(ex.ToString());
				this.DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Accepts an archive file only when its name, without .mcph.xml, matches its first
		/// m_strModemType value, ignoring case. For example, x.mcph.xml with type X is added under
		/// key X. A file with type Y is skipped.
		/// </summary>
		private void PopulateModemConfigDictionary()
		{
			DirectoryInfo directory = new DirectoryInfo(modemArchivesFolder);
			//get all xml configuration files in the archives folder.
			IEnumerable<FileInfo> configFiles = directory.GetFiles().Where(file => file.FullName.ToLower().EndsWith(".mcph.xml"));

			foreach (FileInfo file in configFiles)
			{
				System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(file.FullName);
				//extract the modem type.
				var type = doc.Descendants("m_strModemType").Select(node => new { type = node.Value });
				//if the modem type matches the file name, we'll allow it. GTAC#107970
				if (type.First().type.ToLower() == file.Name.ToLower().Replace(".mcph.xml", ""))
				{
					cboTypes.Items.Add(type.First().type);
					toolModemTypes.Items.Add(type.First().type);
					modemTypeConfigFiles.Add(type.First().type, file.FullName);
				}
			}
			// Index 0 is already selected from GetCurrentMCPHSettings, so the selection handler
			// returns early. The type combo was still empty when that selection ran, so the
			// device's type is chosen here.
			lstCommList.SetSelected(0, true);
			cboTypes.SelectedItem = ((MCPHComm)lstCommList.SelectedItem).m_strModemType;
			toolModemTypes.SelectedItem = toolModemTypes.Items[0];
		}

		private bool MCPHReady()
		{
			////If there are any communication jobs, they need to be completed before we start fiddling with
			////the MCPH configuration.
			DataSet dataSet = ViewCommunicationsStatusManager.Instance.GetAllAccountStatus();
			// Every job row whose CurrentState is below 5 counts as pending and blocks the form.
			DataTable jobTable = dataSet.Tables["CommunicationJobStatus"];
			DataRow[] rowset = jobTable.Select(string.Format("CurrentState < {0}", 5));

			if (rowset.Length > 0)
			{
				Log.Error("Unable to load mcph config, communication jobs pending");
				RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.MCPHConfigChangesNotAllowedWhenJobsActive), -1, DialogResult.OK);
				return false;
			}

			// <summary>
			// If mcph is active on a workstation that is not running in stand alone mode, we'll check
			// to see if it's running before. It's possible that we're running in stand alone mode and
			// the mcph that we're talking to is not on our local machine.
			// </summary>
			IPAddress[] addresses = Dns.GetHostAddresses(Dns.GetHostName());
			string localMcphIpAddress = ConfigurationManager.AppSettings["LocalMCPHIPAddress"];
			if (localMcphIpAddress != null)
			{
				IPAddress mcphIpAddress;
				// The process check runs only when the configured address is loopback or one of
				// this host's own addresses. When the setting is absent or not an address, no
				// check is made.
				if (IPAddress.TryParse(localMcphIpAddress, out mcphIpAddress) && (IPAddress.IsLoopback(mcphIpAddress) || addresses.Contains(mcphIpAddress)))
				{
					// The check looks only for a process named MCPH on this machine. No match
					// means the service is treated as not running.
					Process[] mcphProcess = Process.GetProcessesByName("MCPH");
					if (mcphProcess.Length == 0)
					{
						Log.Error("Unable to load mcph config, MCPH Service is not running");
						RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.MCPHConfigChangesRequireMCPHService), -1, DialogResult.OK);
						this.DialogResult = DialogResult.Cancel;
						return false;
					}
				}
			}
			return true;
		}

		private bool GetCurrentMCPHSettings()
		{
			string localMcphIpAddress = ConfigurationManager.AppSettings["LocalMCPHIPAddress"];

			//Get the current settings for the MCPH. We have to do this to get some directories
			//that we need to use when writing out modem configuration changes.
			try
			{
				// The reply is wrapped in ROOT tags, which are stripped below before
				// deserializing.
				string serializedService = MCPHController.GetInstance().ReadSettings();
				if (string.IsNullOrEmpty(serializedService))
					throw new ApplicationException("No data was received from the MCPH service when requesting its settings");

				serializedService = serializedService.Replace("<ROOT>", "");
				serializedService = serializedService.Replace("</ROOT>", "");
				currentService = MCPHConfig.DeserializeFromString(serializedService);
				serviceCommList = currentService.m_mcphCommList.AllTypes;
				foreach (var c in serviceCommList)
				{
					lstCommList.Items.Add(c);
				}
				// An empty device list makes this throw, which lands in the general catch and
				// shows the unable-to-read message.
				lstCommList.SetSelected(0, true);
				return true;
			}
			catch (SocketException)
			{
				Log.Error("Unable to connect to MCPH");
				// A SocketException means the service could not be reached, and the message names
				// the configured address.
				RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.MCPHConfiguration_CannotConnectMCPH, new string[] { localMcphIpAddress }), -1, DialogResult.OK);
				return false;
			}
			catch (Exception ex)
			{
				Log.Error("Unable to read MCPH settings", ex);

				RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.UnableToReadMCPHSettings), -1, DialogResult.OK);
				return false;
			}
		}

		private void lstCommList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Skips work when the index has not changed, such as the repeated SetSelected(0)
			// during loading.
			if (lstCommList.SelectedIndex == lastSelectedIndex)
			{
				return;
			}
			lastSelectedIndex = lstCommList.SelectedIndex;
			if (lstCommList.SelectedIndex < 0)
			{
				cboTypes.Enabled = false;
				cboTypes.Text = "";
				mcphCommBeingEdited = null;
			}
			else
			{
				cboTypes.Enabled = true;
				lstCommList.SelectedItem = lstCommList.Items[lstCommList.SelectedIndex];
				mcphCommBeingEdited = (MCPHComm)lstCommList.SelectedItem;
				// Changing the combo selection here raises cboTypes_SelectedIndexChanged, which
				// then keeps this same list entry.
				cboTypes.SelectedItem = ((MCPHComm)lstCommList.SelectedItem).m_strModemType;
			}
			UpdateGUI();
		}

		/// <summary>
		/// Shows the device being edited in the editor of its kind, a modem or a PC-Link, and keeps
		/// the serial port configuration in step with it. The editors are created on first use.
		/// </summary>
		private void UpdateGUI()
		{
			if (modemConfigControl == null)
			{
				modemConfigControl = new RENBELIXModemConfigurationControl();
				modemConfigControl.PropertiesChanged += modemConfigControl_PropertiesChanged;
				pcLinkConfigControl = new DSCPCLinkConfigurationControl();
				pcLinkConfigControl.PropertyChanged += pcLinkConfigControl_PropertyChanged;
				modemPropertiesLayout.Controls.Add(modemConfigControl);
				modemPropertiesLayout.Controls.Add(pcLinkConfigControl);
			}
			// A device that is neither a modem nor a PC-Link hides both editors.
			config = mcphCommBeingEdited == null ? null : new SerialPortConfig(mcphCommBeingEdited);
			modemConfigControl.Visible = mcphCommBeingEdited is ModemMCPHComm;
			pcLinkConfigControl.Visible = mcphCommBeingEdited is PCLinkMCPHComm;
			if (mcphCommBeingEdited is ModemMCPHComm)
			{
				modemConfigControl.McphComm = mcphCommBeingEdited;
			}
			else if (mcphCommBeingEdited is PCLinkMCPHComm)
			{
				pcLinkConfigControl.McphComm = mcphCommBeingEdited;
			}
		}

		/// <summary>
		/// When a new modem is added, we have to read some information from
		/// its associated configuration stored in the Archives directory.
		/// </summary>
		private void AddModem()
		{

			// The new device comes from the archive file of the type chosen in the toolbar combo,
			// not from cboTypes.
			CMCPHService service = MCPHConfig.DeserializeFromString(File.ReadAllText(modemTypeConfigFiles[toolModemTypes.Text]));
			lstCommList.Items.Add(service.m_mcphCommList.GetCommunicationDevice(toolModemTypes.Text));
			// Selecting the new last entry raises the selection handler, which loads the device
			// into its editor.
			lstCommList.SelectedItem = lstCommList.Items[lstCommList.Items.Count - 1];
			configurationChanged = true;
		}

		/// <summary>
		/// Rules checked in order: at most one PC-Link. In stand-alone mode, exactly one PC-Link,
		/// and at most one modem when also single-process. Outside stand-alone mode, at most 8
		/// modems unless the marketing type is TLPro. For example, nine modems in network mode are
		/// rejected, and the message is filled with 8.
		/// </summary>
		private bool VerifyPortLimits()
		{
			IEnumerable<MCPHComm> pcLinks = lstCommList.Items.Cast<MCPHComm>().Where(comm => comm is PCLinkMCPHComm);
			if (pcLinks.Count() > 1)
			{
				RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.tooManyPCLinkModemsConfiguredMessage), 30000, DialogResult.OK);
				return false;
			}
			if (ConfigurationHelper.StandAlone && pcLinks.Count() == 0)
			{
				RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.connectionFromLocationToDLSPRO), 30000, DialogResult.OK);
				return false;
			}

			IEnumerable<MCPHComm> modemConfigs = lstCommList.Items.Cast<MCPHComm>().Where(comm => comm is ModemMCPHComm);
			if (ConfigurationHelper.StandAlone)
			{
				if ((ConfigurationHelper.SingleProcess) && (modemConfigs.Count() > 1))
				{
					RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.tooManyModemsConfiguredMessageStandAloneMode), 30000, DialogResult.OK);
					return false;
				}
			}
			else if (ConfigurationHelper.MarketingType != MarketingType.TLPro)
			{
				if ((modemConfigs.Count() > 8))
				{
					RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.tooManyModemsConfiguredMessageNetworkMode, new string[] { 8.ToString() }), 30000, DialogResult.OK);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Keeps the selection at the same index, or moves it to the new last entry. For example,
		/// removing index 2 of three items leaves two, so 2 is out of range and index 1 is
		/// selected. Removing the only item selects nothing.
		/// </summary>
		private void RemoveModem()
		{
			if (lstCommList.SelectedIndex >= 0)
			{
				int selected = lstCommList.SelectedIndex;
				lstCommList.Items.Remove(lstCommList.Items[lstCommList.SelectedIndex]);
				if (lstCommList.Items.Count < 1)
				{
					selected = -1;
				}
				else if ((selected >= lstCommList.Items.Count) && (lstCommList.Items.Count > 0))
				{
					selected = lstCommList.Items.Count - 1;
				}
				//saves us from throwing an exception
				if (selected >= 0)
				{
					lstCommList.SetSelected(selected, true);
				}
				configurationChanged = true;
			}
		}

		/// <summary>
		/// Doubles single quotes so that a value can sit inside a quoted filter literal, for
		/// example a'b becomes a''b. A null value stays null.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private void TestModem()
		{
			if (lstCommList.Items.Count == 0 || lstCommList.SelectedItems.Count == 0) return;
			// The filter names the modem type first and the device name second, even though the
			// arguments are passed in the other order.
			string filter = string.Format("m_strModemType = '{1}' and m_strCommDeviceName = '{0}' ", EscapeFilterValue(mcphCommBeingEdited.m_strCommDeviceName), EscapeFilterValue(mcphCommBeingEdited.m_strModemType));
			RENBELIXPleaseWaitController.ShowPleaseWait(0, Phrase.phr_PleaseWaitWhileTestPerformed);
			try
			{
				Status configResults = MCPHController.GetInstance().InitializeModem(filter);
				if (configResults == Status.Success)
				{
					RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.MCPHConfigSendComplete), -1, DialogResult.OK);
				}
				else if (filter.ToLower().Contains("pclink"))
				{
					RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.PCLINKModemRequiressAConnectCableToBeConnected, new string[] { mcphCommBeingEdited.m_strCommDeviceName }), -1, DialogResult.OK);
				}
				else
				{
					RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.failedToInitializeMCPH), -1, DialogResult.OK);
				}
			}
			finally
			{
				// The wait box closes after the result message has been dismissed, or when the
				// test call fails.
				RENBELIXPleaseWaitController.ClosePleaseWait();
			}
		}

		private void toolAdd_Click(object sender, EventArgs e)
		{
			AddModem();
		}

		private void toolRemove_Click(object sender, EventArgs e)
		{
			RemoveModem();
		}

		private void toolTest_Click(object sender, EventArgs e)
		{
			TestModem();
		}

		/// <summary>
		/// Unlike OK, this sends without writing config back and never closes the form. SaveService
		/// shows its own error, so its result is not checked. The button starts hidden in the
		/// designer.
		/// </summary>
		private void btnApply_Click(object sender, EventArgs e)
		{
			if (VerifyPortLimits())
			{
				SaveService();
			}
		}
	}
}
