/*
 * Ui shows a MainWindow and reaches its private fields and handlers by reflection while pumping
 * the message loop. Files makes throwaway folders and writes small gzip-compressed ustar archives.
 * Parallel test runs are turned off, so only one test's forms are open at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZimbraConverterWizard.Tests
{
    /// <summary>Drives a shown MainWindow through its private members, as its controls do.</summary>
    internal static class Ui
    {
        public static MainWindow Show()
        {
            var form = new MainWindow();
            form.Show();
            // Handles the messages that showing the form queued before the test goes on.
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object target, string name)
        {
            // If no field has this name, Field returns null and this throws
            // NullReferenceException.
            return (T)Field(target, name).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            Field(target, name).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // GetMethod with a name alone throws AmbiguousMatchException when the form has
            // overloads of that name.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        public static void Click(object target, string handler)
        {
            // Passes a null sender and empty args, as an EventHandler takes, so the handler runs
            // on the test thread.
            Call(target, handler, null, EventArgs.Empty);
        }

        /// <summary>Pumps the message loop until done() holds; fails after the time limit.</summary>
        public static void PumpUntil(Func<bool> done, int seconds = 60)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                // The condition is checked before each pump, so one that already holds returns at
                // once.
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>The message box that is open, on whichever thread, or null.</summary>
        public static Form MessageBox()
        {
            try
            {
                // A message box is matched by its type's name. Enumerating OpenForms while another
                // thread changes it throws, and that case counts as no box.
                return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.IsHandleCreated);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        private static FieldInfo Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }
    }

    internal static class Files
    {
        public static string NewFolder()
        {
            // A GUID in N format (32 hex digits) keeps folders from separate runs apart.
            string path = Path.Combine(Path.GetTempPath(), "zcw-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Writes a .tgz; an entry whose text is null is a directory.
        /// </summary>
        public static string Archive(string path, params (string name, string text)[] entries)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var gzip = new GZipStream(File.Create(path), CompressionMode.Compress))
            {
                foreach (var (name, text) in entries)
                {
                    byte[] data = text == null ? new byte[0] : Encoding.UTF8.GetBytes(text);
                    var header = new byte[512];
                    Encoding.ASCII.GetBytes(name).CopyTo(header, 0);
                    // Mode 493 is octal 755, used for directories, and 420 is octal 644, used for
                    // files. The type flag below is '5' for a directory and '0' for a file.
                    Octal(header, 100, 8, text == null ? 493 : 420);
                    Octal(header, 108, 8, 0);
                    Octal(header, 116, 8, 0);
                    Octal(header, 124, 12, data.Length);
                    Octal(header, 136, 12, 0);
                    header[156] = (byte)(text == null ? '5' : '0');
                    // \000 is a NUL followed by "00", so this writes the magic "ustar", its NUL
                    // and then the version.
                    Encoding.ASCII.GetBytes("ustar\000").CopyTo(header, 257);
                    // The checksum is the sum of all header bytes with its own eight bytes counted
                    // as spaces.
                    for (int i = 148; i < 156; i++)
                        header[i] = (byte)' ';
                    Octal(header, 148, 8, header.Sum(b => b));
                    gzip.Write(header, 0, 512);
                    gzip.Write(data, 0, data.Length);
                    // Pads the data to whole 512-byte blocks: 4 bytes get 508 zeros, while 0 or
                    // 512 bytes get none.
                    gzip.Write(new byte[(512 - data.Length % 512) % 512], 0, (512 - data.Length % 512) % 512);
                }
                // Two zero blocks end the archive.
                gzip.Write(new byte[1024], 0, 1024);
            }
            return path;
        }

        private static void Octal(byte[] header, int at, int length, long value)
        {
            // Writes length-1 zero-padded octal digits and leaves the last byte as NUL. For
            // example, a size of 4 in 12 bytes becomes 00000000004 followed by NUL.
            Encoding.ASCII.GetBytes(Convert.ToString(value, 8).PadLeft(length - 1, '0')).CopyTo(header, at);
        }
    }
}
