/*
 * Tests CONFIG.GetPath: keys matched regardless of case, user paths under the personal folder, and
 * host folders taken from values under the LocalMachine Fiddler2 key. SetHostValue writes and
 * deletes those values, and ClassExplorerTests uses it as well.
 */
using System;
using Microsoft.Win32;
using Xunit;

namespace FSE.Tests
{
    /// <summary>
    /// Shares the registry key of the host with the other test classes, so they never run at once.
    /// </summary>
    [Collection("Registry")]
    public class ConfigTests
    {
        /// <summary>
        /// Writes a value under the key Config.cs reads, or deletes it when sValue is null.
        /// </summary>
        internal static void SetHostValue(string sName, string sValue)
        {
            // CreateSubKey opens the key or creates it if absent, so writing works even where no
            // install made it; writing under LocalMachine needs administrative rights.
            RegistryKey oKey = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Fiddler2");
            // Passing false makes DeleteValue ignore a missing value, so cleanup can run any
            // number of times.
            if (null == sValue)
                oKey.DeleteValue(sName, false);
            else
                oKey.SetValue(sName, sValue);
            oKey.Close();
        }

        [Fact]
        public void KeysAreCaseInsensitiveAndUnknownKeysGiveEmpty()
        {
            Assert.Equal(CONFIG.GetPath("userscriptfolder"), CONFIG.GetPath("UserScriptFolder"));
            Assert.Equal(string.Empty, CONFIG.GetPath("nosuchkey"));
        }

        [Fact]
        public void UserPathsLieInThePersonalFolder()
        {
            string sPersonal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The file name is appended without a separator, so userscriptfolder is expected to
            // end with one.
            Assert.Equal(CONFIG.GetPath("userscriptfolder") + "CustomRules.js", CONFIG.GetPath("userscript"));
            Assert.StartsWith(sPersonal, CONFIG.GetPath("userscriptfolder"));
            Assert.StartsWith(sPersonal, CONFIG.GetPath("editorsettings"));
            Assert.EndsWith("ScriptEditorSettings.xml", CONFIG.GetPath("editorsettings"));
        }

        [Fact]
        public void RegistryValuesReplaceTheDefaultFolders()
        {
            try
            {
                SetHostValue("InstallPath", null);
                SetHostValue("LMScriptPath", null);
                // With both values deleted, the default folders apply, here expected in lower case
                // as fiddler2.
                Assert.EndsWith("\\fiddler2\\fiddler.exe", CONFIG.GetPath("fiddler"));
                Assert.EndsWith("\\Fiddler2\\Scripts\\SampleRules.js", CONFIG.GetPath("defaultscript"));

                SetHostValue("InstallPath", "/opt/host");
                // The surrounding whitespace and quotes are expected to be stripped, keeping the
                // trailing slash, while InstallPath gets a backslash and Fiddler.exe appended.
                SetHostValue("LMScriptPath", " \t\"/opt/host/Scripts/\"\t ");
                Assert.Equal("/opt/host\\Fiddler.exe", CONFIG.GetPath("fiddler"));
                Assert.Equal("/opt/host/Scripts/SampleRules.js", CONFIG.GetPath("defaultscript"));
            }
            finally
            {
                // Both deletions run even when an assertion fails, so no value leaks into other
                // tests.
                SetHostValue("InstallPath", null);
                SetHostValue("LMScriptPath", null);
            }
        }
    }
}
