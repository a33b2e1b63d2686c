using System;
using System.IO;
using Microsoft.Win32;

namespace FSE
{
    public static class CONFIG
    {
        public static string OpenScriptFilename;
        public static string SaveScriptFilename;
        public static bool bDirty = false;
        public static int iErrorLine = -1;

        /// <summary>
        /// Case-insensitive key; an unrecognised key gives an empty string, not an exception.
        /// </summary>
        public static string GetPath(string sWhat)
        {
            switch(sWhat.ToLower())
            {
        case "editorsettings":
          return (Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar +
            "Fiddler2" + Path.DirectorySeparatorChar +
            "ScriptEditorSettings.xml");
        case "fiddler":
                    string fPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    // A pointer size of 8 means a 64-bit process, whose Program Files folder
                    // differs from the one holding the 32-bit install.
                    if (8 == IntPtr.Size) // Is 64-bit? OK, so use the x86 Program Files
                    {  // Naturally, this is a terrible hack to get 64-bit fiddler to run CustomRules.js working.
                        // Sadly, we can't do the Right Thing(tm) because of LoadLibrary behavior change between 32 and 64-bit
                        fPath = fPath.Replace("\\Program Files", "\\Program Files (x86)");
                    }
                    fPath += "\\fiddler2\\fiddler.exe";

                    // Check to see whether the registry contains an alternate path to Fiddler
                    RegistryKey oFiddlerKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Fiddler2", false);
                    if (null != oFiddlerKey)
                    {
                        string s = (string)oFiddlerKey.GetValue("InstallPath", string.Empty);
                        // A missing value reads as empty, so the default path stands.
                        if (string.Empty != s)
                            fPath = s + "\\Fiddler.exe";
                        oFiddlerKey.Close();
                    }
                    return fPath;
        case "userscript":
                    // The folder path ends in a separator, so the file name is appended directly.
                    return GetPath("userscriptfolder") + "CustomRules.js";
        case "defaultscript":
                    string sTemplatePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    if (8 == IntPtr.Size) // Is 64-bit? OK, so use the x86 Program Files
                    {  // Naturally, this is a terrible hack to get 64-bit fiddler to run CustomRules.js working.
                        // Sadly, we can't do the Right Thing(tm) because of LoadLibrary behavior change between 32 and 64-bit
                        sTemplatePath = sTemplatePath.Replace("\\Program Files", "\\Program Files (x86)");
                    }
                    sTemplatePath += "\\Fiddler2\\Scripts\\SampleRules.js";
                    RegistryKey oTemplateKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Fiddler2", false);
                    if (null != oTemplateKey)
                    {
                        // LMScriptPath is used as a folder prefix, so it is expected to end with a
                        // separator.
                        string s = (string)oTemplateKey.GetValue("LMScriptPath", string.Empty);
                        if (string.Empty != s)
                        {
                            // Strips spaces, tabs and quotes that may wrap the stored path before
                            // the file name is appended.
                            s = s.Trim(new char[] { ' ', '\t', '"' });
                            sTemplatePath = s + "SampleRules.js";
                        }
                        oTemplateKey.Close();
                    }                    

                    return sTemplatePath;
        case "userscriptfolder":
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Fiddler2\\Scripts\\";
            }
            return string.Empty;
        }
    }
}
