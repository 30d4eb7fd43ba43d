/*
 * Converts the text "True" or "False" to a bool, and saves six per-user display flags under one
 * HKEY_CURRENT_USER key. The flags are passed as bools, which Registry.SetValue stores as their
 * text, the same two words To_Boolean accepts.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Management;
using Microsoft.Win32;

namespace ZaldeLix
{
    class Methods
    {
        /// <summary>
        /// The match is case-sensitive, so anything other than "True" returns false, including
        /// "true", an empty string and null.
        /// </summary>
        public bool To_Boolean(String Boolean)
        {
            bool Return_Value_bool = false;

            if (Boolean == "True")
            {
                Return_Value_bool = true;
            }
            else if (Boolean == "False")
            {
                Return_Value_bool = false;
            }

            return Return_Value_bool;
        }

        public void Save_Notify_Icons_Settings(bool CPU, bool RAM,
            bool Battery_status, bool Battery_charger,
            bool Network_download, bool Network_upload)
        {
            // Registry.SetValue creates the key if it is missing, so the first save needs no
            // setup.
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", 
                "ShowCPUInfo", CPU);

            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent",
                "ShowRAMInfo", RAM);

            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent",
                "ShowBatteryStatusInfo", Battery_status);

            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent",
                "ShowBatteryChargerInfo", Battery_charger);

            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent",
                "ShowNetworkDownloadInfo", Network_download);

            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent",
                "ShowNetworkUploadInfo", Network_upload);
        }
    }
}
