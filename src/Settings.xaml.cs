/*
 * A WPF settings dialog that fills its fields on load and, on OK, writes them back. The text boxes
 * are filled from application settings, while the six display checkboxes are read from the
 * per-user registry key. OK writes the text fields and checkbox states to that registry key, and
 * stores the debug address and flag in application settings. The two debug checkbox handlers keep
 * the address box enabled only while debug mode is checked.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Win32;

namespace ZaldeLix
{
    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    public partial class Settings : Window
    {
        public Settings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Saves the form to the per-user registry key and the debug mode and address to
        /// application settings, then closes with a true result.
        /// </summary>
        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            // transfer data from the window to registry
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ContactEmail", TextBox_Contact_E_mail.Text);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "SecretKey", TextBox_Your_Secret_Key.Text);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ServerPetname", TextBox_Server_Computer_Name.Text);
            // ServerHost does not come from the form; it is always the name of the machine the
            // dialog runs on.
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ServerHost", System.Environment.MachineName);

            // IsChecked is a nullable bool, so it is boxed before being stored. Registry.SetValue
            // stores a non-string, non-int value as its text, such as "True" or "False", which
            // Loaded_event later passes to To_Boolean.
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowCPUInfo", CheckBox_CPU_info.IsChecked);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowRAMInfo", CheckBox_RAM_info.IsChecked);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowBatteryChargerInfo", CheckBox_battery_charger_info.IsChecked);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowBatteryStatusInfo", CheckBox_battery_status_info.IsChecked);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowNetworkDownloadInfo", CheckBox_network_download_info.IsChecked);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowNetworkUploadInfo", CheckBox_network_upload_info.IsChecked);
            
            Properties.Settings.Default.Debug_URI = TextBox_URI.Text;
            // The Debug flag is taken from the checkbox here only, so that closing the window
            // without OK leaves it as it was.
            Properties.Settings.Default.Debug = CheckBox_Enable_Debug_mode.IsChecked == true;
            Properties.Settings.Default.Save();
            // Setting DialogResult closes a window shown with ShowDialog, and that call returns
            // true to the caller.
            DialogResult = true;
        }

        /// <summary>
        /// This handler runs each time the window loads, so unsaved edits from an earlier opening
        /// are not kept. The text boxes come from application settings rather than the registry
        /// values that OK writes.
        /// </summary>
        private void Loaded_event(object sender, RoutedEventArgs e)
        {
            TextBox_Server_Computer_Name.Text = Properties.Settings.Default.Server_petname;
            TextBox_Contact_E_mail.Text = Properties.Settings.Default.Contact_e_mail;
            TextBox_Your_Secret_Key.Text = Properties.Settings.Default.Secret_key;
            // This line sets the starting state for the case where Debug is false. Setting the
            // checkbox to false when it is already false raises no Unchecked event, so the handler
            // would not disable the box.
            TextBox_URI.IsEnabled = Properties.Settings.Default.Debug;

            if (Properties.Settings.Default.Debug_URI.ToString() != null)
            {
                TextBox_URI.Text = Properties.Settings.Default.Debug_URI.ToString();
            }

            // Setting this to true raises the Checked handler, which enables the address box.
            CheckBox_Enable_Debug_mode.IsChecked = Properties.Settings.Default.Debug;

            // One helper instance converts all six registry strings below.
            Methods m = new Methods();

            // Registry.GetValue returns null only when the key itself is missing. If the key
            // exists but this value does not, it returns the default "" instead. So on a fresh
            // profile the else branch runs, while a missing value under an existing key passes ""
            // to To_Boolean.
            if (Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowCPUInfo", "") != null)
            {
                CheckBox_CPU_info.IsChecked = m.To_Boolean(Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowCPUInfo", "").ToString());
            }
            else
            {
                // With no registry key, every display option starts unchecked. Pressing OK then
                // creates the key with all six values.
                CheckBox_CPU_info.IsChecked = false;
            }

            if (Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowRAMInfo", "") != null)
            {
                CheckBox_RAM_info.IsChecked = m.To_Boolean(Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowRAMInfo", "").ToString());
            }
            else
            {
                CheckBox_RAM_info.IsChecked = false;
            }

            if (Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowBatteryChargerInfo", "") != null)
            {
                CheckBox_battery_charger_info.IsChecked = m.To_Boolean(Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowBatteryChargerInfo", "").ToString());
            }
            else
            {
                CheckBox_battery_charger_info.IsChecked = false;
            }

            if (Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowBatteryStatusInfo", "") != null)
            {
                CheckBox_battery_status_info.IsChecked = m.To_Boolean(Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowBatteryStatusInfo", "").ToString());
            }
            else
            {
                CheckBox_battery_status_info.IsChecked = false;
            }

            if (Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowNetworkDownloadInfo", "") != null)
            {
                CheckBox_network_download_info.IsChecked = m.To_Boolean(Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowNetworkDownloadInfo", "").ToString());
            }
            else
            {
                CheckBox_network_download_info.IsChecked = false;
            }

            if (Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowNetworkUploadInfo", "") != null)
            {
                CheckBox_network_upload_info.IsChecked = m.To_Boolean(Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowNetworkUploadInfo", "").ToString());
            }
            else
            {
                CheckBox_network_upload_info.IsChecked = false;
            }
        }

        private void Label_Register_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Process.Start hands the address to the shell, which opens it in the default browser.
            System.Diagnostics.Process.Start("http://www.brilerix.com");
        }

        /// <summary>
        /// This is raised both by the user's click and by the IsChecked assignment in Loaded_event.
        /// </summary>
        private void CheckBox_Enable_Debug_mode_checked_event(object sender, RoutedEventArgs e)
        {
            TextBox_URI.IsEnabled = true;
        }

        /// <summary>
        /// Disabling the box leaves its text in place, and OK still saves that text to Debug_URI.
        /// </summary>
        private void CheckBox_Enable_Debug_mode_unchecked(object sender, RoutedEventArgs e)
        {
            TextBox_URI.IsEnabled = false;
        }
    }
}
