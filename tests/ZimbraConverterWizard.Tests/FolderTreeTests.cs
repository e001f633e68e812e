/*
 * Tests that loading fills the checkable folder tree, with each archive under the folders that
 * hold it and the folders found inside it below that. Each test writes archives into a new
 * temporary folder, shows MainWindow, loads through the Load button's handler and compares the
 * tree, rendered as text.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZimbraConverterWizard.Tests
{
    public class FolderTreeTests
    {
        /// <summary>
        /// The expected tree from these entries is Inbox(Sub), Notes, Sent, so the uppercase INBOX
        /// entries give no node and the item's path gives a Notes folder.
        /// </summary>
        private static readonly (string, string)[] Entries =
        {
            ("Inbox/", null), ("Inbox/Sub/", null), ("Sent/", null),
            ("Notes!3/x%2Fi.msg", "item"), ("INBOX/", null), ("INBOX/Hidden/", null)
        };

        /// <summary>
        /// Renders a node as Text(child,...), so an archive holding Inbox with Sub inside becomes
        /// a.tgz(Inbox(Sub)).
        /// </summary>
        private static string Names(TreeNode node)
        {
            return node.Text + (node.Nodes.Count == 0 ? "" : "(" + string.Join(",", node.Nodes.Cast<TreeNode>().Select(Names)) + ")");
        }

        /// <summary>
        /// Pumps messages until the loading box hides, which marks the background load as finished.
        /// </summary>
        private static TreeView Load(MainWindow form)
        {
            Ui.Click(form, "btMigrate_Click");
            Ui.PumpUntil(() => !Ui.Get<GroupBox>(form, "LoadingGroupBox").Visible);
            return Ui.Get<TreeView>(form, "FolderTree");
        }

        [Fact]
        public void LoadingAFolderShowsEachArchiveAndItsFoldersUnderTheirFolders()
        {
            string root = Files.NewFolder();
            Files.Archive(Path.Combine(root, "a.tgz"), Entries);
            Files.Archive(Path.Combine(root, "sub", "b.tgz"), ("Drafts/", null));
            Directory.CreateDirectory(Path.Combine(root, "empty"));
            File.WriteAllText(Path.Combine(root, "empty", "note.txt"), "no archive here");
            using (MainWindow form = Ui.Show())
            {
                Ui.Get<TextBox>(form, "SourcePathTextBox").Text = root;
                TreeView tree = Load(form);

                Assert.Equal(1, tree.Nodes.Count);
                Assert.Equal(root + "(a.tgz(Inbox(Sub),Notes,Sent),sub(b.tgz(Drafts)))", Names(tree.Nodes[0]));
                Assert.False(Ui.Get<Button>(form, "LoadingButton").Visible);
            }
        }

        [Fact]
        public void LoadingPickedFilesPutsEachUnderItsFolderAndSkipsOneThatIsNoArchive()
        {
            string root = Files.NewFolder();
            string bad = Path.Combine(root, "bad.tgz");
            File.WriteAllText(bad, "not an archive");
            string archive = Files.Archive(Path.Combine(root, "a.tgz"), Entries);
            using (MainWindow form = Ui.Show())
            {
                // Fakes a selection by writing the dialog's private fileNames field, so no dialog
                // opens.
                typeof(FileDialog).GetField("fileNames", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(Ui.Get<OpenFileDialog>(form, "ArchiveFileDialog"), new[] { bad, archive });
                Ui.Set(form, "UseSelectedFiles", true);
                TreeView tree = Load(form);

                // The file that is no archive still gets a node, but one with no children.
                Assert.Equal(root + "(a.tgz(Inbox(Sub),Notes,Sent),bad.tgz)", Names(tree.Nodes.Cast<TreeNode>().Single()));
            }
        }
    }
}
