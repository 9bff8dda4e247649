/*
 * Checks the installer's Debug build output. One test loads the installer executable by reflection
 * and parses its non-public Terms_English resource string as XAML. The other reads the English
 * terms and banner files under Local. Both tests expect a FlowDocument root in the WPF
 * presentation namespace.
 */
namespace UpdaterIS.Tests
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Xml.Linq;
    using Xunit;

    public class InstallerFilesTests
    {
        /// <summary>
        /// Climbs five levels from the test binaries, so both tests depend on the installer's Debug
        /// net48 build already existing.
        /// </summary>
        private static readonly string OutputDirectory = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "src", "UpdaterIS", "bin", "Debug", "net48");
        private static readonly XName FlowDocument = XName.Get("FlowDocument", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");

        [Fact]
        public void TermsEnglishResourceIsAFlowDocument()
        {
            var assembly = Assembly.LoadFrom(Path.Combine(OutputDirectory, "WAV Installer.exe"));
            var terms = assembly.GetType("WAV_Installer.Properties.Resources", true)
                .GetProperty("Terms_English", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

            Assert.Equal(FlowDocument, XDocument.Parse((string)terms).Root.Name);
        }

        [Fact]
        public void LanguageFilesReadAsTheLanguageHandlerSplitsThem()
        {
            // The text after the colon, "English (United States)", is used directly as the file
            // name.
            string language = "System.Windows.Controls.ComboBoxItem: English (United States)".Split(':')[1].Trim();

            Assert.Equal(FlowDocument, XDocument.Load(Path.Combine(OutputDirectory, "Local", language)).Root.Name);

            string[] slides = File.ReadAllText(Path.Combine(OutputDirectory, "Local", "Banner", language)).Split('|');
            // The banner file must hold exactly two slides separated by '|', each containing
            // exactly one ':'.
            Assert.Equal(2, slides.Length);
            Assert.All(slides, slide => Assert.Equal(2, slide.Split(':').Length));
        }
    }
}
