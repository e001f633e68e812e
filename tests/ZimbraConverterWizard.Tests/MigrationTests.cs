using System;
using System.IO;
using System.Linq;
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
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "imap", "users")))
                dir = dir.Parent;
            string line = File.ReadAllLines(Path.Combine(dir.FullName, "stubs", "imap", "users"))[0];
            return line.Substring(line.IndexOf("}") + 1);
        }

        private static string Message(string subject)
        {
            return "From: sender@example.com\r\nTo: tester@me.com\r\nSubject: " + subject + "\r\n\r\nBody of " + subject + "\r\n";
        }

        /// <summary>
        /// Loads the archive into the tree, ticks the named folders and runs ReadFolderStructure
        /// into a new top-level folder; returns that folder and the log.
        /// </summary>
        private static (string top, string[] log) Migrate(string archiveName, (string, string)[] entries, params string[] ticked)
        {
            string root = Files.NewFolder();
            string archive = Files.Archive(Path.Combine(root, archiveName + ".tgz"), entries);
            string top = "T" + Guid.NewGuid().ToString("N");
            using (MainWindow form = Ui.Show())
            using (var client = new ImapClient("mail.me.com", 993, Account, Password()))
            {
                Ui.Set(form, "outputDirectory", root + Path.DirectorySeparatorChar);
                Ui.Get<TextBox>(form, "SourcePathTextBox").Text = root;
                Ui.Click(form, "btMigrate_Click");
                Ui.PumpUntil(() => !Ui.Get<GroupBox>(form, "LoadingGroupBox").Visible);
                TreeNode archiveNode = Ui.Get<TreeView>(form, "FolderTree").Nodes[0].Nodes[0];
                foreach (string name in ticked)
                    archiveNode.Nodes[name].Checked = true;
                Ui.Set(form, "ListSelectedPath", Ui.Call(form, "GetCheckedItems", Ui.Get<TreeView>(form, "FolderTree").Nodes));

                client.CreateFolder(top);
                client.CreateFolder(top + "/" + archiveName);
                form.ReadFolderStructure(11, null, top + "/" + archiveName, archive, archiveName, client);
                return (top, File.ReadAllLines(root + Path.DirectorySeparatorChar + Strings.StringPool.ReadPooledString(831)));
            }
        }

        private static void OnServer(Action<MailKit.Net.Imap.ImapClient> check)
        {
            using (var server = new MailKit.Net.Imap.ImapClient())
            {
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
            return Enumerable.Range(0, mailFolder.Count).Select(i => mailFolder.GetMessage(i).Subject).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void TickedFolderAndItsSubfoldersAreCopiedAndLoggedButNotCalendars()
        {
            var (top, log) = Migrate("mail", new (string, string)[]
            {
                ("Inbox/", null), ("Inbox/1.eml", Message("one")), ("Inbox/2.eml", Message("two")),
                ("Inbox/Sub/", null), ("Inbox/Sub/3.eml", Message("three")),
                ("Sent/", null), ("Sent/4.eml", Message("four")),
                ("Calendar/", null), ("Calendar/5.eml", Message("five"))
            }, "Inbox", "Calendar");

            OnServer(server =>
            {
                Assert.Equal(new[] { "one", "two" }, Subjects(server, top + "/mail/Inbox"));
                Assert.Equal(new[] { "three" }, Subjects(server, top + "/mail/Inbox/Sub"));
                Assert.Throws<FolderNotFoundException>(() => server.GetFolder(top + "/mail/Sent"));
                Assert.Throws<FolderNotFoundException>(() => server.GetFolder(top + "/mail/Calendar"));
            });
            Assert.StartsWith("File Path : ", log[0]);
            Assert.Contains("<---Mail Conversion Ended--->", log);
            Assert.Contains(log, line => line.StartsWith("Inbox&"));
        }

        [Fact]
        public void ContactMarkerAttachesEachFollowingMimeEntry()
        {
            string marker = "#9986#9995#10001#9998\n#10004#9995\"Friends\"#9998\n#10019#9995\"/Contacts\"#9998\n#10028#9995\"owner@example.com\"#9998\n";
            var (top, _) = Migrate("book", new (string, string)[]
            {
                ("Contacts/", null), ("Contacts/list.txt", Message("list") + marker),
                ("Contacts/a.mime", Message("a") + "#10019#9995/Contacts#9998\n"),
                ("Contacts/b.mime", Message("b") + "#10019#9995/Contacts#9998\n")
            }, "Contacts");

            // The marker is appended as itself; each .mime entry after it is appended once, as the
            // parent message with the entry attached.
            OnServer(server =>
            {
                IMailFolder folder = server.GetFolder(top + "/book/Contacts");
                folder.Open(FolderAccess.ReadOnly);
                var messages = Enumerable.Range(0, folder.Count).Select(i => folder.GetMessage(i)).OrderBy(m => m.Subject).ToArray();
                Assert.Equal(new[] { "a", "b", "list" }, messages.Select(m => m.Subject));
                Assert.EndsWith("a.mime", messages[0].Attachments.Single().ContentDisposition.FileName);
                Assert.EndsWith("b.mime", messages[1].Attachments.Single().ContentDisposition.FileName);
                Assert.Empty(messages[2].Attachments);
            });
        }
    }
}
