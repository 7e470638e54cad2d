using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PersistentObjects;
using Torbevik.Display;

[assembly: InternalsVisibleTo("Torbevik.Tests")]

namespace Torbevik
{
    /// <summary>
    /// The entry point, and the main window and settings that every display reads.
    /// </summary>
    static class Program
    {
        public static MainDisplay MainDisplay { get; set; }

        public static ProgramSettings Settings { get; set; }

        /// <summary>
        /// The settings are read before the main window is built, since its constructor uses them.
        /// A missing file gives the defaults.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Settings = LoadSettings();
            Application.Run(new MainDisplay());
        }

        internal static ProgramSettings LoadSettings()
        {
            return (ProgramSettings)LoadSaved(ProgramSettings.Filename(), "Could not load settings") ?? new ProgramSettings();
        }

        /// <summary>
        /// Null when the file is missing, which is expected on a first run and stays silent, or
        /// when it cannot be read, which is reported under the caption.
        /// </summary>
        internal static object LoadSaved(string fileName, string caption)
        {
            try
            {
                return Persistent.Load(fileName);
            }
            catch (Exception exc)
            {
                if (!(exc is System.IO.FileNotFoundException))
                    MessageBox.Show(exc.Message, caption);
                return null;
            }
        }
    }
}
