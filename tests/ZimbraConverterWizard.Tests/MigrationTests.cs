/*
 * End-to-end tests of the conversion against an IMAP server at mail.me.com. Load packs entries
 * into a .tgz in a new folder, which is also the output folder that takes the log, and loads it
 * into the form's tree with some folders ticked. Migrate then calls ReadFolderStructure directly
 * through an Aspose client under a fresh top-level folder. OnServer reconnects with a MailKit
 * client to read back what arrived. The password for both clients comes from the stubs/imap/users
 * file next to the test tree. One test instead drives the convert button through its worker thread
 * and message box.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailKit;
using MailKit.Security;
using Xunit;
using ImapClient = Aspose.Email.Clients.Imap.ImapClient;

namespace ZimbraConverterWizard.Tests
{
    /// <summary>Runs against the IMAP stand-in of stubs/imap, which must be started first.</summary>
    public class MigrationTests
    {
        private const string Account = "tester@me.com";

        private static string Password()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the binaries' folder to the first ancestor holding stubs/imap/users;
            // if none holds it, dir becomes null and the next check throws.
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "imap", "users")))
                dir = dir.Parent;
            string line = File.ReadAllLines(Path.Combine(dir.FullName, "stubs", "imap", "users"))[0];
            // Keeps everything after the first "}" on the first line, so "abc}xyz" gives "xyz".
            // With no "}", IndexOf returns -1 and the whole line comes back.
            return line.Substring(line.IndexOf("}") + 1);
        }

        private static string Message(string subject)
        {
            // Headers and body are separated by an empty CRLF line; the subject is what the tests
            // later compare on the server.
            return "From: sender@example.com\r\nTo: tester@me.com\r\nSubject: " + subject + "\r\n\r\nBody of " + subject + "\r\n";
        }

        /// <summary>
        /// Writes the archive into a new folder that also takes the log, loads it into the form's
        /// tree and ticks the named folders; returns the archive's path.
        /// </summary>
        private static string Load(MainWindow form, string archiveName, (string, string)[] entries, params string[] ticked)
        {
            string root = Files.NewFolder();
            string archive = Files.Archive(Path.Combine(root, archiveName + ".tgz"), entries);
            Ui.Set(form, "outputDirectory", root + Path.DirectorySeparatorChar);
            Ui.Get<TextBox>(form, "SourcePathTextBox").Text = root;
            Ui.Click(form, "btMigrate_Click");
            // The tree is read only once LoadingGroupBox is hidden again, after the load.
            Ui.PumpUntil(() => !Ui.Get<GroupBox>(form, "LoadingGroupBox").Visible);
            // The first child of the first root node is taken as the archive. A ticked name with
            // no child under that key gives null, and setting Checked then throws.
            TreeNode archiveNode = Ui.Get<TreeView>(form, "FolderTree").Nodes[0].Nodes[0];
            foreach (string name in ticked)
                archiveNode.Nodes[name].Checked = true;
            return archive;
        }

        private static string[] Log(MainWindow form)
        {
            return File.ReadAllLines(Ui.Get<string>(form, "outputDirectory") + Strings.StringPool.ReadPooledString(831));
        }

        /// <summary>
        /// Loads the archive, ticks the named folders and runs ReadFolderStructure into a new
        /// top-level folder; returns that folder and the log.
        /// </summary>
        private static (string top, string[] log) Migrate(string archiveName, (string, string)[] entries, params string[] ticked)
        {
            // "T" plus 32 hex digits gives each run its own top folder, so runs on the same
            // account never see each other's messages.
            string top = "T" + Guid.NewGuid().ToString("N");
            using (MainWindow form = Ui.Show())
            using (var client = new ImapClient("mail.me.com", 993, Account, Password()))
            {
                string archive = Load(form, archiveName, entries, ticked);
                // ReadFolderStructure is called without the convert button, so ListSelectedPath is
                // filled from the checked tree items here first.
                Ui.Set(form, "ListSelectedPath", Ui.Call(form, "GetCheckedItems", Ui.Get<TreeView>(form, "FolderTree").Nodes));

                // The parent is created before its child, whose path starts with it.
                client.CreateFolder(top);
                client.CreateFolder(top + "/" + archiveName);
                form.ReadFolderStructure(11, null, top + "/" + archiveName, archive, archiveName, client);
                return (top, Log(form));
            }
        }

        private static void OnServer(Action<MailKit.Net.Imap.ImapClient> check)
        {
            using (var server = new MailKit.Net.Imap.ImapClient())
            {
                // Port 993 with SslOnConnect starts TLS before any IMAP traffic.
                server.Connect("mail.me.com", 993, SecureSocketOptions.SslOnConnect);
                server.Authenticate(Account, Password());
                check(server);
                server.Disconnect(true);
            }
        }

        private static string[] Subjects(MailKit.Net.Imap.ImapClient server, string folder)
        {
            IMailFolder mailFolder = server.GetFolder(folder);
            mailFolder.Open(FolderAccess.ReadOnly);
            // Messages are read by index from 0 to Count - 1. The subjects are sorted, so the
            // expected arrays do not depend on append order.
            return Enumerable.Range(0, mailFolder.Count).Select(i => mailFolder.GetMessage(i).Subject).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void ConvertSignsInTouchingControlsOnlyOnTheirThreadAndCopiesTheTickedFolders()
        {
            using (MainWindow form = Ui.Show())
            {
                Load(form, "box", new (string, string)[] { ("Inbox/", null), ("Inbox/1.eml", Message("one")) }, "Inbox");
                Ui.Get<TextBox>(form, "accountTextBox").Text = "tester";
                Ui.Get<TextBox>(form, "passwordTextBox").Text = Password();
                // Checked until the sign-in starts the conversion thread; under Mono a message
                // box shown off the UI thread fails the check itself.
                Control.CheckForIllegalCrossThreadCalls = true;
                try
                {
                    Ui.Click(form, "convertButton_Click");
                    Ui.PumpUntil(() => Ui.Get<Thread>(form, "workerThread") != null);
                }
                finally
                {
                    Control.CheckForIllegalCrossThreadCalls = false;
                }
                Form box = null;
                // The box found by the lambda is kept for the close below.
                Ui.PumpUntil(() => (box = Ui.MessageBox()) != null);
                // The completion line is in the log by the time the message box is up.
                Assert.Contains("Zimbra Import operation completed.", Log(form));
                // The box is closed through Invoke, on the thread that owns it.
                box.Invoke(new Action(box.Close));

                string top = Ui.Get<TextBox>(form, "outputPathTextBox").Text;
                // The top folder used on the server is the name shown in outputPathTextBox.
                Assert.StartsWith("YahooConv_", top);
                OnServer(server => Assert.Equal(new[] { "one" }, Subjects(server, top + "/box/Inbox")));
            }
        }

        [Fact]
        public void TickedFolderAndItsSubfoldersAreCopiedAndLoggedButNotCalendarsOrTasks()
        {
            // A .mime entry of type 6 makes the entry after it a task, which is not copied.
            var (top, log) = Migrate("mail", new (string, string)[]
            {
                ("Inbox/", null), ("Inbox/t.mime", Message("t") + "#9986#99956#9998\n#10019#9995/Inbox#9998\n"),
                ("Inbox/t", Message("task")), ("Inbox/1.eml", Message("one")), ("Inbox/2.eml", Message("two")),
                ("Inbox/Sub/", null), ("Inbox/Sub/3.eml", Message("three")),
                ("Sent/", null), ("Sent/4.eml", Message("four")),
                ("Calendar/", null), ("Calendar/5.eml", Message("five"))
            }, "Inbox", "Calendar");

            OnServer(server =>
            {
                Assert.Equal(new[] { "one", "two" }, Subjects(server, top + "/mail/Inbox"));
                Assert.Equal(new[] { "three" }, Subjects(server, top + "/mail/Inbox/Sub"));
                // Sent was not ticked, so it is absent.
                Assert.Throws<FolderNotFoundException>(() => server.GetFolder(top + "/mail/Sent"));
                // Calendar was ticked yet is not created either.
                Assert.Throws<FolderNotFoundException>(() => server.GetFolder(top + "/mail/Calendar"));
            });
            // The first log line is the one Load's archive run writes, not the seeded one.
            Assert.StartsWith("File Path : ", log[0]);
            Assert.Contains("<---Mail Conversion Ended--->", log);
            // At least one line starting with "Inbox&" is logged for the ticked folder.
            Assert.Contains(log, line => line.StartsWith("Inbox&"));
        }

        [Fact]
        public void AMessageTheServerRefusesIsLogged()
        {
            // The stand-in server refuses a folder named "tmp", so the append into it fails.
            var (top, log) = Migrate("mail", new (string, string)[] { ("tmp/", null), ("tmp/1.eml", Message("one")) }, "tmp");

            // A refused append logs "Failed to copy <entry> to <target folder>: " followed by the
            // reason, and the run goes on.
            Assert.Contains(log, line => line.StartsWith("Failed to copy tmp/1.eml to " + top + "/mail/tmp: "));
        }

        [Fact]
        public void ContactMarkerGathersTheFollowingMimeEntriesIntoOneMessage()
        {
            string marker = "#9986#9995#10001#9998\n#10004#9995\"Friends\"#9998\n#10019#9995\"/Contacts\"#9998\n#10028#9995\"owner@example.com\"#9998\n";
            var (top, _) = Migrate("book", new (string, string)[]
            {
                ("Contacts/", null), ("Contacts/list.txt", Message("list") + marker),
                ("Contacts/a.mime", Message("a") + "#10019#9995/Contacts#9998\n"),
                ("Contacts/b.mime", Message("b") + "#10019#9995/Contacts#9998\n"), ("Contacts/Old/", null)
            }, "Contacts");

            // The marker is appended as itself; the .mime entries after it become the attachments
            // of one message from the marker's sender under its subject, appended once. The folder
            // entry after them adds no attachment.
            OnServer(server =>
            {
                IMailFolder folder = server.GetFolder(top + "/book/Contacts");
                folder.Open(FolderAccess.ReadOnly);
                var messages = Enumerable.Range(0, folder.Count).Select(i => folder.GetMessage(i)).OrderBy(m => m.Subject).ToArray();
                // Sorting puts "Friends" before "list", so messages[0] is the gathered message and
                // messages[1] is the marker entry itself.
                Assert.Equal(new[] { "Friends", "list" }, messages.Select(m => m.Subject));
                Assert.Equal("owner@example.com", messages[0].From.Mailboxes.Single().Address);
                // Collection requires exactly two attachments, a.mime then b.mime, in that order.
                Assert.Collection(messages[0].Attachments,
                    a => Assert.EndsWith("a.mime", a.ContentDisposition.FileName),
                    b => Assert.EndsWith("b.mime", b.ContentDisposition.FileName));
                Assert.Empty(messages[1].Attachments);
            });
        }
    }
}
