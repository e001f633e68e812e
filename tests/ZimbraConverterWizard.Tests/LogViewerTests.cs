/*
 * Tests the log button. ShowLog writes a one-line log file into a new output folder, fills in the
 * source path and account, and clicks the button with the current directory set to the given
 * folder. It then restores that directory and returns the path of Settings.xml in the output
 * folder. One test runs from the test binaries' folder and reads the window's values back from
 * that file. The other runs from a new folder and expects no file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace ZimbraConverterWizard.Tests
{
    public class LogViewerTests
    {
        /// <summary>Clicks the log button with the working folder at workFolder; returns the settings file.</summary>
        private static string ShowLog(string workFolder)
        {
            string output = Files.NewFolder() + Path.DirectorySeparatorChar;
            // The log file exists before the click, so each test depends only on the working
            // folder it passes in.
            File.WriteAllText(output + Strings.StringPool.ReadPooledString(831), "File Path : x.tgz\n");
            string before = Environment.CurrentDirectory;
            using (MainWindow form = Ui.Show())
            {
                Ui.Set(form, "outputDirectory", output);
                Ui.Get<TextBox>(form, "SourcePathTextBox").Text = "/archives";
                Ui.Get<TextBox>(form, "accountTextBox").Text = "tester";
                // The directory changes only around the click, and the finally block puts it back
                // even if the click throws, so later tests do not run from the wrong folder.
                Environment.CurrentDirectory = workFolder;
                try
                {
                    Ui.Click(form, "btShowLogFile_Click");
                }
                finally
                {
                    Environment.CurrentDirectory = before;
                }
            }
            return output + "Settings.xml";
        }

        [Fact]
        public void AfterTheViewerClosesTheSettingsFileHoldsTheWindowsValues()
        {
            XElement settings = XElement.Load(ShowLog(AppDomain.CurrentDomain.BaseDirectory));

            Assert.Equal("/archives", settings.Element("SourceDirectory").Value);
            Assert.Equal("tester", settings.Element("LoginId").Value);
            Assert.Equal("0", settings.Element("ExportMode").Value);
            Assert.Equal("0", settings.Element("NameFormat").Value);
            // The time must parse and be under a minute old, which ties the file to this run.
            Assert.True(DateTime.Now - DateTime.Parse(settings.Element("RetentionTime").Value) < TimeSpan.FromMinutes(1));
        }

        [Fact]
        public void WithoutTheViewerNothingIsWritten()
        {
            // From a new folder the click writes no settings file.
            Assert.False(File.Exists(ShowLog(Files.NewFolder())));
        }
    }
}
