/*
 * Tests Methods against the current user's registry. The first test saves the six notification
 * icon choices through Save_Notify_Icons_Settings and reads each one back from the same key. The
 * second checks which strings To_Boolean treats as true.
 */
using Microsoft.Win32;
using Xunit;

namespace ZaldeLix.Tests
{
    public class MethodsTests
    {
        /// <summary>
        /// The order must match the parameter order of Save_Notify_Icons_Settings, because argument
        /// position On is checked against the name at index On.
        /// </summary>
        private static readonly string[] Indicator_names =
        {
            "ShowCPUInfo", "ShowRAMInfo", "ShowBatteryStatusInfo",
            "ShowBatteryChargerInfo", "ShowNetworkDownloadInfo", "ShowNetworkUploadInfo"
        };

        [Fact]
        public void Wizzard_Done_saves_each_indicator_under_its_own_name()
        {
            Methods Method_class = new Methods();

            // One choice on at a time, so that a choice saved under another name shows.
            for (int On = 0; On < Indicator_names.Length; On++)
            {
                Method_class.Save_Notify_Icons_Settings(On == 0, On == 1, On == 2, On == 3, On == 4, On == 5);

                for (int Name = 0; Name < Indicator_names.Length; Name++)
                {
                    // Read back as MainWindow.Show_notify_icons and the Settings window read it.
                    object Value = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Brilerix\\System_agent", Indicator_names[Name], "");
                    // For example, with On = 2 only ShowBatteryStatusInfo may read back as "True".
                    // A missing value falls back to "", which counts as false.
                    Assert.Equal(Name == On, Method_class.To_Boolean(Value.ToString()));
                }
            }
        }

        [Fact]
        public void To_Boolean_is_true_only_for_the_exact_string_True()
        {
            Methods Method_class = new Methods();

            Assert.True(Method_class.To_Boolean("True"));
            Assert.False(Method_class.To_Boolean("False"));
            Assert.False(Method_class.To_Boolean("true"));
            Assert.False(Method_class.To_Boolean(""));
            // Null must give false rather than throw.
            Assert.False(Method_class.To_Boolean(null));
        }
    }
}
