// Stand-in of the host executable that ClassExplorer.cs reads by reflection: the description
// attribute it looks up by name and one sample class, nothing of the real program.
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Fiddler
{
    [AttributeUsage(AttributeTargets.All)]
    public class CodeDescription : Attribute
    {
        private string sDescription;

        public CodeDescription(string sDesc)
        {
            sDescription = sDesc;
        }

        public string Description
        {
            get { return sDescription; }
        }
    }

    /// <summary>
    /// Members of each kind, some described and some not, declared out of sorted order.
    /// </summary>
    public class SampleClass
    {
        [CodeDescription("Number of items.")]
        public int iCount;
        [CodeDescription("Whether the sample is active.")]
        public bool bActive;
        public string sUndescribed;

        public int Size
        {
            get { return iCount; }
        }
        [CodeDescription("Name of the sample.")]
        public string Name
        {
            get { return sUndescribed; }
        }

        [CodeDescription("Raised when the sample changes.")]
        public event EventHandler Changed;
        public event EventHandler Undescribed;

        [CodeDescription("Clears the sample.")]
        public void Reset()
        {
        }
        [CodeDescription("Copies one file to another.")]
        public void Copy(string sSource, string sTarget)
        {
        }
        public void Hidden()
        {
        }
    }

    static class Program
    {
        /// <summary>
        /// Records this folder as InstallPath, as an install would, so that CONFIG finds this file.
        /// </summary>
        static void Main()
        {
            RegistryKey oKey = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Fiddler2");
            oKey.SetValue("InstallPath", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            oKey.Close();
        }
    }
}
