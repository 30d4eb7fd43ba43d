using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Media;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Microsoft.Win32;
using ZaldeLix;
using ZaldeLix.Properties;
using MessageBox = System.Windows.MessageBox;

namespace ZaldeLix
{
    /// <summary>
    /// Interakční logika pro MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        // Ikony systémové lišty
        private System.Windows.Forms.NotifyIcon NotifyIcon_main;
        /// <summary>
        /// Each metric has its own tray icon: the Display_* methods swap its Icon and Text every
        /// cycle, and Show_notify_icons decides from the registry whether it is visible.
        /// NotifyIcon_main is separate and appears only when the window is minimized or sent to the
        /// tray on close.
        /// </summary>
        private System.Windows.Forms.NotifyIcon NotifyIcon_CPU;
        private System.Windows.Forms.NotifyIcon NotifyIcon_RAM;
        private System.Windows.Forms.NotifyIcon NotifyIcon_battery_status;
        /// <summary>
        /// Gets no Icon in the constructor; Display_battery assigns one the first time the power
        /// line is reported as offline or online.
        /// </summary>
        private System.Windows.Forms.NotifyIcon NotifyIcon_battery_charging;
        private System.Windows.Forms.NotifyIcon NotifyIcon_network_download;
        private System.Windows.Forms.NotifyIcon NotifyIcon_network_upload;

        // Classy pro výpočty
        private DispatcherTimer Timer_sender;
        /// <summary>
        /// Ticks every second, independently of the send cycle, and only refreshes the two battery
        /// tray icons through Display_battery.
        /// </summary>
        private DispatcherTimer Timer_refreshing;
        /// <summary>
        /// Created without a category; Get_counter_value sets category, counter and instance before
        /// every read, so these objects hold no configuration of their own.
        /// </summary>
        private System.Diagnostics.PerformanceCounter CPU;
        private System.Diagnostics.PerformanceCounter RAM;
        private System.Diagnostics.PerformanceCounter Harddisk_read;
        private System.Diagnostics.PerformanceCounter Harddisk_write;
        /// <summary>
        /// Filled by Display_IP_addresses on every send cycle from a DNS lookup of the local host
        /// name.
        /// </summary>
        private IPAddress[] IP_addresses;
        private IPHostEntry IP_host_entry;
        private string Hostname;
        /// <summary>
        /// Category handle used in the constructor to list the interface instance names.
        /// </summary>
        private PerformanceCounterCategory Network_interface;
        /// <summary>
        /// Instance names are read once at construction. Index i pairs with Network_download[i],
        /// Network_upload[i] and entry i of the per-interface last-value lists, so an interface
        /// that appears later is never sampled.
        /// </summary>
        private string[] Network_instances;
        /// <summary>
        /// One counter per network instance, created in the constructor and configured again on
        /// each read.
        /// </summary>
        private PerformanceCounter[] Network_download;
        private PerformanceCounter[] Network_upload;
        /// <summary>
        /// Used only for the single-instance check at startup.
        /// </summary>
        private Process This_instance;
        /// <summary>
        /// Standard shows progress bars; Expert enlarges the window and shows the three graphs.
        /// Only Mode_toggle changes it.
        /// </summary>
        private Mode_enum Mode;

        // Čáry v mřížce
        private System.Windows.Shapes.Line[] CPU_graph_horizontal_lines;
        private System.Windows.Shapes.Line[] CPU_graph_vertical_lines;
        private System.Windows.Shapes.Line[] Harddisk_graph_horizontal_lines;
        private System.Windows.Shapes.Line[] Harddisk_graph_vertical_lines;
        private System.Windows.Shapes.Line[] Network_graph_horizontal_lines;
        private System.Windows.Shapes.Line[] Network_graph_vertical_lines;

        // Fronta s daty pro vykreslování
        private System.Collections.Queue CPU_Queue_Streaming_On;
        private System.Collections.Queue RAM_Queue_Streaming_On;
        private System.Collections.Queue Harddisk_read_queue_Streaming_On;
        private System.Collections.Queue Harddisk_write_queue_Streaming_On;
        private System.Collections.Queue Network_download_queue_Streaming_On;
        private System.Collections.Queue Network_upload_queue_Streaming_On;

        /// <summary>
        /// Histories of the last 20 samples, plotted while streaming is off and bounded the same
        /// way at 20 entries.
        /// </summary>
        private System.Collections.Queue CPU_Queue_Streaming_Off;
        private System.Collections.Queue RAM_Queue_Streaming_Off;
        private System.Collections.Queue Harddisk_read_queue_Streaming_Off;
        private System.Collections.Queue Harddisk_write_queue_Streaming_Off;
        private System.Collections.Queue Network_download_queue_Streaming_Off;
        private System.Collections.Queue Network_upload_queue_Streaming_Off;

        // Výstupní pole pro vykreslování
        private uint[] CPU_Array_Streaming_On;
        private uint[] CPU_Array_Streaming_On_Sorted;
        private uint[] RAM_Array_Streaming_On;
        private uint[] RAM_Array_Streaming_On_Sorted;
        private uint[] Harddisk_Array_read_Streaming_On;
        private uint[] Harddisk_Array_read_Streaming_On_Sorted;
        private uint[] Harddisk_Array_write_Streaming_On;
        private uint[] Harddisk_Array_write_Streaming_On_Sorted;
        private uint[] Network_Array_download_Streaming_On;
        private uint[] Network_Array_download_Streaming_On_Sorted;
        private uint[] Network_Array_upload_Streaming_On;
        private uint[] Network_Array_upload_Streaming_On_Sorted;

        /// <summary>
        /// Same pairs for the 20-sample histories drawn while streaming is off.
        /// </summary>
        private uint[] CPU_Array_Streaming_Off;
        private uint[] CPU_Array_Streaming_Off_Sorted;
        private uint[] RAM_Array_Streaming_Off;
        private uint[] RAM_Array_Streaming_Off_Sorted;
        private uint[] Harddisk_Array_read_Streaming_Off;
        private uint[] Harddisk_Array_read_Streaming_Off_Sorted;
        private uint[] Harddisk_Array_write_Streaming_Off;
        private uint[] Harddisk_Array_write_Streaming_Off_Sorted;
        private uint[] Network_Array_download_Streaming_Off;
        private uint[] Network_Array_download_Streaming_Off_Sorted;
        private uint[] Network_Array_upload_Streaming_Off;
        private uint[] Network_Array_upload_Streaming_Off_Sorted;

        /// <summary>
        /// One tenth of the grid canvas height, set once in the constructor; the nine horizontal
        /// grid lines sit at one to nine tenths of the height.
        /// </summary>
        private double Graph_line_vertical_offset;

        // Other classes
        BackgroundWorker Data_sender;
        /// <summary>
        /// Read through Get_server_uptime for the server_uptime form field.
        /// </summary>
        private System.Diagnostics.PerformanceCounter Server_uptime;

        // Variables
        enum Mode_enum { Standard, Expert };
        /// <summary>
        /// Streaming starts as On because On is the enum's zero value, so the first cycles plot the
        /// 150-sample history at the 2-second interval.
        /// </summary>
        enum Streaming_enum { On, Off };
        /// <summary>
        /// Sending starts as Run, its zero value, which matches the timer that Loaded_event starts.
        /// </summary>
        enum Sending_enum { Run, Stopped};
        private Streaming_enum Streaming { get; set; }
        private Sending_enum Sending { get; set; }
        /// <summary>
        /// Seconds between send cycles: 2 while streaming, 15 otherwise, or 1 briefly after a
        /// restart. It also divides 300 in the grid and offset calculations, so it must never be
        /// zero.
        /// </summary>
        public int Timer_sender_interval { get; set; }
        /// <summary>
        /// Every read chooses the endpoint for the next request and records it, so reading this
        /// property has side effects. Debug mode returns the configured debug URI, a non-empty
        /// enterprise list gives a random entry and stores its name, and otherwise the fixed list
        /// is walked round-robin.
        /// </summary>
        public Uri IP_address
        {
            get
            {
                int ID_Enterprise;
                if (ZaldeLix.Properties.Settings.Default.Debug)
                {
                    return new Uri(ZaldeLix.Properties.Settings.Default.Debug_URI);
                }
                else
                {
                    // A fresh random pick on every read, so consecutive sends may go to the same
                    // enterprise endpoint. The name at the same index feeds Server_name.
                    if (Enterprise_IP_addresses.Count > 0)
                    {
                        ID_Enterprise = Random_object.Next(Enterprise_IP_addresses.Count);
                        IP_address_actual = Enterprise_IP_addresses[ID_Enterprise];
                        Enterprise_IP_actual_name = Enterprise_IP_names[ID_Enterprise];
                        return Enterprise_IP_addresses[ID_Enterprise];
                    }
                    else
                    {
                        // While First_send is true, or after the last entry, the index returns to
                        // 0. With three entries, the constructor's read and the first send both
                        // use 0, and later reads give 1, 2, 0, 1. Any other read, such as the one
                        // in Show_Settings, also advances the rotation.
                        if (IP_address_actual_ID + 1 < Server_IP_Addresses.Length && !First_send)
                        {
                            IP_address_actual_ID++;
                        }
                        else
                        {
                            IP_address_actual_ID = 0;
                        }
                        IP_address_actual = Server_IP_Addresses[IP_address_actual_ID];
                        return Server_IP_Addresses[IP_address_actual_ID];
                    }
                }
            }
        }
        /// <summary>
        /// Fixed endpoints cycled by IP_address. Uri.ToString drops the default port 80 and adds a
        /// trailing slash, and that is the form Server_name's switch compares against.
        /// </summary>
        private Uri[] Server_IP_Addresses = new Uri[3] { new Uri("http://203.0.113.218:80"), new Uri("http://203.0.113.219:80"), new Uri("http://203.0.113.222:80") };
        /// <summary>
        /// Endpoint chosen by the latest IP_address read; Server_name displays it.
        /// </summary>
        private Uri IP_address_actual;
        /// <summary>
        /// Recreated for each send inside Data_sender_do_work.
        /// </summary>
        HttpWebRequest HTTP_web_request;
        /// <summary>
        /// Stays true until the first background send has read IP_address, which keeps that first
        /// request on index 0.
        /// </summary>
        bool First_send = true;
        /// <summary>
        /// Position in Server_IP_Addresses for the round-robin. It is reset to 0 after the last
        /// entry, so it never exceeds the array's last index.
        /// </summary>
        ushort IP_address_actual_ID = 0;
        /// <summary>
        /// Written by Display_CPU on the UI thread and read by the worker to build the cpu field.
        /// </summary>
        private double CPU_last_value;
        /// <summary>
        /// Battery values copied from WMI by Load_battery_info. Each keeps its previous value, zero
        /// at start, when the WMI property is null or no battery is found.
        /// </summary>
        private ushort Battery_status_value;
        private uint Battery_design_capacity_value;
        /// <summary>
        /// Charge from 0 to 100, set from the power status each cycle and sent as
        /// estimated_charge_remaining.
        /// </summary>
        private float Battery_power_percent_value;
        /// <summary>
        /// Power status object fetched once in the constructor and read by Display_battery,
        /// Get_battery and Load_battery_info.
        /// </summary>
        private PowerStatus Power;
        private uint Battery_estimated_run_time_value;
        private uint Battery_full_charge_capacity_value;
        private uint Battery_time_value;
        private uint Battery_time_to_full_charge_value;
        /// <summary>
        /// Per-interface bytes received per second from the latest cycle. Get_network_download
        /// clears and refills it in Network_instances order.
        /// </summary>
        List<double> Network_Download_Last_values = new List<double>();
        /// <summary>
        /// Per-interface bytes sent per second, kept the same way by Get_network_upload.
        /// </summary>
        List<double> Network_Upload_Last_values = new List<double>();
        /// <summary>
        /// Totals across all interfaces from the latest cycle, sent as the 'all' entry.
        /// </summary>
        double Network_Download_Last_value_all = 0;
        double Network_Upload_Last_value_all = 0;
        /// <summary>
        /// Starts at 1 so that the first cycle's sample lands in the last slot of each plotted
        /// array; raised once per background send.
        /// </summary>
        ulong Sending_count = 1;
        /// <summary>
        /// Started by the streaming button for five and a half minutes. While it is enabled the
        /// server's streaming commands are ignored, and its tick turns streaming off.
        /// </summary>
        DispatcherTimer Timer_Streaming_Timeout;
        /// <summary>
        /// Seconds of battery life left, refreshed by the Get_battery getter. PowerStatus reports
        /// -1 when this is unknown, and the uint cast turns that into 4294967295, which is above
        /// the one-day limit Display_battery uses to hide the time.
        /// </summary>
        uint Battery_life_remaining;
        /// <summary>
        /// Enterprise endpoints and their display names, parsed from the registry as alternating
        /// name and URI items; the two lists share indexes.
        /// </summary>
        List<System.Uri> Enterprise_IP_addresses = new List<System.Uri>();
        List<string> Enterprise_IP_names = new List<string>();
        /// <summary>
        /// Raw comma-separated registry value; stays null when the agent's registry key does not
        /// exist.
        /// </summary>
        string Enterprise_IP_addresses_string;
        string[] Enterprise_IP_split;
        string Enterprise_IP_actual_name;
        /// <summary>
        /// Shared generator for the random enterprise endpoint pick.
        /// </summary>
        Random Random_object = new Random();

        /// <summary>
        /// Prepares icons, timers, counters, history buffers and endpoint settings without starting
        /// any timer; the first cycle runs from Loaded_event.
        /// </summary>
        public MainWindow()
        {
            // Must run first, because the grid offset computed below reads a canvas that is
            // created here.
            InitializeComponent();

            // Zjistím, zda už není program spuštěn a pokud ano, tak ho vypíchnu a končím
            This_instance = Process.GetCurrentProcess();
            // Another process with the same name means an instance is already running, so this one
            // exits with a fixed exit code before creating any tray icon.
            if (Process.GetProcessesByName(This_instance.ProcessName).Length > 1)
            {
                // The icons are still null at this point, so Hide_monitor_icons returns at its
                // null check.
                Hide_monitor_icons();
                System.Environment.Exit(1056);
            }

            // Vytvářím a nastavuji ikony
            NotifyIcon_main = new System.Windows.Forms.NotifyIcon();
            NotifyIcon_main.Icon = ZaldeLix.Properties.Resources.Icon;
            NotifyIcon_main.MouseClick += new System.Windows.Forms.MouseEventHandler(this.NotifyIconClick);
            NotifyIcon_main.Text = "Brilerix Monitor Agent";

            NotifyIcon_CPU = new System.Windows.Forms.NotifyIcon();
            NotifyIcon_CPU.Icon = ZaldeLix.Properties.Resources.CPU_0_;
            NotifyIcon_CPU.Text = "CPU: Unknown";

            NotifyIcon_RAM = new System.Windows.Forms.NotifyIcon();
            NotifyIcon_RAM.Icon = ZaldeLix.Properties.Resources.RAM_0_;
            NotifyIcon_RAM.Text = "RAM: Unknown";

            NotifyIcon_battery_status = new System.Windows.Forms.NotifyIcon();
            NotifyIcon_battery_status.Icon = ZaldeLix.Properties.Resources.Battery_83_;
            NotifyIcon_battery_status.Text = "Battery Life: Unknown\nUnknown time left";

            NotifyIcon_battery_charging = new System.Windows.Forms.NotifyIcon();
            NotifyIcon_battery_charging.Text = "Unknown charging status";

            NotifyIcon_network_download = new System.Windows.Forms.NotifyIcon();
            NotifyIcon_network_download.Icon = ZaldeLix.Properties.Resources.Download_0_;
            NotifyIcon_network_download.Text = "Network download: Unknown\n? bits/second";

            NotifyIcon_network_upload = new System.Windows.Forms.NotifyIcon();
            NotifyIcon_network_upload.Icon = ZaldeLix.Properties.Resources.Upload_0_;
            NotifyIcon_network_upload.Text = "Network upload: Unknown\n? bits/second";

            // A missing or empty FirstLaunch value counts as a first start. The marker is written
            // before the wizard opens, so the wizard appears only once even if it is cancelled;
            // Registry.GetValue returns null when the key itself does not exist.
            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "FirstLaunch", "") == null || Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "FirstLaunch", "").ToString() == "")
            {
                Registry.SetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "FirstLaunch", "False");
                Wizzard Setup_Wizzard = new Wizzard();
                Setup_Wizzard.ShowDialog();
                if (Setup_Wizzard.DialogResult.HasValue && Setup_Wizzard.DialogResult.Value)
                {
                    Show_notify_icons();
                }
            }

            // Runs on every start, with or without the wizard, so icon visibility always reflects
            // the registry values at launch.
            Show_notify_icons();

            // The window opens in the standard layout; Loaded_event collapses the expert-only
            // elements to match.
            Mode = Mode_enum.Standard;

            // Nastavení pro odesílání dat
            Timer_sender = new DispatcherTimer();
            Timer_sender.Tick += new EventHandler(Timer_sender_Tick);
            Timer_sender_interval = 2;
            Timer_sender.Interval = new TimeSpan(0, 0, Timer_sender_interval);
            // Nastavíme ještě DispatcherTimer pro obnovování na každý interval jedna vteřina
            Timer_refreshing = new DispatcherTimer();
            Timer_refreshing.Tick += new EventHandler(Timer_refreshing_Tick);
            Timer_refreshing.Interval = new TimeSpan(0, 0, 1);


            // Příprava na výpočty
            CPU = new PerformanceCounter();
            RAM = new PerformanceCounter();
            Harddisk_read = new PerformanceCounter();
            Harddisk_write = new PerformanceCounter();
            // Network interface instances are listed once here, and the counter arrays below are
            // sized to that count.
            Network_interface = new System.Diagnostics.PerformanceCounterCategory("Network Interface");
            Network_instances = Network_interface.GetInstanceNames();
            Network_download = new PerformanceCounter[Network_instances.Length];
            for (uint Network_interface_ID = 0; Network_interface_ID < Network_download.Length; Network_interface_ID++)
                Network_download[Network_interface_ID] = new PerformanceCounter();
            Network_upload = new PerformanceCounter[Network_instances.Length];
            for (uint Network_interface_ID = 0; Network_interface_ID < Network_upload.Length; Network_interface_ID++)
                Network_upload[Network_interface_ID] = new PerformanceCounter();

            // Nastavení čar v grafu
            CPU_graph_horizontal_lines = new Line[9];
            Harddisk_graph_horizontal_lines = new Line[9];
            Network_graph_horizontal_lines = new Line[9];

            // 300 / 2 gives 150 slots, enough for the 148 vertical lines drawn at the 2-second
            // interval and for the 18 drawn at 15 seconds.
            CPU_graph_vertical_lines = new Line[300 / Timer_sender_interval];
            Harddisk_graph_vertical_lines = new Line[300 / Timer_sender_interval];
            Network_graph_vertical_lines = new Line[300 / Timer_sender_interval];

            // Příprava na vykrslování CPU a RAM
            // Nastavení front
            CPU_Queue_Streaming_On = new Queue(150);
            RAM_Queue_Streaming_On = new Queue(150);
            Harddisk_read_queue_Streaming_On = new Queue(150);
            Harddisk_write_queue_Streaming_On = new Queue(150);
            Network_download_queue_Streaming_On = new Queue(150);
            Network_upload_queue_Streaming_On = new Queue(150);

            CPU_Queue_Streaming_Off = new Queue(20);
            RAM_Queue_Streaming_Off = new Queue(20);
            Harddisk_read_queue_Streaming_Off = new Queue(20);
            Harddisk_write_queue_Streaming_Off = new Queue(20);
            Network_download_queue_Streaming_Off = new Queue(20);
            Network_upload_queue_Streaming_Off = new Queue(20);

            // Nastavení polí
            CPU_Array_Streaming_On = new uint[150];
            RAM_Array_Streaming_On = new uint[150];
            Harddisk_Array_read_Streaming_On = new uint[150];
            Harddisk_Array_write_Streaming_On = new uint[150];
            Network_Array_download_Streaming_On = new uint[150];
            Network_Array_upload_Streaming_On = new uint[150];

            CPU_Array_Streaming_Off = new uint[20];
            RAM_Array_Streaming_Off = new uint[20];
            Harddisk_Array_read_Streaming_Off = new uint[20];
            Harddisk_Array_write_Streaming_Off = new uint[20];
            Network_Array_download_Streaming_Off = new uint[20];
            Network_Array_upload_Streaming_Off = new uint[20];

            CPU_Array_Streaming_On_Sorted = new uint[150];
            RAM_Array_Streaming_On_Sorted = new uint[150];
            Harddisk_Array_read_Streaming_On_Sorted = new uint[150];
            Harddisk_Array_write_Streaming_On_Sorted = new uint[150];
            Network_Array_download_Streaming_On_Sorted = new uint[150];
            Network_Array_upload_Streaming_On_Sorted = new uint[150];

            CPU_Array_Streaming_Off_Sorted = new uint[20];
            RAM_Array_Streaming_Off_Sorted = new uint[20];
            Harddisk_Array_read_Streaming_Off_Sorted = new uint[20];
            Harddisk_Array_write_Streaming_Off_Sorted = new uint[20];
            Network_Array_download_Streaming_Off_Sorted = new uint[20];
            Network_Array_upload_Streaming_Off_Sorted = new uint[20];

            // Grid line spacing is fixed from the canvas height at construction.
            Graph_line_vertical_offset = Canvas_CPU_RAM_graph_grid.Height / 10;

            // The handler is attached once, and each RunWorkerAsync call runs one send.
            Data_sender = new BackgroundWorker();
            Data_sender.DoWork += new DoWorkEventHandler(Data_sender_do_work);

            // Counter for the System Up Time value, configured on each read.
            Server_uptime = new PerformanceCounter();

            // The interval is set and the timer started by button_Streaming_Click.
            Timer_Streaming_Timeout = new DispatcherTimer();
            Timer_Streaming_Timeout.Tick += new EventHandler(Timer_Streaming_Timeout_Tick);

            Power = System.Windows.Forms.SystemInformation.PowerStatus;

            // GetValue returns null only when the key is absent. A missing value yields the empty
            // default, which the check below treats as no enterprise list.
            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "SpecialIPAddresses", "") != null)
            {
                Enterprise_IP_addresses_string = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "SpecialIPAddresses", "").ToString();
            }

            if (Enterprise_IP_addresses_string != null && Enterprise_IP_addresses_string != "")
            {
                // Items alternate name and URI, and the loop steps through the pairs from index 1,
                // so an odd trailing item is dropped. Five items give two pairs and the fifth is
                // ignored.
                Enterprise_IP_split = Enterprise_IP_addresses_string.Split(',');
                for (uint i = 1; i < Enterprise_IP_split.Length; i += 2)
                {
                    Enterprise_IP_names.Add(Enterprise_IP_split[i - 1]);
                    Enterprise_IP_addresses.Add(new Uri(Enterprise_IP_split[i]));
                }
            }

            // This first read of IP_address happens while First_send is still true. It sets the
            // endpoint and the enterprise name so Server_name has values before any send.
            IP_address_actual = IP_address;
        }

        /// <summary>
        /// Sets the visibility of the six metric icons from their registry flags; the main icon is
        /// left alone.
        /// </summary>
        private void Show_notify_icons()
        {
 	        Methods Methods_instance = new Methods();

            // Kontrola zda uživatel chce zobrazit Notify Icons CPU usage
            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ShowCPUInfo", "") != null)
            {
                // If the key exists but the value does not, GetValue hands back the empty default
                // and To_Boolean decides. The else branch covers only a missing key, which keeps
                // the icon hidden.
                NotifyIcon_CPU.Visible = Methods_instance.To_Boolean(Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ShowCPUInfo", "").ToString());
            }
            else
            {
                NotifyIcon_CPU.Visible = false;
            }

            // Kontrola zda uživatel chce zobrazit Notify Icons RAM usage
            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ShowRAMInfo", "") != null)
            {
                NotifyIcon_RAM.Visible = Methods_instance.To_Boolean(Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ShowRAMInfo", "").ToString());
            }
            else
            {
                NotifyIcon_RAM.Visible = false;
            }

            // Kontrola zda uživatel chce zobrazit Notify Icons Battery charger status
            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ShowBatteryChargerInfo", "") != null)
            {
                NotifyIcon_battery_charging.Visible = Methods_instance.To_Boolean(Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ShowBatteryChargerInfo", "").ToString());
            }
            else
            {
                NotifyIcon_battery_charging.Visible = false;
            }

            // Kontrola zda uživatel chce zobrazit Notify Icons Battery status
            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ShowBatteryStatusInfo", "") != null)
            {
                NotifyIcon_battery_status.Visible = Methods_instance.To_Boolean(Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ShowBatteryStatusInfo", "").ToString());
            }
            else
            {
                NotifyIcon_battery_status.Visible = false;
            }

            // Kontrola zda uživatel chce zobrazit Notify Icons Download
            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ShowNetworkDownloadInfo", "") != null)
            {
                NotifyIcon_network_download.Visible = Methods_instance.To_Boolean(Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ShowNetworkDownloadInfo", "").ToString());
            }
            else
            {
                NotifyIcon_network_download.Visible = false;
            }

            // Kontrola zda uživatel chce zobrazit Notify Icons Upload
            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ShowNetworkUploadInfo", "") != null)
            {
                NotifyIcon_network_upload.Visible = Methods_instance.To_Boolean(Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ShowNetworkUploadInfo", "").ToString());
            }
            else
            {
                NotifyIcon_network_upload.Visible = false;
            }
        }

        /// <summary>
        /// Fires once after the manual streaming period: streaming goes off and the timer stops,
        /// which also lets the server's streaming commands take effect again.
        /// </summary>
        void Timer_Streaming_Timeout_Tick(object Sender, EventArgs Event_Arguments)
        {
            Streaming_toggle("off");
            Timer_Streaming_Timeout.Stop();
        }

        /// <summary>
        /// Full OS version string from Environment.OSVersion, sent inside the OS field.
        /// </summary>
        public string Operation_system_version
        {
            get { return Environment.OSVersion.ToString(); }
        }
        /// <summary>
        /// Describes the operating system rather than the process, so a 32-bit process on 64-bit
        /// Windows still reports 64bit.
        /// </summary>
        public string Operation_system_architecture
        {
            get
            {
                if (Environment.Is64BitOperatingSystem)
                    return "64bit";
                else
                    return "32bit";
            }
        }

        /// <summary>
        /// Logical processor count as text.
        /// </summary>
        public string CPU_cores
        {
            get
            {
                return Environment.ProcessorCount.ToString();
            }
        }
        /// <summary>
        /// Reads the identifier string of processor 0 from HKLM. IndexOf greater than 0 means "64"
        /// appears somewhere after the first character, which yields 64bit.
        /// </summary>
        public string CPU_architecture
        {
            get
            {
                Microsoft.Win32.RegistryKey key;
                key = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
                if (key.GetValue("Identifier").ToString().IndexOf("64") > 0)
                    return "64bit";
                else
                    return "32bit";
            }
        }
        /// <summary>
        /// Value of the PROCESSOR_ARCHITECTURE environment variable, or null if it is unset, which
        /// then adds nothing to the OS text.
        /// </summary>
        public string CPU_type
        {
            get
            {
                return Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            }
        }
        /// <summary>
        /// Derived from Operation_system_architecture: anything other than 32bit maps to
        /// windows_64.
        /// </summary>
        public string Platform
        {
            get
            {
                if (Operation_system_architecture == "32bit")
                    return "windows_32";
                else
                    return "windows_64";
            }
        }
        /// <summary>
        /// Object-typed so WMI values can be assigned directly. The setter unboxes with a cast, so
        /// it accepts only a boxed ushort and throws InvalidCastException for any other boxed type.
        /// </summary>
        public object Battery_status
        {
            get { return Battery_status_value; }
            set { Battery_status_value = (ushort)value; }
        }

        /// <summary>
        /// Same unboxing rule as Battery_status, but only a boxed uint is accepted; the same holds
        /// for the remaining object-typed battery properties.
        /// </summary>
        public object Design_capacity
        {
            get { return Battery_design_capacity_value; }
            set { Battery_design_capacity_value = (uint)value; }
        }
        /// <summary>
        /// A plain float, set from the power status rather than from WMI.
        /// </summary>
        public float Battery_power_percent
        {
            get { return Battery_power_percent_value; }
            set { Battery_power_percent_value = value; }
        }
        public object Estimated_run_time
        {
            get { return Battery_estimated_run_time_value; }
            set { Battery_estimated_run_time_value = (uint)value; }
        }
        public object Full_charge_capacity
        {
            get { return Battery_full_charge_capacity_value; }
            set { Battery_full_charge_capacity_value = (uint)value; }
        }
        public object Time_on_battery
        {
            get { return Battery_time_value; }
            set{ Battery_time_value = (uint)value; }
        }
        public object Time_to_full_charge
        {
            get{ return Battery_time_to_full_charge_value;}
            set{ Battery_time_to_full_charge_value = (uint)value; }
        }

        // Thread methods
        private void Data_sender_do_work(object sender, DoWorkEventArgs e)
        {
            // Starts null. The first += turns it into the opening brace, because concatenating
            // null with a string yields that string.
            String Network_traffic_each_interface = null;

            // Reading IP_address here advances the endpoint rotation, so each send may target a
            // different server.
            HTTP_web_request = (HttpWebRequest)WebRequest.Create(IP_address);

            // Cleared only after that first read, so the first send stays on index 0 like the
            // constructor's read.
            if (First_send)
            {
                First_send = false;
            }

            String Outgoing_form_data = null;

            // Credentials come from the settings that Load_Creditials refreshed from the registry
            // earlier in the same tick; every value is URL-escaped.
            Outgoing_form_data += "secret=" + Uri.EscapeDataString(ZaldeLix.Properties.Settings.Default.Secret_key);
            Outgoing_form_data += "&petname=" + Uri.EscapeDataString(ZaldeLix.Properties.Settings.Default.Server_petname);
            Outgoing_form_data += "&email=" + Uri.EscapeDataString(ZaldeLix.Properties.Settings.Default.Contact_e_mail);
            Outgoing_form_data += "&agent_version=" + Uri.EscapeDataString(System.Windows.Forms.Application.ProductVersion);
            Outgoing_form_data += "&company=" + Uri.EscapeDataString(ZaldeLix.Properties.Settings.Default.Company_name);
            Outgoing_form_data += "&host=" + Uri.EscapeDataString(ZaldeLix.Properties.Settings.Default.Server_host);
            // CPU is reported as all system time: cpu_used and cpu_system carry the same value,
            // cpu_user is 0 and cpu_free is 100 minus it. For example, 37.5 gives cpu_free 62.5,
            // and a failed counter read of -1 gives 101. The JSON is base64-encoded and then
            // URL-escaped, because base64 output can contain +, / and =.
            Outgoing_form_data += "&cpu=" + Uri.EscapeDataString(To_Base_64("{\"cpu_used\": " + Fix_decimal_point(CPU_last_value) + ", \"cpu_user\": 0, \"cpu_system\": " + Fix_decimal_point(CPU_last_value) + ", \"cpu_free\": " + Fix_decimal_point(100 - CPU_last_value) + "}"));

            // Uptime seconds are turned into text by the day/hour/minute formatter below; for
            // example, 93784 becomes "1 day, 2:03".
            Outgoing_form_data += "&server_uptime=" + Uri.EscapeDataString(Format_time_to_Brilerix_format(Get_server_uptime()));

            // Memory follows the CPU pattern, using the committed-bytes percentage from
            // RAM_last_value.
            Outgoing_form_data += "&memory=" + Uri.EscapeDataString(To_Base_64("{\"mem_used\": " + Fix_decimal_point(RAM_last_value) + ", \"mem_user\": 0, \"mem_system\": " + Fix_decimal_point(RAM_last_value) + ", \"mem_free\": " + Fix_decimal_point(100 - RAM_last_value) + "}"));

            // Load averages are always sent as zeros.
            Outgoing_form_data += "&loadavg=" + Uri.EscapeDataString(To_Base_64("{\"load_one\": 0, \"load_five\": 0, \"load_fifteen\": 0}"));

            // The version field is written as a parenthesised pair in the same text style, not as
            // a JSON array.
            Outgoing_form_data += "&OS=" + Uri.EscapeDataString(To_Base_64("{\"version\": (\"" + Operation_system_version + "\",\"" + Operation_system_architecture + "\"),\"cpu_cores\": " + CPU_cores + ",\"machine\": \"" + CPU_architecture + "\",\"processor\": \"" + CPU_type + "\",\"platform\": \"" + Platform + "\"}"));

            // Battery figures are the values Load_battery_info stored earlier in this tick; any
            // that WMI never supplied go out as 0.
            Outgoing_form_data += "&windows_info=" + Uri.EscapeDataString(To_Base_64("{\"battery_status\": " + Battery_status + ", \"design_capacity\": " + Design_capacity + ", \"estimated_charge_remaining\": " + Battery_power_percent + ",\"estimated_run_time\": " + Estimated_run_time + ",\"full_charge_capacity\": " + Full_charge_capacity + ",\"time_on_battery\": " + Time_on_battery + ",\"time_to_full_charge\": " + Time_to_full_charge + "}"));

            Outgoing_form_data += "&networktraffic=";
            // Builds dictionary-like text: one 'enN' entry per instance index, holding truncated
            // download and upload bytes per second, then an 'all' total. With two interfaces it
            // reads {'en0': (1200, 300), 'en1': (0, 0), 'all': (1200, 300)}.
            Network_traffic_each_interface += "{";
            for (uint Network_interface_ID = 0; Network_interface_ID < Network_instances.Length; Network_interface_ID++)
            {
                // When either list is empty, for example before any sample exists, every interface
                // is sent as a zero pair.
                if (Network_Download_Last_values.Count > 0 && Network_Upload_Last_values.Count > 0)
                {
                    // An index past a list's end throws ArgumentOutOfRangeException, which is
                    // caught and replaced by a zero pair.
                    try
                    {
                         Network_traffic_each_interface = Network_traffic_each_interface + "'en" + Network_interface_ID + "': (" + (uint)Network_Download_Last_values[(int)Network_interface_ID] + ", " + (uint)Network_Upload_Last_values[(int)Network_interface_ID] + "), ";
                    }
                    catch
                    {
                         Network_traffic_each_interface += "'en" + Network_interface_ID + "': (0, 0), ";
                    }
                }
                else
                {
                     Network_traffic_each_interface += "'en" + Network_interface_ID + "': (0, 0), ";
                }
            }
             Network_traffic_each_interface += "'all': (" + (uint)Network_Download_Last_value_all + ", " + (uint)Network_Upload_Last_value_all + ")}";

            Outgoing_form_data += Uri.EscapeDataString(To_Base_64(Network_traffic_each_interface));

            // The whole form is encoded as UTF-8, and ContentLength is that byte count, set before
            // the request stream is opened.
            byte[] Data_Bytes = System.Text.Encoding.UTF8.GetBytes(Outgoing_form_data);

            HTTP_web_request.Method = "POST";
            HTTP_web_request.ContentType = "application/x-www-form-urlencoded";
            HTTP_web_request.ContentLength = Data_Bytes.Length;

            try
            {
                // Open data steam and write the request buffer
                using (Stream Request_stream = HTTP_web_request.GetRequestStream())
                {
                    // The using block closes the request stream, which finishes the body before
                    // GetResponse waits for the reply.
                    Request_stream.Write(Data_Bytes, 0, Data_Bytes.Length);
                }

                // Verify the request response
                using (WebResponse HTTP_web_response = HTTP_web_request.GetResponse())
                {
                    // Read the response, a plain-text command
                    Stream Response_stream = HTTP_web_response.GetResponseStream();
                    StreamReader Response_reader = new StreamReader(Response_stream);
                    // The reply is matched as exact text, so any other reply, including an empty
                    // one, changes nothing.
                    String Incoming_text = Response_reader.ReadToEnd();
                    switch (Incoming_text)
                    {
                        case "streaming off":
                            // Server streaming commands are ignored while the manual streaming
                            // timer runs. A new state reaches the UI on the next tick, when
                            // Timer_sender_Tick_method calls Streaming_toggle.
                            if (!Timer_Streaming_Timeout.IsEnabled)
                            {
                                Streaming = Streaming_enum.Off;
                            }
                            break;
                        case "streaming on":
                            if (!Timer_Streaming_Timeout.IsEnabled)
                            {
                                Streaming = Streaming_enum.On;
                            }
                            break;
                        case "stop":
                            // Sending_toggle touches controls and the timer, so it is marshalled
                            // to the UI thread, and Invoke waits until it has run.
                            this.Dispatcher.Invoke(
                                System.Windows.Threading.DispatcherPriority.Normal,
                                new System.Action(
                                      delegate()
                                      {
                                          Sending_toggle(true);
                                      }
                                )
                            );
                            break;
                        case "Bad user credentials.":
                            // A credential rejection stops sending the same way, before the
                            // message box is shown.
                            this.Dispatcher.Invoke(
                                System.Windows.Threading.DispatcherPriority.Normal,
                                new System.Action(
                                      delegate()
                                      {
                                          Sending_toggle(true);
                                      }
                                )
                            );
                            MessageBox.Show("Given correct login account Brilerix. If you did not receive the information, you can get free after registration on Brilerix.example. Then just put in the application settings.", "Bad user credentials", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                            break;
                    }

                    // Close connection to stream and server
                    Response_reader.Close();
                    Response_stream.Close();
                    HTTP_web_response.Close();
                }
            }
            catch (Exception)
            {
            }
            // Counts every attempt that got past building the request, successful or not. The
            // Get_* methods use it to right-align their plotted samples.
            Sending_count++;
        }
        /// <summary>
        /// Applies the Streaming state to the send interval and the status visuals.
        /// Timer_sender_Tick_method calls it every tick, so a state set by the worker thread
        /// appears one tick later; any string other than "on" or "off" only reapplies the current
        /// interval.
        /// </summary>
        private void Streaming_toggle(String Value)
        {
            switch (Value)
            {
                case "on":
                    Streaming = Streaming_enum.On;
                    Timer_sender_interval = 2;
                    Label_streaming_status.Content = "Streaming ON";
                    Image_Streaming.Source = ImageSource_from_file("Streaming ON.png");
                    Image_Streaming_StatusBar.Source = ImageSource_from_file("Streaming ON.png");
                    break;
                case "off":
                    Streaming = Streaming_enum.Off;
                    // Cycles run every 15 seconds while streaming is off, and
                    // Graph_line_horizontal_offset then spaces 20 points across the graph.
                    Timer_sender_interval = 15;
                    Label_streaming_status.Content = "Streaming OFF";
                    Image_Streaming.Source = ImageSource_from_file("Streaming OFF.png");
                    Image_Streaming_StatusBar.Source = ImageSource_from_file("Streaming OFF.png");
                    break;
            }
            // Also replaces the 1-second restart interval set by Sending_toggle and Show_Settings.
            Timer_sender.Interval = new TimeSpan(0, 0, Timer_sender_interval);
        }

        /// <summary>
        /// Double.ToString follows the current culture, so a comma decimal separator is swapped for
        /// a dot to keep the JSON numbers readable as numbers; "12,5" becomes "12.5".
        /// </summary>
        private String Fix_decimal_point(double Value)
        {
            return Value.ToString().Replace(",", ".");
        }

        /// <summary>
        /// Flips between running and stopped. Stop = true forces the stopped branch even when
        /// sending is already stopped, which is how the worker's stop and credential replies use
        /// it.
        /// </summary>
        private void Sending_toggle(Boolean Stop = false)
        {
            if (Sending == Sending_enum.Run || Stop)
            {
                Timer_sender.Stop();
                Sending = Sending_enum.Stopped;
                Label_streaming_status.Content = "Sending stopped";
                Button_Start_Stop.Content = "Start";
                Image_Start_Stop.Source = ImageSource_from_file("Start.png");
                // Leaves the expert layout first; Mode_toggle's expert branch runs whatever the
                // sending state is.
                if (Mode == Mode_enum.Expert)
                {
                    Mode_toggle();
                }

                // Must come after Mode_toggle, which makes the progress bars visible again when it
                // returns to the standard layout.
                Grid_Real_time_monitoring_progressbars.Visibility = System.Windows.Visibility.Collapsed;

                Button_Start.Visibility = System.Windows.Visibility.Visible;

            }
            else if (Sending == Sending_enum.Stopped && !Stop)
            {
                // Restarts with a 1-second interval so the first send comes quickly; the next
                // tick's Streaming_toggle restores 2 or 15 seconds.
                Timer_sender.Interval = new TimeSpan(0, 0, 1);
                Timer_sender.Start();
                Sending = Sending_enum.Run;
                Label_streaming_status.Content = "Sending started";
                Button_Start_Stop.Content = "Stop";
                Image_Start_Stop.Source = ImageSource_from_file("Stop.png");
                Grid_Real_time_monitoring_progressbars.Visibility = System.Windows.Visibility.Visible;
                Button_Start.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Loads an image from the Resources folder at the application's site of origin, not from
        /// the compiled resources. On any failure it shows a message box and returns null, which
        /// leaves the target without an image.
        /// </summary>
        private ImageSource ImageSource_from_file(String Path)
        {
            try
            {
                ImageSourceConverter c = new ImageSourceConverter();
                return (ImageSource)c.ConvertFrom("pack://siteoforigin:,,,/Resources/" + Path);
            }
            catch
            {
                MessageBox.Show("Some of the graphic files needed to run the application is not available. Please install the latest version, which should eliminate this problem.", "Missing resources", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                return null;
            }
        }
        /// <summary>
        /// Formats a duration in seconds. A day or more gives "N day(s), H:MM", an hour or more
        /// gives "H:MM", and anything shorter gives "N minute(s) " with a trailing space; leftover
        /// seconds are dropped. For example, 93784 s gives "1 day, 2:03", 3725 s gives "1:02" and
        /// 45 s gives "0 minute ".
        /// </summary>
        private String Format_time_to_Brilerix_format(double Time_value)
        {
            // Convert.ToInt32 rounds the counter's double to the nearest whole second.
            int Days = 0; int Hours = 0; int Minutes = 0; int Seconds = Convert.ToInt32(Time_value);
            String Composition = "";

            if (Seconds / 60 / 60 / 24 >= 1)
            {
                Days = Seconds / 60 / 60 / 24;
                Seconds = Seconds - (Days * 24 * 60 * 60);
            }
            if (Seconds / 60 / 60 >= 1)
            {
                Hours = Seconds / 60 / 60;
                Seconds = Seconds - (Hours * 60 * 60);
            }
            if (Seconds / 60 >= 1)
            {
                Minutes = Seconds / 60;
                Seconds = Seconds - (Minutes * 60);
            }
            // Minutes are padded to two digits only in the hour forms.
            if (Hours >= 1 || Days >= 1)
            {
                if (Days >= 1)
                {
                    Composition = Inflection((uint)Days, " day") + ", " + Hours + ":" + Minutes.ToString("00");
                }
                else
                {
                    Composition = Hours + ":" + Minutes.ToString("00");
                }
            }
            else
            {
                Composition = Inflection((uint)Minutes, " minute") + " ";
            }
            return Composition;
        }
        /// <summary>
        /// Adds "s" only when the number is above 1, so 0 and 1 both stay singular: Inflection(0, "
        /// hour") gives "0 hour", and Inflection(2, " hour") gives "2 hours".
        /// </summary>
        private String Inflection(uint Number, String Text)
        {
            String Text_inflected = Text;
            if (Number > 1)
                Text_inflected = Text + "s";
            return Number + Text_inflected;
        }
        /// <summary>
        /// Seconds since boot from the System Up Time counter, which has no instance; a failed read
        /// gives -1.
        /// </summary>
        private double Get_server_uptime()
        {
            return Get_counter_value(Server_uptime, "System", "System Up Time", null);
        }

        /// <summary>
        /// Encodes the text's UTF-8 bytes as base64, so the result is always plain ASCII.
        /// </summary>
        private String To_Base_64(String Text)
        {
            return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(Text));
        }

        //Timer methods
        private void Timer_sender_Tick(object sender, System.EventArgs e)
        {
            // Kept as a one-line forwarder so that Loaded_event can run the same cycle without a
            // timer event.
            Timer_sender_Tick_method();
        }
        /// <summary>
        /// Battery icons refresh every second, separately from the send cycle.
        /// </summary>
        private void Timer_refreshing_Tick(object Sender, EventArgs Event_Arguments)
        {
            Display_battery();
        }
        /// <summary>
        /// One send cycle on the UI thread, in an order that matters: interval and credentials
        /// first, then every sample, then the send, then the graphs, which read the arrays the
        /// samples have just rebuilt.
        /// </summary>
        private void Timer_sender_Tick_method()
        {
            if (Streaming == Streaming_enum.On)
            {
                Streaming_toggle("on");
            }
            else
            {
                Streaming_toggle("off");
            }

            // May open the settings dialog when a required value is empty, which stops
            // Timer_sender until the dialog is confirmed.
            Load_Creditials();
            Load_battery_info();

            Display_IP_addresses();
            // Display_CPU must come before Display_RAM, because it rewrites the peak label that
            // Display_RAM then appends to.
            Display_CPU();
            Display_RAM();
            Display_harddisk();
            Display_network();
            // Started once Display_network has refilled the per-interface lists that it sends,
            // so that it does not read them while they are cleared and refilled.
            if (!Data_sender.IsBusy)
            {
                Data_sender.RunWorkerAsync();
            }
            // Graphs are redrawn on every tick, even in the standard layout, where their borders
            // are collapsed or hidden.
            Display_graphs();

            // Shows IP_address_actual as it is at this moment; the worker changes it when it reads
            // IP_address.
            Label_IP_address.Content = Server_name;
        }
        /// <summary>
        /// Picks the battery tray icon by 17-point bands of charge and fills in both battery
        /// tooltips. For example, 70 % is below 83 and at least 66, so the 66 icon is used, and
        /// anything under 15 uses the lowest icon.
        /// </summary>
        private void Display_battery()
        {
            uint Battery_percent = Get_battery;
            String Remaining_time_value = "";
            String Remaining_time_text = "";
            String Battery_charing_status = "";
            if (Battery_percent >= 83)
            {
                NotifyIcon_battery_status.Icon = ZaldeLix.Properties.Resources.Battery_83_;
            }
            else if (Battery_percent < 83 && Battery_percent >= 66)
            {
                NotifyIcon_battery_status.Icon = ZaldeLix.Properties.Resources.Battery_66_;
            }
            else if (Battery_percent < 66 && Battery_percent >= 49)
            {
                NotifyIcon_battery_status.Icon = ZaldeLix.Properties.Resources.Battery_49_;
            }
            else if (Battery_percent < 49 && Battery_percent >= 32)
            {
                NotifyIcon_battery_status.Icon = ZaldeLix.Properties.Resources.Battery_32_;
            }
            else if (Battery_percent < 32 && Battery_percent >= 15)
            {
                NotifyIcon_battery_status.Icon = ZaldeLix.Properties.Resources.Battery_15_;
            }
            else
            {
                NotifyIcon_battery_status.Icon = ZaldeLix.Properties.Resources.Battery_0_;
            }

            // The remaining time is shown only when it is below one day (86400 s), which also
            // hides the wrapped value that results when the time is unknown.
            if (Battery_life_remaining < 60*60*24)
            {
                Remaining_time_value = Format_time(Battery_life_remaining);
                Remaining_time_text = " left";
            }

            NotifyIcon_battery_status.Text = "Battery life: " + Battery_percent + " %\n" + Remaining_time_value + Remaining_time_text;

            // Only Offline and Online are handled. An Unknown line status leaves the charging icon
            // as it was and clears its tooltip text.
            switch (Power.PowerLineStatus)
            {
                case System.Windows.Forms.PowerLineStatus.Offline:
                    NotifyIcon_battery_charging.Icon = ZaldeLix.Properties.Resources.Battery_discharging;
                    Battery_charing_status = "Battery is discharging";
                    break;
                case System.Windows.Forms.PowerLineStatus.Online:
                    NotifyIcon_battery_charging.Icon = ZaldeLix.Properties.Resources.Battery_charging;
                    Battery_charing_status = "Battery is charging";
                    break;
            }
            NotifyIcon_battery_charging.Text = Battery_charing_status;

        }
        /// <summary>
        /// Spells out hours, minutes and seconds, leaving out zero parts, with a comma after a part
        /// only when more follows. For example, 3725 gives "1 hour, 2 minutes, 5 seconds", 3605
        /// gives "1 hour, 5 seconds", 7200 gives "2 hours" and 0 gives an empty string.
        /// </summary>
        private String Format_time(uint Seconds_value)
        {
            String Composition = "";
            uint Hours = 0;
            uint Minutes = 0;
            uint Seconds = Seconds_value;

            if (Seconds >= 60 * 60)
            {
                Hours = Seconds / 3600;
                Seconds -= Hours * 60 * 60;
                if (Seconds != 0)
                {
                    Composition += Inflection(Hours, " hour") + ", ";
                }
                else
                {
                    Composition += Inflection(Hours, " hour");
                }
            }
            if (Seconds >= 60)
            {
                Minutes = Seconds / 60;
                Seconds -= Minutes * 60;
                if (Seconds != 0)
                {
                    Composition += Inflection(Minutes, " minute") + ", ";
                }
                else
                {
                    Composition += Inflection(Minutes, " minute");
                }
            }
            if (Seconds != 0)
            {
                Composition += Inflection(Seconds, " second");
            }
            return Composition;
        }
        /// <summary>
        /// Queries Win32_Battery through WMI on every send cycle. With several batteries, each one
        /// overwrites the fields in turn, so the last battery with a non-null property wins; with
        /// none, the fields keep their earlier values.
        /// </summary>
        private void Load_battery_info()
        {
            // The charge in percent, for estimated_charge_remaining in windows_info.
            Battery_power_percent = Power.BatteryLifePercent * 100;

            ManagementObjectSearcher WmiSerachPattern = new ManagementObjectSearcher("SELECT * FROM Win32_Battery");
            ManagementObjectCollection WmiSerachResult = WmiSerachPattern.Get();

            foreach (ManagementObject WmiBattery in WmiSerachResult)
            {
                // Each null check keeps a property's previous value when this battery does not
                // report it.
                if (WmiBattery["BatteryStatus"] != null)
                {
                    Battery_status = WmiBattery["BatteryStatus"];
                }

                if (WmiBattery["DesignCapacity"] != null)
                {
                    Design_capacity = WmiBattery["DesignCapacity"];
                }

                if (WmiBattery["EstimatedRunTime"] != null)
                {
                    Estimated_run_time = WmiBattery["EstimatedRunTime"];
                }

                if (WmiBattery["FullChargeCapacity"] != null)
                {
                    Full_charge_capacity = WmiBattery["FullChargeCapacity"];
                }

                if (WmiBattery["TimeOnBattery"] != null)
                {
                    Time_on_battery = WmiBattery["TimeOnBattery"];
                }
                if (WmiBattery["TimeToFullCharge"] != null)
                {
                    Time_to_full_charge = WmiBattery["TimeToFullCharge"];
                }
                // Each result object, the collection and the searcher are disposed to release
                // their WMI resources.
                WmiBattery.Dispose();
            }
            WmiSerachResult.Dispose();
            WmiSerachPattern.Dispose();
        }

        /// <summary>
        /// Copies five values from the agent's registry key under HKEY_CURRENT_USER into the
        /// application settings on every cycle and saves them, so the settings always follow the
        /// registry. A missing key or value yields an empty string.
        /// </summary>
        private void Load_Creditials()
        {
            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ServerPetname", "") != null)
            {
                ZaldeLix.Properties.Settings.Default.Server_petname = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ServerPetname", "").ToString();
            }
            else
            {
                ZaldeLix.Properties.Settings.Default.Server_petname = "";
            }

            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ContactEmail", "") != null)
            {
                ZaldeLix.Properties.Settings.Default.Contact_e_mail = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ContactEmail", "").ToString();
            }
            else
            {
                ZaldeLix.Properties.Settings.Default.Contact_e_mail = "";
            }

            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "SecretKey", "") != null)
            {
                ZaldeLix.Properties.Settings.Default.Secret_key = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "SecretKey", "").ToString();
            }
            else
            {
                ZaldeLix.Properties.Settings.Default.Secret_key = "";
            }

            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ServerHost", "") != null)
            {
                ZaldeLix.Properties.Settings.Default.Server_host = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "ServerHost", "").ToString();
            }
            else
            {
                ZaldeLix.Properties.Settings.Default.Server_host = "";
            }

            if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "CompanyName", "") != null)
            {
                ZaldeLix.Properties.Settings.Default.Company_name = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Brilerix\System_agent", "CompanyName", "").ToString();
            }
            else
            {
                ZaldeLix.Properties.Settings.Default.Company_name = "";
            }

            ZaldeLix.Properties.Settings.Default.Save();

            // The company name may be empty, but if any of the other four is empty the settings
            // dialog opens. Confirming that dialog calls this method again, so the dialog keeps
            // returning until all four are filled or it is cancelled.
            if (ZaldeLix.Properties.Settings.Default.Server_petname == "" || ZaldeLix.Properties.Settings.Default.Contact_e_mail == "" || ZaldeLix.Properties.Settings.Default.Secret_key == "" || ZaldeLix.Properties.Settings.Default.Server_host == "")
            {
                Show_Settings();
            }
        }
        /// <summary>
        /// Rebuilds all three graphs from scratch: grid lines on the *_graph_grid canvases and two
        /// semi-transparent filled polygons per graph on the *_graph canvases.
        /// </summary>
        private void Display_graphs()
        {
            // Vyčištění plátna
            foreach (Line Graph_line in Canvas_CPU_RAM_graph_grid.Children.OfType<Line>().ToList())
            {
                // Only Line children are removed from the grid canvases. ToList takes a copy
                // first, so removing items does not disturb the enumeration.
                Canvas_CPU_RAM_graph_grid.Children.Remove(Graph_line);
            }
            foreach (Line Graph_line in Canvas_harddisk_graph_grid.Children.OfType<Line>().ToList())
            {
                Canvas_harddisk_graph_grid.Children.Remove(Graph_line);
            }
            foreach (Line Graph_line in Canvas_network_graph_grid.Children.OfType<Line>().ToList())
            {
                Canvas_network_graph_grid.Children.Remove(Graph_line);
            }

            // Nine horizontal lines sit at one to nine tenths of the height, so the top and bottom
            // edges get none.
            for (uint Iterator = 0; Iterator < CPU_graph_horizontal_lines.Length; Iterator++)
            {
                CPU_graph_horizontal_lines[Iterator] = new Line();
                CPU_graph_horizontal_lines[Iterator].Stroke = new SolidColorBrush(Color.FromRgb(217, 217, 217));
                CPU_graph_horizontal_lines[Iterator].X1 = 0;
                CPU_graph_horizontal_lines[Iterator].Y1 = (Iterator + 1) * Graph_line_vertical_offset;
                CPU_graph_horizontal_lines[Iterator].X2 = Canvas_CPU_RAM_graph_grid.Width;
                CPU_graph_horizontal_lines[Iterator].Y2 = (Iterator + 1) * Graph_line_vertical_offset;
                CPU_graph_horizontal_lines[Iterator].StrokeThickness = 1;
                Canvas_CPU_RAM_graph_grid.Children.Add(CPU_graph_horizontal_lines[Iterator]);
            }
            for (uint Iterator = 0; Iterator < Harddisk_graph_horizontal_lines.Length; Iterator++)
            {
                Harddisk_graph_horizontal_lines[Iterator] = new Line();
                Harddisk_graph_horizontal_lines[Iterator].Stroke = new SolidColorBrush(Color.FromRgb(217, 217, 217));
                Harddisk_graph_horizontal_lines[Iterator].X1 = 0;
                Harddisk_graph_horizontal_lines[Iterator].Y1 = (Iterator + 1) * Graph_line_vertical_offset;
                Harddisk_graph_horizontal_lines[Iterator].X2 = Canvas_harddisk_graph_grid.Width;
                Harddisk_graph_horizontal_lines[Iterator].Y2 = (Iterator + 1) * Graph_line_vertical_offset;
                Harddisk_graph_horizontal_lines[Iterator].StrokeThickness = 1;
                Canvas_harddisk_graph_grid.Children.Add(Harddisk_graph_horizontal_lines[Iterator]);
            }
            for (uint Iterator = 0; Iterator < Network_graph_horizontal_lines.Length; Iterator++)
            {
                Network_graph_horizontal_lines[Iterator] = new Line();
                Network_graph_horizontal_lines[Iterator].Stroke = new SolidColorBrush(Color.FromRgb(217, 217, 217));
                Network_graph_horizontal_lines[Iterator].X1 = 0;
                Network_graph_horizontal_lines[Iterator].Y1 = (Iterator + 1) * Graph_line_vertical_offset;
                Network_graph_horizontal_lines[Iterator].X2 = Canvas_network_graph_grid.Width;
                Network_graph_horizontal_lines[Iterator].Y2 = (Iterator + 1) * Graph_line_vertical_offset;
                Network_graph_horizontal_lines[Iterator].StrokeThickness = 1;
                Canvas_network_graph_grid.Children.Add(Network_graph_horizontal_lines[Iterator]);
            }

            // Vertical lines follow the current interval: 300 / 2 - 2 = 148 lines while streaming
            // and 300 / 15 - 2 = 18 otherwise. They sit at x = (i + 1) * offset, which leaves both
            // edges bare.
            for (uint Iterator = 0; Iterator < (300 / Timer_sender_interval) - 2; Iterator++)
            {
                CPU_graph_vertical_lines[Iterator] = new Line();
                Harddisk_graph_vertical_lines[Iterator] = new Line();
                Network_graph_vertical_lines[Iterator] = new Line();
                CPU_graph_vertical_lines[Iterator].Stroke = new SolidColorBrush(Color.FromRgb(217, 217, 217));
                Harddisk_graph_vertical_lines[Iterator].Stroke = new SolidColorBrush(Color.FromRgb(217, 217, 217));
                Network_graph_vertical_lines[Iterator].Stroke = new SolidColorBrush(Color.FromRgb(217, 217, 217));
                CPU_graph_vertical_lines[Iterator].X1 = (Iterator + 1) * Graph_line_horizontal_offset;
                Harddisk_graph_vertical_lines[Iterator].X1 = (Iterator + 1) * Graph_line_horizontal_offset;
                Network_graph_vertical_lines[Iterator].X1 = (Iterator + 1) * Graph_line_horizontal_offset;
                CPU_graph_vertical_lines[Iterator].Y1 = 0;
                Harddisk_graph_vertical_lines[Iterator].Y1 = 0;
                Network_graph_vertical_lines[Iterator].Y1 = 0;
                CPU_graph_vertical_lines[Iterator].X2 = (Iterator + 1) * Graph_line_horizontal_offset;
                Harddisk_graph_vertical_lines[Iterator].X2 = (Iterator + 1) * Graph_line_horizontal_offset;
                Network_graph_vertical_lines[Iterator].X2 = (Iterator + 1) * Graph_line_horizontal_offset;
                CPU_graph_vertical_lines[Iterator].Y2 = Canvas_CPU_RAM_graph_grid.Height;
                Harddisk_graph_vertical_lines[Iterator].Y2 = Canvas_harddisk_graph_grid.Height;
                Network_graph_vertical_lines[Iterator].Y2 = Canvas_network_graph_grid.Height;
                CPU_graph_vertical_lines[Iterator].StrokeThickness = 1;
                Harddisk_graph_vertical_lines[Iterator].StrokeThickness = 1;
                Network_graph_vertical_lines[Iterator].StrokeThickness = 1;
                Canvas_CPU_RAM_graph_grid.Children.Add(CPU_graph_vertical_lines[Iterator]);
                Canvas_harddisk_graph_grid.Children.Add(Harddisk_graph_vertical_lines[Iterator]);
                Canvas_network_graph_grid.Children.Add(Network_graph_vertical_lines[Iterator]);
            }

            // Výplně grafů
            SolidColorBrush[] CPU_RAM_fill = new SolidColorBrush[2];
            for (uint Iterator = 0; Iterator < CPU_RAM_fill.Length; Iterator++)
            {
                CPU_RAM_fill[Iterator] = new SolidColorBrush();
            }

            SolidColorBrush[] Disk_fill = new SolidColorBrush[2];
            for (uint Iterator = 0; Iterator < Disk_fill.Length; Iterator++)
            {
                Disk_fill[Iterator] = new SolidColorBrush();
            }

            SolidColorBrush[] Network_fill = new SolidColorBrush[2];
            for (uint Iterator = 0; Iterator < Network_fill.Length; Iterator++)
            {
                Network_fill[Iterator] = new SolidColorBrush();
            }

            // Alpha 127 makes each fill about half transparent, so overlapping areas show both
            // series.
            CPU_RAM_fill[0].Color = Color.FromArgb(127, 43, 202, 70);
            CPU_RAM_fill[1].Color = Color.FromArgb(127, 34, 156, 228);

            Disk_fill[0].Color = Color.FromArgb(127, 128, 49, 167);
            Disk_fill[1].Color = Color.FromArgb(127, 145, 131, 46);

            Network_fill[0].Color = Color.FromArgb(127, 217, 75, 107);
            Network_fill[1].Color = Color.FromArgb(127, 72, 146, 210);

            // Házení
            Canvas_CPU_RAM_graph.Children.Clear();
            Canvas_harddisk_graph.Children.Clear();
            Canvas_network_graph.Children.Clear();

            PointCollection Point_RAM_Collection = new PointCollection();
            PointCollection Point_CPU_Collection = new PointCollection();

            PointCollection[] Point_Harddisk_Collections = new PointCollection[2];
            for (uint Disk_ID = 0; Disk_ID < Point_Harddisk_Collections.Length; Disk_ID++ )
                Point_Harddisk_Collections[Disk_ID] = new PointCollection();

            PointCollection[] Point_Network_Collections = new PointCollection[2];
            for (uint Network_adapter_ID = 0; Network_adapter_ID < Point_Network_Collections.Length; Network_adapter_ID++)
                Point_Network_Collections[Network_adapter_ID] = new PointCollection();

            // Streaming on plots 150 samples and off plots 20. Graph_line_horizontal_offset spaces
            // them so the last one lands on the right edge, for example 149 * (W / 149) = W.
            if (Streaming == Streaming_enum.On)
            {
                for (uint Iterator = 0; Iterator < 150; Iterator++)
                {
                    // Percent values map linearly onto the height with 0 at the bottom: on a
                    // 100-pixel canvas, 40 % gives y = 60.
                    Point_RAM_Collection.Add(new Point((Iterator * this.Graph_line_horizontal_offset), Canvas_CPU_RAM_graph_grid.Height - (Canvas_CPU_RAM_graph_grid.Height / 100 * RAM_Array_Streaming_On_Sorted[Iterator])));
                    Point_CPU_Collection.Add(new Point((Iterator * this.Graph_line_horizontal_offset), Canvas_CPU_RAM_graph_grid.Height - (Canvas_CPU_RAM_graph_grid.Height / 100 * CPU_Array_Streaming_On_Sorted[Iterator])));

                    // Disk and network series are scaled by their stored peaks, so the largest
                    // value seen so far reaches the top edge.
                    Point_Harddisk_Collections[0].Add(new Point((Iterator * this.Graph_line_horizontal_offset), Canvas_harddisk_graph_grid.Height - (Canvas_harddisk_graph_grid.Height / ZaldeLix.Properties.Settings.Default.Harddisk_maximum_read * Harddisk_Array_read_Streaming_On_Sorted[Iterator])));
                    Point_Harddisk_Collections[1].Add(new Point((Iterator * this.Graph_line_horizontal_offset), Canvas_harddisk_graph_grid.Height - (Canvas_harddisk_graph_grid.Height / ZaldeLix.Properties.Settings.Default.Harddisk_maximum_write * Harddisk_Array_write_Streaming_On_Sorted[Iterator])));

                    Point_Network_Collections[0].Add(new Point((Iterator * this.Graph_line_horizontal_offset), Canvas_network_graph_grid.Height - (Canvas_network_graph_grid.Height / ZaldeLix.Properties.Settings.Default.Network_maximum_download * Network_Array_download_Streaming_On_Sorted[Iterator])));
                    Point_Network_Collections[1].Add(new Point((Iterator * this.Graph_line_horizontal_offset), Canvas_network_graph_grid.Height - (Canvas_network_graph_grid.Height / ZaldeLix.Properties.Settings.Default.Network_maximum_upload * Network_Array_upload_Streaming_On_Sorted[Iterator])));
                }
            }
            else if (Streaming == Streaming_enum.Off)
            {
                for (uint Iterator = 0; Iterator < 20; Iterator++)
                {
                    Point_RAM_Collection.Add(new Point((Iterator * this.Graph_line_horizontal_offset), Canvas_CPU_RAM_graph_grid.Height - (Canvas_CPU_RAM_graph_grid.Height / 100 * RAM_Array_Streaming_Off_Sorted[Iterator])));
                    Point_CPU_Collection.Add(new Point((Iterator * this.Graph_line_horizontal_offset), Canvas_CPU_RAM_graph_grid.Height - (Canvas_CPU_RAM_graph_grid.Height / 100 * CPU_Array_Streaming_Off_Sorted[Iterator])));

                    Point_Harddisk_Collections[0].Add(new Point((Iterator * this.Graph_line_horizontal_offset), Canvas_harddisk_graph_grid.Height - (Canvas_harddisk_graph_grid.Height / ZaldeLix.Properties.Settings.Default.Harddisk_maximum_read * Harddisk_Array_read_Streaming_Off_Sorted[Iterator])));
                    Point_Harddisk_Collections[1].Add(new Point((Iterator * this.Graph_line_horizontal_offset), Canvas_harddisk_graph_grid.Height - (Canvas_harddisk_graph_grid.Height / ZaldeLix.Properties.Settings.Default.Harddisk_maximum_write * Harddisk_Array_write_Streaming_Off_Sorted[Iterator])));

                    Point_Network_Collections[0].Add(new Point((Iterator * this.Graph_line_horizontal_offset), Canvas_network_graph_grid.Height - (Canvas_network_graph_grid.Height / ZaldeLix.Properties.Settings.Default.Network_maximum_download * Network_Array_download_Streaming_Off_Sorted[Iterator])));
                    Point_Network_Collections[1].Add(new Point((Iterator * this.Graph_line_horizontal_offset), Canvas_network_graph_grid.Height - (Canvas_network_graph_grid.Height / ZaldeLix.Properties.Settings.Default.Network_maximum_upload * Network_Array_upload_Streaming_Off_Sorted[Iterator])));
                }
            }
            // The closing points at bottom right and bottom left turn each series line into an
            // area filled down to the baseline.
            Point_RAM_Collection.Add(new Point(Canvas_CPU_RAM_graph_grid.Width, Canvas_CPU_RAM_graph_grid.Height));
            Point_CPU_Collection.Add(new Point(Canvas_CPU_RAM_graph_grid.Width, Canvas_CPU_RAM_graph_grid.Height));

            Point_Harddisk_Collections[0].Add(new Point(Canvas_harddisk_graph_grid.Width, Canvas_harddisk_graph_grid.Height));
            Point_Harddisk_Collections[1].Add(new Point(Canvas_harddisk_graph_grid.Width, Canvas_harddisk_graph_grid.Height));

            Point_Network_Collections[0].Add(new Point(Canvas_network_graph_grid.Width, Canvas_network_graph_grid.Height));
            Point_Network_Collections[1].Add(new Point(Canvas_network_graph_grid.Width, Canvas_network_graph_grid.Height));

            Point_RAM_Collection.Add(new Point(0, Canvas_CPU_RAM_graph_grid.Height));
            Point_CPU_Collection.Add(new Point(0, Canvas_CPU_RAM_graph_grid.Height));

            Point_Harddisk_Collections[0].Add(new Point(0, Canvas_harddisk_graph.Height));
            Point_Harddisk_Collections[1].Add(new Point(0, Canvas_harddisk_graph.Height));

            Point_Network_Collections[0].Add(new Point(0, Canvas_network_graph.Height));
            Point_Network_Collections[1].Add(new Point(0, Canvas_network_graph.Height));

            Polygon Polygon_CPU_RAM_bottom = new Polygon();
            Polygon Polygon_CPU_RAM_top = new Polygon();

            Polygon[] Polygon_Harddisk_bottom_top = new Polygon[2];
            for (uint Disk_ID = 0; Disk_ID < Polygon_Harddisk_bottom_top.Length; Disk_ID++)
                Polygon_Harddisk_bottom_top[Disk_ID] = new Polygon();

            Polygon[] Polygon_Network_bottom_top = new Polygon[2];
            for (uint Network_adapter_ID = 0; Network_adapter_ID < Polygon_Network_bottom_top.Length; Network_adapter_ID++)
                Polygon_Network_bottom_top[Network_adapter_ID] = new Polygon();

            Polygon_CPU_RAM_bottom.Points = Point_RAM_Collection;
            Polygon_CPU_RAM_top.Points = Point_CPU_Collection;

            Polygon_Harddisk_bottom_top[0].Points = Point_Harddisk_Collections[0];
            Polygon_Harddisk_bottom_top[1].Points = Point_Harddisk_Collections[1];

            Polygon_Network_bottom_top[0].Points = Point_Network_Collections[0];
            Polygon_Network_bottom_top[1].Points = Point_Network_Collections[1];

            Polygon_CPU_RAM_bottom.Fill = CPU_RAM_fill[0];
            Polygon_CPU_RAM_top.Fill = CPU_RAM_fill[1];

            Polygon_Harddisk_bottom_top[0].Fill = Disk_fill[0];
            Polygon_Harddisk_bottom_top[1].Fill = Disk_fill[1];

            Polygon_Network_bottom_top[0].Fill = Network_fill[0];
            Polygon_Network_bottom_top[1].Fill = Network_fill[1];

            Polygon_CPU_RAM_bottom.Width = Canvas_CPU_RAM_graph_grid.Width;
            Polygon_CPU_RAM_top.Width = Canvas_CPU_RAM_graph_grid.Width;

            Polygon_Harddisk_bottom_top[0].Width = Canvas_harddisk_graph_grid.Width;
            Polygon_Harddisk_bottom_top[1].Width = Canvas_harddisk_graph_grid.Width;

            Polygon_Network_bottom_top[0].Width = Canvas_network_graph_grid.Width;
            Polygon_Network_bottom_top[1].Width = Canvas_network_graph_grid.Width;

            Polygon_CPU_RAM_bottom.Height = Canvas_CPU_RAM_graph_grid.Height;
            Polygon_CPU_RAM_top.Height = Canvas_CPU_RAM_graph_grid.Height;

            Polygon_Harddisk_bottom_top[0].Height = Canvas_harddisk_graph_grid.Height;
            Polygon_Harddisk_bottom_top[1].Height = Canvas_harddisk_graph_grid.Height;

            Polygon_Network_bottom_top[0].Height = Canvas_network_graph_grid.Height;
            Polygon_Network_bottom_top[1].Height = Canvas_network_graph_grid.Height;

            // Children added later render on top, so CPU is drawn over RAM, write over read, and
            // upload over download.
            Canvas_CPU_RAM_graph.Children.Add(Polygon_CPU_RAM_bottom);
            Canvas_CPU_RAM_graph.Children.Add(Polygon_CPU_RAM_top);

            Canvas_harddisk_graph.Children.Add(Polygon_Harddisk_bottom_top[0]);
            Canvas_harddisk_graph.Children.Add(Polygon_Harddisk_bottom_top[1]);

            Canvas_network_graph.Children.Add(Polygon_Network_bottom_top[0]);
            Canvas_network_graph.Children.Add(Polygon_Network_bottom_top[1]);

            // Raises each graph canvas above sibling elements that keep the default ZIndex of 0.
            System.Windows.Controls.Panel.SetZIndex(Canvas_CPU_RAM_graph, 1);
            System.Windows.Controls.Panel.SetZIndex(Canvas_harddisk_graph, 1);
            System.Windows.Controls.Panel.SetZIndex(Canvas_network_graph, 1);
        }
        /// <summary>
        /// Updates peaks, labels and tray icons from the summed network rates. Both reads refill
        /// the per-interface lists that the send started right after this method uses.
        /// </summary>
        private void Display_network()
        {
            double Download = Get_network_download();
            double Upload = Get_network_upload();

            Network_Download_Last_value_all = Download;
            Network_Upload_Last_value_all = Upload;

            // A new download peak also raises the progress bar's Maximum and is saved, so the peak
            // survives restarts.
            if (Download > ZaldeLix.Properties.Settings.Default.Network_maximum_download)
            {
                ProgressBar_network.Maximum = Download;
                ZaldeLix.Properties.Settings.Default.Network_maximum_download = Download;
                ZaldeLix.Properties.Settings.Default.Save();
            }

            if (Upload > ZaldeLix.Properties.Settings.Default.Network_maximum_upload)
            {
                ZaldeLix.Properties.Settings.Default.Network_maximum_upload = Upload;
                ZaldeLix.Properties.Settings.Default.Save();
            }

            ProgressBar_network.Value = Download;
            // Percent of the stored peak, truncated. For example, a peak of 2,000,000 B/s and a
            // current rate of 10,000 B/s give 0.5, which truncates to 0.
            uint Display_download = (uint)((100 / ZaldeLix.Properties.Settings.Default.Network_maximum_download) * Download);
            uint Display_upload = (uint)((100 / ZaldeLix.Properties.Settings.Default.Network_maximum_upload) * Upload);

            // Any nonzero traffic shows as at least 1 %, so the example above displays 1 %.
            if (Download > 0 && Display_download == 0)
            {
                 Display_download = 1;
            }
            if (Upload > 0 && Display_upload == 0)
            {
                 Display_upload = 1;
            }

            Label_Network_Download.Content = Display_download + " %";
            Label_Network_Upload.Content = Display_upload + " %";

            Label_Bandwidth_Peak.Content = "Peak Download: " + Format_Bytes(ZaldeLix.Properties.Settings.Default.Network_maximum_download) + "/s, Peak Upload: " + Format_Bytes(ZaldeLix.Properties.Settings.Default.Network_maximum_upload) + "/s";

            // Icons change in bands of 25 points on the displayed percentage.
            if (Display_download < 25)
            {
                NotifyIcon_network_download.Icon = ZaldeLix.Properties.Resources.Download_0_;
            }
            else if (Display_download >= 25 && Display_download < 50)
            {
                NotifyIcon_network_download.Icon = ZaldeLix.Properties.Resources.Download_25_;
            }
            else if (Display_download >= 50 && Display_download < 75)
            {
                NotifyIcon_network_download.Icon = ZaldeLix.Properties.Resources.Download_50_;
            }
            else if (Display_download >= 75)
            {
                NotifyIcon_network_download.Icon = ZaldeLix.Properties.Resources.Download_75_;
            }

            if (Display_upload < 25)
            {
                NotifyIcon_network_upload.Icon = ZaldeLix.Properties.Resources.Upload_0_;
            }
            else if (Display_upload >= 25 && Display_upload < 50)
            {
                NotifyIcon_network_upload.Icon = ZaldeLix.Properties.Resources.Upload_25_;
            }
            else if (Display_upload >= 50 && Display_upload < 75)
            {
                NotifyIcon_network_upload.Icon = ZaldeLix.Properties.Resources.Upload_50_;
            }
            else if (Display_upload >= 75)
            {
                NotifyIcon_network_upload.Icon = ZaldeLix.Properties.Resources.Upload_75_;
            }
            // Nastavení popisku v systémové liště
            NotifyIcon_network_download.Text = "Network download: " + Display_download + " %\n" + Format_Bytes(Download) + "/second";
            NotifyIcon_network_upload.Text = "Network upload: " + Display_upload + " %\n" + Format_Bytes(Upload) + "/second";
        }
        /// <summary>
        /// Sums Bytes Sent/sec over every network instance, keeps each instance's value for the
        /// sender, and pushes the total into both upload histories. With no instances it returns 0
        /// and leaves the histories untouched.
        /// </summary>
        private double Get_network_upload()
        {
            Network_Upload_Last_values.Clear();
            double Network_upload_total_value = 0;
            double Network_upload_value = 0;
            if (Network_instances.Length > 0)
            {
                for (uint Network_interface_ID = 0; Network_interface_ID < Network_instances.Length; Network_interface_ID++)
                {
                    // A failed read returns -1, which is both stored for that interface and added
                    // into the total.
                    Network_upload_value = Get_counter_value(Network_upload[Network_interface_ID], "Network Interface", "Bytes Sent/sec", Network_instances[Network_interface_ID]);
                    Network_Upload_Last_values.Add(Network_upload_value);
                    Network_upload_total_value += Network_upload_value;
                }

                // Drops the oldest sample once the bound is reached, so the queue holds at most
                // 150 after the enqueue below.
                if (Network_upload_queue_Streaming_On.Count >= 150)
                {
                    Network_upload_queue_Streaming_On.Dequeue();
                }
                if (Network_upload_queue_Streaming_Off.Count >= 20)
                {
                    Network_upload_queue_Streaming_Off.Dequeue();
                }

                Network_upload_queue_Streaming_On.Enqueue((uint)Network_upload_total_value);
                Network_upload_queue_Streaming_Off.Enqueue((uint)Network_upload_total_value);

                // CopyTo writes oldest first from index 0, so once the queue is full the array is
                // exactly the history, with the oldest sample on the left.
                Network_upload_queue_Streaming_On.CopyTo(Network_Array_upload_Streaming_On, 0);
                Network_upload_queue_Streaming_Off.CopyTo(Network_Array_upload_Streaming_Off, 0);

                Array.Copy(Network_Array_upload_Streaming_On, Network_Array_upload_Streaming_On_Sorted, Network_Array_upload_Streaming_On.Length);
                Array.Copy(Network_Array_upload_Streaming_Off, Network_Array_upload_Streaming_Off_Sorted, Network_Array_upload_Streaming_Off.Length);

                // While Sending_count is at most 20, only the first Sending_count slots hold
                // samples. They are moved to the right end and the slots before them are zeroed,
                // so the graph grows in from the right. With Sending_count 3, slots 0 to 16 become
                // 0 and slots 17 to 19 take entries 0 to 2; after 20 sends the plain copy above is
                // plotted.
                if (Sending_count <= (ulong)Network_Array_upload_Streaming_Off.Length)
                {
                    for (ulong Iterator = 0; Iterator < (ulong)(Network_Array_upload_Streaming_Off.Length - (long)Sending_count); Iterator++)
                    {
                        Network_Array_upload_Streaming_Off_Sorted[Iterator] = 0;
                    }

                    for (ulong Sorted_Iterator = (ulong)(Network_Array_upload_Streaming_Off.Length - (long)Sending_count); Sorted_Iterator < (ulong)Network_Array_upload_Streaming_Off.Length; Sorted_Iterator++)
                    {
                        Network_Array_upload_Streaming_Off_Sorted[Sorted_Iterator] = Network_Array_upload_Streaming_Off[(long)Sorted_Iterator - (Network_Array_upload_Streaming_Off.Length - (long)Sending_count)];
                    }
                }

                // The same right-alignment applies to the 150-slot history and stays active for
                // the first 150 sends.
                if (Sending_count <= (ulong)Network_Array_upload_Streaming_On.Length)
                {
                    for (ulong Iterator = 0; Iterator < (ulong)(Network_Array_upload_Streaming_On.Length - (long)Sending_count); Iterator++)
                    {
                        Network_Array_upload_Streaming_On_Sorted[Iterator] = 0;
                    }

                    for (ulong Sorted_Iterator = (ulong)(Network_Array_upload_Streaming_On.Length - (long)Sending_count); Sorted_Iterator < (ulong)Network_Array_upload_Streaming_On.Length; Sorted_Iterator++)
                    {
                        Network_Array_upload_Streaming_On_Sorted[Sorted_Iterator] = Network_Array_upload_Streaming_On[(long)Sorted_Iterator - (Network_Array_upload_Streaming_On.Length - (long)Sending_count)];
                    }
                }
            }
            return Network_upload_total_value;
        }
        /// <summary>
        /// Mirror of Get_network_upload using Bytes Received/sec. It clears and refills
        /// Network_Download_Last_values, so it must finish before the worker reads that list.
        /// </summary>
        private double Get_network_download()
        {
            Network_Download_Last_values.Clear();
            double Network_download_total_value = 0;
            double Network_download_value = 0;
            if (Network_instances.Length > 0)
            {
                for (uint Network_interface_ID = 0; Network_interface_ID < Network_instances.Length; Network_interface_ID++)
                {
                    // The instance name comes from the same index as the counter, so counter i
                    // always reads interface i.
                    Network_download_value = Get_counter_value(Network_download[Network_interface_ID], "Network Interface", "Bytes Received/sec", Network_instances[Network_interface_ID]);
                    Network_Download_Last_values.Add(Network_download_value);
                    Network_download_total_value += Network_download_value;
                }

                // The 150 and 20 bounds are kept by dequeuing before each enqueue.
                if (Network_download_queue_Streaming_On.Count >= 150)
                {
                    Network_download_queue_Streaming_On.Dequeue();
                }
                if (Network_download_queue_Streaming_Off.Count >= 20)
                {
                    Network_download_queue_Streaming_Off.Dequeue();
                }

                Network_download_queue_Streaming_On.Enqueue((uint)Network_download_total_value);
                Network_download_queue_Streaming_Off.Enqueue((uint)Network_download_total_value);

                Network_download_queue_Streaming_On.CopyTo(Network_Array_download_Streaming_On, 0);
                Network_download_queue_Streaming_Off.CopyTo(Network_Array_download_Streaming_Off, 0);

                Array.Copy(Network_Array_download_Streaming_On, Network_Array_download_Streaming_On_Sorted, Network_Array_download_Streaming_On.Length);
                Array.Copy(Network_Array_download_Streaming_Off, Network_Array_download_Streaming_Off_Sorted, Network_Array_download_Streaming_Off.Length);

                // Zero-fills and right-aligns during the first 20 sends, as in the upload history.
                if (Sending_count <= (ulong)Network_Array_download_Streaming_Off.Length)
                {
                    for (ulong Iterator = 0; Iterator < (ulong)(Network_Array_download_Streaming_Off.Length - (long)Sending_count); Iterator++)
                    {
                        Network_Array_download_Streaming_Off_Sorted[Iterator] = 0;
                    }

                    for (ulong Sorted_Iterator = (ulong)(Network_Array_download_Streaming_Off.Length - (long)Sending_count); Sorted_Iterator < (ulong)Network_Array_download_Streaming_Off.Length; Sorted_Iterator++)
                    {
                        Network_Array_download_Streaming_Off_Sorted[Sorted_Iterator] = Network_Array_download_Streaming_Off[(long)Sorted_Iterator - (Network_Array_download_Streaming_Off.Length - (long)Sending_count)];
                    }
                }

                if (Sending_count <= (ulong)Network_Array_download_Streaming_On.Length)
                {
                    for (ulong Iterator = 0; Iterator < (ulong)(Network_Array_download_Streaming_On.Length - (long)Sending_count); Iterator++)
                    {
                        Network_Array_download_Streaming_On_Sorted[Iterator] = 0;
                    }

                    for (ulong Sorted_Iterator = (ulong)(Network_Array_download_Streaming_On.Length - (long)Sending_count); Sorted_Iterator < (ulong)Network_Array_download_Streaming_On.Length; Sorted_Iterator++)
                    {
                        Network_Array_download_Streaming_On_Sorted[Sorted_Iterator] = Network_Array_download_Streaming_On[(long)Sorted_Iterator - (Network_Array_download_Streaming_On.Length - (long)Sending_count)];
                    }
                }
            }
            return Network_download_total_value;
        }
        /// <summary>
        /// Shows the committed-memory percentage, appends the stored RAM peak to the label text
        /// that Display_CPU wrote this tick, and sets the RAM tray icon.
        /// </summary>
        private void Display_RAM()
        {
            double RAM = Get_RAM();
            
            // Stored for the worker's memory field.
            RAM_last_value = RAM;

            ProgressBar_RAM.Value = RAM;
            Label_RAM.Content = (uint)RAM + " %";
            // Appends to the label's current content, which Display_CPU resets earlier in the same
            // tick.
            Label_CPU__RAM_Peak.Content = Label_CPU__RAM_Peak.Content + ", Peak RAM: " + ZaldeLix.Properties.Settings.Default.RAM_maximum + " %";

            // Bands of 25 points; 75 and above use the highest icon.
            if (RAM < 25)
            {
                NotifyIcon_RAM.Icon = ZaldeLix.Properties.Resources.RAM_0_;
            }
            else if (RAM >= 25 && RAM < 50)
            {
                NotifyIcon_RAM.Icon = ZaldeLix.Properties.Resources.RAM_25_;
            }
            else if (RAM >= 50 && RAM < 75)
            {
                NotifyIcon_RAM.Icon = ZaldeLix.Properties.Resources.RAM_50_;
            }
            else
            {
                NotifyIcon_RAM.Icon = ZaldeLix.Properties.Resources.RAM_75_;
            }
            // Nastavení popisku v systémové liště
            NotifyIcon_RAM.Text = "RAM: " + (uint)RAM + " %";

        }
        /// <summary>
        /// Mirror of Display_RAM for total processor time. It resets the shared peak label, so it
        /// runs first.
        /// </summary>
        private void Display_CPU()
        {
            double CPU = Get_CPU();
            
            CPU_last_value = CPU;

            ProgressBar_CPU.Value = CPU;
            Label_CPU.Content = (uint)CPU + " %";
            // Resets the peak label; Display_RAM appends the RAM part afterwards.
            Label_CPU__RAM_Peak.Content = "Peak CPU: " + ZaldeLix.Properties.Settings.Default.CPU_maximum + " %";

            if (CPU < 25)
            {
                NotifyIcon_CPU.Icon = ZaldeLix.Properties.Resources.CPU_0_;
            }
            else if (CPU >= 25 && CPU < 50)
            {
                NotifyIcon_CPU.Icon = ZaldeLix.Properties.Resources.CPU_25_;
            }
            else if (CPU >= 50 && CPU < 75)
            {
                NotifyIcon_CPU.Icon = ZaldeLix.Properties.Resources.CPU_50_;
            }
            else
            {
                NotifyIcon_CPU.Icon = ZaldeLix.Properties.Resources.CPU_75_;
            }
            // Nastavení popisku v systémové liště
            NotifyIcon_CPU.Text = "CPU: " + (uint) CPU + " %";

        }
        /// <summary>
        /// Resolves the local host name through DNS on every cycle, on the UI thread, and lists
        /// every address returned.
        /// </summary>
        private void Display_IP_addresses()
        {
            Hostname = Dns.GetHostName();
            IP_host_entry = Dns.GetHostEntry(Hostname);
            IP_addresses = IP_host_entry.AddressList;
            ListBox_IP_addresses.Items.Clear();
            for (int i = 0; i < IP_addresses.Length; i++)
            {
                ListBox_IP_addresses.Items.Add(IP_addresses[i]);
            }
        }

        /// <summary>
        /// Reads % Committed Bytes In Use, pushes it into both RAM histories, right-aligns the
        /// plotted copies and raises the stored peak.
        /// </summary>
        private double Get_RAM()
        {
            // Memory is a single-instance category, so the instance name is null.
            double RAM_value = Get_counter_value(RAM, "Memory", "% Committed Bytes In Use", null);

            if (RAM_Queue_Streaming_On.Count >= 150)
            {
                RAM_Queue_Streaming_On.Dequeue();
            }
            if (RAM_Queue_Streaming_Off.Count >= 20)
            {
                RAM_Queue_Streaming_Off.Dequeue();
            }

            RAM_Queue_Streaming_On.Enqueue((uint)RAM_value);
            RAM_Queue_Streaming_Off.Enqueue((uint)RAM_value);

            RAM_Queue_Streaming_On.CopyTo(RAM_Array_Streaming_On, 0);
            RAM_Queue_Streaming_Off.CopyTo(RAM_Array_Streaming_Off, 0);

            Array.Copy(RAM_Array_Streaming_On, RAM_Array_Streaming_On_Sorted, RAM_Array_Streaming_On.Length);
            Array.Copy(RAM_Array_Streaming_Off, RAM_Array_Streaming_Off_Sorted, RAM_Array_Streaming_Off.Length);

            // During the first 20 sends, the samples are moved to the right end with zeros before
            // them.
            if (Sending_count <= (ulong)RAM_Array_Streaming_Off.Length)
            {
                for (ulong Iterator = 0; Iterator < (ulong)(RAM_Array_Streaming_Off.Length - (long)Sending_count); Iterator++)
                {
                    RAM_Array_Streaming_Off_Sorted[Iterator] = 0;
                }

                for (ulong Sorted_Iterator = (ulong)(RAM_Array_Streaming_Off.Length - (long)Sending_count); Sorted_Iterator < (ulong)RAM_Array_Streaming_Off.Length; Sorted_Iterator++)
                {
                    RAM_Array_Streaming_Off_Sorted[Sorted_Iterator] = RAM_Array_Streaming_Off[(long)Sorted_Iterator - (RAM_Array_Streaming_Off.Length - (long)Sending_count)];
                }
            }

            // During the first 150 sends, the streaming history is right-aligned the same way.
            if (Sending_count <= (ulong)RAM_Array_Streaming_On.Length)
            {
                for (ulong Iterator = 0; Iterator < (ulong)(RAM_Array_Streaming_On.Length - (long)Sending_count); Iterator++)
                {
                    RAM_Array_Streaming_On_Sorted[Iterator] = 0;
                }

                for (ulong Sorted_Iterator = (ulong)(RAM_Array_Streaming_On.Length - (long)Sending_count); Sorted_Iterator < (ulong)RAM_Array_Streaming_On.Length; Sorted_Iterator++)
                {
                    RAM_Array_Streaming_On_Sorted[Sorted_Iterator] = RAM_Array_Streaming_On[(long)Sorted_Iterator - (RAM_Array_Streaming_On.Length - (long)Sending_count)];
                }
            }

            // The peak is stored as a truncated ushort, so 63.8 is saved as 63; Save persists it
            // across restarts.
            if (RAM_value > ZaldeLix.Properties.Settings.Default.RAM_maximum)
            {
                ZaldeLix.Properties.Settings.Default.RAM_maximum = (ushort)RAM_value;
                ZaldeLix.Properties.Settings.Default.Save();
            }

            return RAM_value;
        }
        /// <summary>
        /// Same pipeline as Get_RAM, applied to the _Total instance of % Processor Time.
        /// </summary>
        private double Get_CPU()
        {
            double CPU_value = Get_counter_value(CPU, "Processor", "% Processor Time", "_Total");

            // Dequeuing before enqueuing keeps each queue at its bound after the new sample is
            // added.
            if (CPU_Queue_Streaming_On.Count >= 150)
            {
                CPU_Queue_Streaming_On.Dequeue();
            }
            if (CPU_Queue_Streaming_Off.Count >= 20)
            {
                CPU_Queue_Streaming_Off.Dequeue();
            }

            CPU_Queue_Streaming_On.Enqueue((uint)CPU_value);
            CPU_Queue_Streaming_Off.Enqueue((uint)CPU_value);

            CPU_Queue_Streaming_On.CopyTo(CPU_Array_Streaming_On, 0);
            CPU_Queue_Streaming_Off.CopyTo(CPU_Array_Streaming_Off, 0);

            Array.Copy(CPU_Array_Streaming_On, CPU_Array_Streaming_On_Sorted, CPU_Array_Streaming_On.Length);
            Array.Copy(CPU_Array_Streaming_Off, CPU_Array_Streaming_Off_Sorted, CPU_Array_Streaming_Off.Length);

            // With Sending_count 1, only the last slot (19 here, 149 below) holds the sample and
            // every other slot is 0.
            if (Sending_count <= (ulong)CPU_Array_Streaming_Off.Length)
            {
                for (ulong Iterator = 0; Iterator < (ulong)(CPU_Array_Streaming_Off.Length - (long)Sending_count); Iterator++)
                {
                    CPU_Array_Streaming_Off_Sorted[Iterator] = 0;
                }

                for (ulong Sorted_Iterator = (ulong)(CPU_Array_Streaming_Off.Length - (long)Sending_count); Sorted_Iterator < (ulong)CPU_Array_Streaming_Off.Length; Sorted_Iterator++)
                {
                    CPU_Array_Streaming_Off_Sorted[Sorted_Iterator] = CPU_Array_Streaming_Off[(long)Sorted_Iterator - (CPU_Array_Streaming_Off.Length - (long)Sending_count)];
                }
            }

            if (Sending_count <= (ulong)CPU_Array_Streaming_On.Length)
            {
                for (ulong Iterator = 0; Iterator < (ulong)(CPU_Array_Streaming_On.Length - (long)Sending_count); Iterator++)
                {
                    CPU_Array_Streaming_On_Sorted[Iterator] = 0;
                }

                for (ulong Sorted_Iterator = (ulong)(CPU_Array_Streaming_On.Length - (long)Sending_count); Sorted_Iterator < (ulong)CPU_Array_Streaming_On.Length; Sorted_Iterator++)
                {
                    CPU_Array_Streaming_On_Sorted[Sorted_Iterator] = CPU_Array_Streaming_On[(long)Sorted_Iterator - (CPU_Array_Streaming_On.Length - (long)Sending_count)];
                }
            }

            // The peak is kept in settings as a whole number, like the RAM peak.
            if (CPU_value > ZaldeLix.Properties.Settings.Default.CPU_maximum)
            {
                ZaldeLix.Properties.Settings.Default.CPU_maximum = (ushort)CPU_value;
                ZaldeLix.Properties.Settings.Default.Save();
            }

            return CPU_value;
        }
        /// <summary>
        /// Points the given counter at the category, counter and instance, then returns NextValue.
        /// Any exception, such as a missing category or instance, yields -1, which callers store
        /// like an ordinary sample.
        /// </summary>
        private double Get_counter_value(PerformanceCounter Performance_counter, String Category_name, String Counter_name, String Instance_name)
        {
            try
            {
                Performance_counter.CategoryName = Category_name;
                Performance_counter.CounterName = Counter_name;
                Performance_counter.InstanceName = Instance_name;
                return Performance_counter.NextValue();
            }
            catch
            {
                return -1.0;
            }
        }

        /// <summary>
        /// Any mouse button on the main tray icon restores the window and moves it from the tray
        /// back to the taskbar, reversing StateChangedEvent.
        /// </summary>
        private void NotifyIconClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.WindowState = WindowState.Normal;
            NotifyIcon_main.Visible = false;
            ShowInTaskbar = true;
        }
        /// <summary>
        /// Moves the expert-only elements to their expert positions and collapses them so the
        /// window opens in the standard layout, then starts sending.
        /// </summary>
        private void Loaded_event(object sender, RoutedEventArgs e)
        {
            Button_Start.Margin = new Thickness(175, 325, 0, 0);
            Button_Start.Visibility = System.Windows.Visibility.Collapsed;
            Grid_CPU__RAM_legend.Margin = new Thickness(145, 291, 0, 0);
            Grid_CPU__RAM_legend.Visibility = System.Windows.Visibility.Collapsed;
            Border_CPU_RAM_graph.Margin = new Thickness(19, 313, 0, 0);
            Border_CPU_RAM_graph.Visibility = System.Windows.Visibility.Collapsed;
            Border_harddisk_graph.Margin = new Thickness(19, 438, 0, 0);
            Border_harddisk_graph.Visibility = System.Windows.Visibility.Collapsed;
            Label_CPU__RAM_resolution.Margin = new Thickness(22, 382, 0, 0);
            Label_CPU__RAM_resolution.Visibility = System.Windows.Visibility.Collapsed;
            Label_harddisk_resolution.Margin = new Thickness(22, 507, 0, 0);
            Label_harddisk_resolution.Visibility = System.Windows.Visibility.Collapsed;
            Label_CPU__RAM_Peak.Margin = new Thickness(150, 382, 0, 0);
            Label_CPU__RAM_Peak.Visibility = System.Windows.Visibility.Collapsed;
            Label_HDD_Peak.Margin = new Thickness(150, 507, 0, 0);
            Label_HDD_Peak.Visibility = System.Windows.Visibility.Collapsed;
            Grid_harddisk_legend.Margin = new Thickness(130, 412, 0, 0);
            Grid_harddisk_legend.Visibility = System.Windows.Visibility.Collapsed;
            Grid_network_legend.Margin = new Thickness(51, 535, 0, 0);
            Grid_network_legend.Visibility = System.Windows.Visibility.Collapsed;
            Border_network_graph.Margin = new Thickness(19, 560, 0, 0);
            Border_network_graph.Visibility = System.Windows.Visibility.Collapsed;
            // The network resolution label and the bandwidth peak label are positioned here but
            // not collapsed.
            Label_network_resolution.Margin = new Thickness(22, 630, 0, 0);
            Label_Bandwidth_Peak.Margin = new Thickness(150, 630, 0, 0);
            
            NotifyIcon_main.Visible = false;
            // Runs the first cycle immediately rather than waiting for the 2-second interval.
            Timer_sender.Start();
            Timer_sender_Tick_method();
            Timer_refreshing.Start();
            // Matches Sending, which starts as Run.
            Button_Start_Stop.Content = "Stop";
            Image_Start_Stop.Source = ImageSource_from_file("Stop.png");
        }
        /// <summary>
        /// Shows read and write rates as percentages of their stored peaks, updating and saving a
        /// peak whenever it is exceeded. Unlike the network view, a small nonzero rate can show 0
        /// %.
        /// </summary>
        private void Display_harddisk()
        {
            double Harddisk_read = Get_harddisk_read();
            double Harddisk_write = Get_harddisk_write();

            if (Harddisk_read > ZaldeLix.Properties.Settings.Default.Harddisk_maximum_read)
            {
                ProgressBar_harddisk.Maximum = Harddisk_read;
                ZaldeLix.Properties.Settings.Default.Harddisk_maximum_read = Harddisk_read;
                ZaldeLix.Properties.Settings.Default.Save();
            }

            if (Harddisk_write > ZaldeLix.Properties.Settings.Default.Harddisk_maximum_write)
            {
                ZaldeLix.Properties.Settings.Default.Harddisk_maximum_write = Harddisk_write;
                ZaldeLix.Properties.Settings.Default.Save();
            }

            ProgressBar_harddisk.Value = Harddisk_read;
            // For example, a read peak of 50,000,000 B/s and a current 12,500,000 B/s give 25 %.
            Label_Harddisk_Read.Content = (uint)((100 / ZaldeLix.Properties.Settings.Default.Harddisk_maximum_read) * Harddisk_read) + " %";
            Label_Harddisk_Write.Content = (uint)((100 / ZaldeLix.Properties.Settings.Default.Harddisk_maximum_write) * Harddisk_write) + " %";

            Label_HDD_Peak.Content = "Peak Read: " + Format_Bytes(ZaldeLix.Properties.Settings.Default.Harddisk_maximum_read) + "/s, Peak Write: " + Format_Bytes(ZaldeLix.Properties.Settings.Default.Harddisk_maximum_write) + "/s";
        }
        /// <summary>
        /// Scales a value by powers of 1024 and truncates it to a whole number. Each threshold is a
        /// strict greater-than, so exactly 1024 stays unscaled. For example, 1,500,000 gives "1
        /// MiB", 2048 gives "2 KiB", 1024 gives "1024 bits" and 1 gives "1 bit".
        /// </summary>
        private String Format_Bytes(double Value)
        {
            String Next_level_suffix = null;

            if (Value > 1073741824)
            {
                Value = (uint)(Value / 1073741824);
                Next_level_suffix = "GiB";
            }
            else if (Value > 1048576)
            {
                Value = (uint)(Value / 1048576);
                Next_level_suffix = "MiB";
            }
            else if (Value > 1024)
            {
                Value = (uint)(Value / 1024);
                Next_level_suffix = "KiB";
            }
            else if (Value > 1)
            {
                Value = (uint)(Value);
                Next_level_suffix = "bits";
            }
            else
            {
                Value = (uint)(Value);
                Next_level_suffix = "bit";
            }

            return Value + " " + Next_level_suffix;
        }

        /// <summary>
        /// Disk Write Bytes/sec for the _Total physical disk instance, kept in histories like the
        /// other metrics.
        /// </summary>
        private double Get_harddisk_write()
        {
            double Harddisk_value = Get_counter_value(Harddisk_write, "PhysicalDisk","Disk Write Bytes/sec", "_Total");

            if (Harddisk_write_queue_Streaming_On.Count >= 150)
            {
                Harddisk_write_queue_Streaming_On.Dequeue();
            }
            if (Harddisk_write_queue_Streaming_Off.Count >= 20)
            {
                Harddisk_write_queue_Streaming_Off.Dequeue();
            }

            Harddisk_write_queue_Streaming_On.Enqueue((uint)Harddisk_value);
            Harddisk_write_queue_Streaming_Off.Enqueue((uint)Harddisk_value);

            Harddisk_write_queue_Streaming_On.CopyTo(Harddisk_Array_write_Streaming_On, 0);
            Harddisk_write_queue_Streaming_Off.CopyTo(Harddisk_Array_write_Streaming_Off, 0);

            Array.Copy(Harddisk_Array_write_Streaming_On, Harddisk_Array_write_Streaming_On_Sorted, Harddisk_Array_write_Streaming_On.Length);
            Array.Copy(Harddisk_Array_write_Streaming_Off, Harddisk_Array_write_Streaming_Off_Sorted, Harddisk_Array_write_Streaming_Off.Length);

            // Right-aligns the write samples during the first 20 sends.
            if (Sending_count <= (ulong)Harddisk_Array_write_Streaming_Off.Length)
            {
                for (ulong Iterator = 0; Iterator < (ulong)(Harddisk_Array_write_Streaming_Off.Length - (long)Sending_count); Iterator++)
                {
                    Harddisk_Array_write_Streaming_Off_Sorted[Iterator] = 0;
                }

                for (ulong Sorted_Iterator = (ulong)(Harddisk_Array_write_Streaming_Off.Length - (long)Sending_count); Sorted_Iterator < (ulong)Harddisk_Array_write_Streaming_Off.Length; Sorted_Iterator++)
                {
                    Harddisk_Array_write_Streaming_Off_Sorted[Sorted_Iterator] = Harddisk_Array_write_Streaming_Off[(long)Sorted_Iterator - (Harddisk_Array_write_Streaming_Off.Length - (long)Sending_count)];
                }
            }

            if (Sending_count <= (ulong)Harddisk_Array_write_Streaming_On.Length)
            {
                for (ulong Iterator = 0; Iterator < (ulong)(Harddisk_Array_write_Streaming_On.Length - (long)Sending_count); Iterator++)
                {
                    Harddisk_Array_write_Streaming_On_Sorted[Iterator] = 0;
                }

                for (ulong Sorted_Iterator = (ulong)(Harddisk_Array_write_Streaming_On.Length - (long)Sending_count); Sorted_Iterator < (ulong)Harddisk_Array_write_Streaming_On.Length; Sorted_Iterator++)
                {
                    Harddisk_Array_write_Streaming_On_Sorted[Sorted_Iterator] = Harddisk_Array_write_Streaming_On[(long)Sorted_Iterator - (Harddisk_Array_write_Streaming_On.Length - (long)Sending_count)];
                }
            }

            return Harddisk_value;
        }
        /// <summary>
        /// Read counterpart of Get_harddisk_write, using Disk Read Bytes/sec.
        /// </summary>
        private double Get_harddisk_read()
        {
            double Harddisk_value = Get_counter_value(Harddisk_read, "PhysicalDisk", "Disk Read Bytes/sec", "_Total");

            if (Harddisk_read_queue_Streaming_On.Count >= 150)
            {
                Harddisk_read_queue_Streaming_On.Dequeue();
            }
            if (Harddisk_read_queue_Streaming_Off.Count >= 20)
            {
                Harddisk_read_queue_Streaming_Off.Dequeue();
            }

            Harddisk_read_queue_Streaming_On.Enqueue((uint)Harddisk_value);
            Harddisk_read_queue_Streaming_Off.Enqueue((uint)Harddisk_value);

            Harddisk_read_queue_Streaming_On.CopyTo(Harddisk_Array_read_Streaming_On, 0);
            Harddisk_read_queue_Streaming_Off.CopyTo(Harddisk_Array_read_Streaming_Off, 0);

            Array.Copy(Harddisk_Array_read_Streaming_On, Harddisk_Array_read_Streaming_On_Sorted, Harddisk_Array_read_Streaming_On.Length);
            Array.Copy(Harddisk_Array_read_Streaming_Off, Harddisk_Array_read_Streaming_Off_Sorted, Harddisk_Array_read_Streaming_Off.Length);

            // Right-aligns the read samples during the first 20 sends, and the block below does
            // the same for the first 150.
            if (Sending_count <= (ulong)Harddisk_Array_read_Streaming_Off.Length)
            {
                for (ulong Iterator = 0; Iterator < (ulong)(Harddisk_Array_read_Streaming_Off.Length - (long)Sending_count); Iterator++)
                {
                    Harddisk_Array_read_Streaming_Off_Sorted[Iterator] = 0;
                }

                for (ulong Sorted_Iterator = (ulong)(Harddisk_Array_read_Streaming_Off.Length - (long)Sending_count); Sorted_Iterator < (ulong)Harddisk_Array_read_Streaming_Off.Length; Sorted_Iterator++)
                {
                    Harddisk_Array_read_Streaming_Off_Sorted[Sorted_Iterator] = Harddisk_Array_read_Streaming_Off[(long)Sorted_Iterator - (Harddisk_Array_read_Streaming_Off.Length - (long)Sending_count)];
                }
            }

            if (Sending_count <= (ulong)Harddisk_Array_read_Streaming_On.Length)
            {
                for (ulong Iterator = 0; Iterator < (ulong)(Harddisk_Array_read_Streaming_On.Length - (long)Sending_count); Iterator++)
                {
                    Harddisk_Array_read_Streaming_On_Sorted[Iterator] = 0;
                }

                for (ulong Sorted_Iterator = (ulong)(Harddisk_Array_read_Streaming_On.Length - (long)Sending_count); Sorted_Iterator < (ulong)Harddisk_Array_read_Streaming_On.Length; Sorted_Iterator++)
                {
                    Harddisk_Array_read_Streaming_On_Sorted[Sorted_Iterator] = Harddisk_Array_read_Streaming_On[(long)Sorted_Iterator - (Harddisk_Array_read_Streaming_On.Length - (long)Sending_count)];
                }
            }

            return Harddisk_value;
        }

        /// <summary>
        /// Minimizing hides the taskbar entry and shows the main tray icon; other state changes do
        /// nothing here.
        /// </summary>
        private void StateChangedEvent(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Minimized)
            {
                NotifyIcon_main.Visible = true;
                ShowInTaskbar = false;
            }
        }

        /// <summary>
        /// The mode button switches layouts through Mode_toggle.
        /// </summary>
        private void Button_Standard_Mode_Click(object sender, RoutedEventArgs e)
        {
            Mode_toggle();
        }

        /// <summary>
        /// Switches layouts: standard to expert only while sending runs, and expert to standard
        /// always. A standard-mode request while sending is stopped only plays the asterisk sound.
        /// </summary>
        private void Mode_toggle()
        {
            if (Mode == Mode_enum.Standard && Sending == Sending_enum.Run)
            {
                Mode = Mode_enum.Expert;

                // A window height of 729 fits the three graphs; the standard branch returns it to
                // 479.
                this.Height = 729;

                Grid_CPU__RAM_legend.Visibility = System.Windows.Visibility.Visible;
                Grid_Real_time_monitoring_progressbars.Visibility = System.Windows.Visibility.Hidden;
                Border_CPU_RAM_graph.Visibility = System.Windows.Visibility.Visible;
                Label_CPU__RAM_resolution.Visibility = System.Windows.Visibility.Visible;
                Label_harddisk_resolution.Visibility = System.Windows.Visibility.Visible;
                Label_CPU__RAM_Peak.Visibility = System.Windows.Visibility.Visible;
                Grid_harddisk_legend.Visibility = System.Windows.Visibility.Visible;
                Border_Main_window.Height = 700;
                Grid_MainWindow.Height = 700;
                Border_harddisk_graph.Visibility = System.Windows.Visibility.Visible;
                Label_HDD_Peak.Visibility = System.Windows.Visibility.Visible;
                Grid_network_legend.Visibility = System.Windows.Visibility.Visible;
                Border_network_graph.Visibility = System.Windows.Visibility.Visible;
                StatusBar.Margin = new Thickness(0, 666, 0, 0);

                Button_Mode.Content = "Standard Mode";
            }
            else if (Mode == Mode_enum.Expert)
            {
                Mode = Mode_enum.Standard;

                this.Height = 479;

                Grid_CPU__RAM_legend.Visibility = System.Windows.Visibility.Hidden;
                Grid_Real_time_monitoring_progressbars.Visibility = System.Windows.Visibility.Visible;
                Border_CPU_RAM_graph.Visibility = System.Windows.Visibility.Hidden;
                Label_CPU__RAM_resolution.Visibility = System.Windows.Visibility.Hidden;
                Label_CPU__RAM_Peak.Visibility = System.Windows.Visibility.Hidden;
                Label_harddisk_resolution.Visibility = System.Windows.Visibility.Hidden;
                Label_CPU__RAM_resolution.Visibility = System.Windows.Visibility.Hidden;
                Border_harddisk_graph.Visibility = System.Windows.Visibility.Hidden;
                Label_HDD_Peak.Visibility = System.Windows.Visibility.Hidden;
                Grid_network_legend.Visibility = System.Windows.Visibility.Hidden;
                Border_network_graph.Visibility = System.Windows.Visibility.Hidden;
                Grid_harddisk_legend.Visibility = System.Windows.Visibility.Hidden;
                StatusBar.Margin = new Thickness(0, 416, 0, 0);

                Button_Mode.Content = "Expert Mode   ";

                // Redraws the graphs once on return to the standard layout.
                Display_graphs();
            }
            else
            {
                SystemSounds.Asterisk.Play();
            }
        }

        private void Button_About_click(object sender, RoutedEventArgs e)
        {
            Window_About About_window = new Window_About();
            About_window.ShowDialog();
        }

        /// <summary>
        /// Same toggle as the separate Start button.
        /// </summary>
        private void Button_Start_Stop_Click(object sender, RoutedEventArgs e)
        {
            Sending_toggle();
        }

        private void Button_Settings_Click(object sender, RoutedEventArgs e)
        {
            Show_Settings();
        }

        /// <summary>
        /// Stops the send timer before opening the modal settings dialog, because ShowDialog keeps
        /// dispatching timer ticks while it is open.
        /// </summary>
        private void Show_Settings()
        {
            Timer_sender.Stop();
            Label_streaming_status.Content = "Sending stopped";
            Settings Settings_window = new Settings();
            Settings_window.ShowDialog();
            // Nastavení pro odesílání dat
            if (Settings_window.DialogResult.HasValue && Settings_window.DialogResult.Value)
            {
                // On confirmation, the new credentials, icon flags and endpoint are applied.
                // Cancelling leaves Timer_sender stopped, with the status showing Sending stopped.
                Load_Creditials();
                Show_notify_icons();

                if (!ZaldeLix.Properties.Settings.Default.Debug)
                {
                    // Reading IP_address here advances the endpoint rotation.
                    IP_address_actual = IP_address;
                }
                else
                {
                    IP_address_actual = new Uri(ZaldeLix.Properties.Settings.Default.Debug_URI);
                }
                // Restarts after one second; the next tick's Streaming_toggle restores the normal
                // interval.
                Timer_sender.Interval = new TimeSpan(0, 0, 1);
                Timer_sender.Start();
                
                Label_streaming_status.Content = "Sending started";
            }
        }

        /// <summary>
        /// Asks before closing. Yes cancels the close and sends the window to the tray; No hides
        /// every tray icon and lets the close proceed.
        /// </summary>
        private void Closing_event(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The close is cancelled by default, so only the No answer closes the window.
            e.Cancel = true;
            MessageBoxResult Result = MessageBox.Show("Do you want to keep monitoring agent running in the background?", "Minimize to system tray?", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
            if (Result == MessageBoxResult.Yes)
            {
                this.WindowState = WindowState.Minimized;
                NotifyIcon_main.Visible = true;
            }
            else
            {
                NotifyIcon_main.Visible = false;
                WindowState = WindowState.Normal;
                Hide_monitor_icons();
                e.Cancel = false;
            }
        }

        // Ukončovací metoda
        private void Hide_monitor_icons()
        {
            // Guards the constructor's early exit, which runs before the icons exist.
            // NotifyIcon_main is not handled here; Closing_event hides it.
            if (NotifyIcon_CPU == null)
            {
                return;
            }
            NotifyIcon_CPU.Visible = false;
            NotifyIcon_RAM.Visible = false;
            NotifyIcon_battery_status.Visible = false;
            NotifyIcon_battery_charging.Visible = false;
            NotifyIcon_network_download.Visible = false;
            NotifyIcon_network_upload.Visible = false;
        }

        /// <summary>
        /// Mouse-down on that grid toggles the layout, like the mode button.
        /// </summary>
        private void Grid_MouseDownEvent(object sender, MouseButtonEventArgs e)
        {
            Mode_toggle();
        }

        /// <summary>
        /// The Start button is shown only while sending is stopped.
        /// </summary>
        private void Button_Start_Click(object sender, RoutedEventArgs e)
        {
            Sending_toggle();
        }

        /// <summary>
        /// Forces streaming on for 5 minutes 30 seconds. Clicks while that timer runs do nothing,
        /// so the period is never extended.
        /// </summary>
        private void button_Streaming_Click(object sender, RoutedEventArgs e)
        {
            if (!Timer_Streaming_Timeout.IsEnabled)
            {
                Timer_Streaming_Timeout.Interval = new TimeSpan(0, 5, 30);
                Timer_Streaming_Timeout.Start();
                Streaming_toggle("on");
            }
        }
        /// <summary>
        /// Returns the charge as a whole percent and, as a side effect, refreshes
        /// Battery_life_remaining. BatteryLifePercent runs from 0 to 1, so 0.5 gives 50.
        /// </summary>
        public uint Get_battery
        {
            get
            {
                Battery_life_remaining = (uint)Power.BatteryLifeRemaining;
                return (uint)(Power.BatteryLifePercent * 100);
            }
        }
        /// <summary>
        /// Spacing that lets 300 / interval points span the width; 300 / interval is integer
        /// division. For example, a width of 300 gives 300 / 149 ≈ 2.01 at 2 seconds and 300 / 19 ≈
        /// 15.79 at 15 seconds.
        /// </summary>
        public double Graph_line_horizontal_offset
        {
            get
            {
                return Canvas_CPU_RAM_graph_grid.Width / (300 / Timer_sender_interval - 1);
            }
        }

        /// <summary>
        /// Status text for the current endpoint. When an enterprise list exists it shows the
        /// enterprise name tagged (Enterprise); otherwise it shows a host name for each of the
        /// three fixed endpoints, or the URI text for any other, such as a debug URI.
        /// </summary>
        public String Server_name
        {
            get
            {
                String Server_name_local = IP_address_actual.ToString();
                String Type = "";
                if (Enterprise_IP_addresses.Count > 0)
                {
                    Server_name_local = Enterprise_IP_actual_name;
                    Type = " (Enterprise)";
                }
                else
                {
                    switch (Server_name_local)
                    {
                        case "http://203.0.113.218/":
                            Server_name_local = "monitor1.brilerix.example";
                            break;
                        case "http://203.0.113.219/":
                            Server_name_local = "monitor2.brilerix.example";
                            break;
                        case "http://203.0.113.222/":
                            Server_name_local = "monitor3.brilerix.example";
                            break;
                    }
                }
                // A name made of a single underscore becomes "Unnamed server"; otherwise
                // underscores become spaces.
                if (Server_name_local == "_")
                {
                    Server_name_local = "Unnamed server";
                }
                Server_name_local = Server_name_local.Replace("_", " ");
                return "Requesting API: " + Server_name_local + Type;
            }
        }

        /// <summary>
        /// Last committed-memory percentage, written by Display_RAM and read by the worker for the
        /// memory field.
        /// </summary>
        public double RAM_last_value { get; set; }
    }
}
