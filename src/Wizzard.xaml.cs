/*
 * Lets the user choose which of six status items to show. Building the window first resets all six
 * registry flags to "False". The Done button then writes the checkbox states through
 * Methods.Save_Notify_Icons_Settings and closes the window.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using ZaldeLix;

namespace ZaldeLix
{
    public partial class Wizzard : Window
    {
        public Wizzard()
        {
            InitializeComponent();

            // This runs every time the window is built, so closing it without pressing Done leaves
            // all six flags off.
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowCPUInfo", "False");
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowRAMInfo", "False");
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowBatteryStatusInfo", "False");
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowBatteryChargerInfo", "False");
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowNetworkDownloadInfo", "False");
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", "ShowNetworkUploadInfo", "False");
        }

        private void Button_Done_Click(object sender, RoutedEventArgs e)
        {
            Methods Method_class = new Methods();
            // IsChecked is a nullable bool, so an unset or indeterminate box passes null, which
            // Convert.ToBoolean turns into false.
            Method_class.Save_Notify_Icons_Settings(System.Convert.ToBoolean(CheckBox_CPU_info.IsChecked),
            System.Convert.ToBoolean(CheckBox_RAM_info.IsChecked), 
            System.Convert.ToBoolean(CheckBox_Battery_status_info.IsChecked), 
            System.Convert.ToBoolean(CheckBox_Battery_charger_info.IsChecked),
            System.Convert.ToBoolean(CheckBox_Network_download_info.IsChecked), 
            System.Convert.ToBoolean(CheckBox_Network_upload_info.IsChecked));
            Close();
        }
    }
}
