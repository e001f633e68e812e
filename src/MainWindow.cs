using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Readers;
using Aspose.Email;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace ZimbraConverterWizard
{
    public partial class MainWindow : Form
    {
        private string DialogTitle = Application.ProductName;
        private ImapClient imapClient;
        private string savedEmail;
        private string savedPassword;
        private Thread workerThread;
        private int exportMode;
        private int nameFormatIndex;
        private string connectionStatus;
        /// <summary>Paths of the archives to convert, filled by PopulateDataStoreItems.</summary>
        private List<string> srcArchiveFiles = new List<string>();
        /// <summary>Set to ask a running conversion to stop.</summary>
        private volatile bool isProcessing;
        private PersonalStorage pstStorage;
        private bool showSummary;
        /// <summary>The program's folder with a trailing separator; the log and settings go here.</summary>
        private string outputDirectory = AppDomain.CurrentDomain.BaseDirectory;
        private List<MapiTask> importedTasks = new List<MapiTask>();
        private List<string> ListSelectedPath = new List<string>();
        private List<FolderInfo> FolderInfos = new List<FolderInfo>();
        private TreeNode RootNode;
        private TreeNode LastAddedNode;
        private string SelectedPath;
        /// <summary>Set to ask a running tree load to stop.</summary>
        private volatile bool StopProcessing;
        private int ArchiveCount;
        private bool UseSelectedFiles;
        private string strSourceDirectory;
        private List<int> c4e7969f8ceebb3e4ef01533b8d5a7e2e = new List<int>();
        private bool c70c9923f86b71282692ccc6f3a2ec7ec;
        private bool cf373058a022bc20b30a9b337bccd6cde;
        private string currentFolderCaption;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills srcArchiveFiles with the archives picked in ArchiveFileDialog, or else with every .tgz
        /// under the folder typed in SourcePathTextBox. Returns false when there are none.
        /// </summary>
        private bool PopulateDataStoreItems()
        {
            srcArchiveFiles.Clear();
            if (UseSelectedFiles)
                srcArchiveFiles.AddRange(ArchiveFileDialog.FileNames);
            else
            {
                strSourceDirectory = SourcePathTextBox.Text.Trim();
                if (Directory.Exists(strSourceDirectory))
                    AddArchives(strSourceDirectory);
            }
            return srcArchiveFiles.Count > 0;
        }

        /// <summary>
        /// Adds every .tgz in folder and its subfolders to srcArchiveFiles; a folder that cannot be
        /// listed is left out, as ScanDirectory leaves it out of the tree.
        /// </summary>
        private void AddArchives(string folder)
        {
            try
            {
                srcArchiveFiles.AddRange(Directory.GetFiles(folder).Where(file => file.ToLower().EndsWith(".tgz")));
                foreach (string subfolder in Directory.GetDirectories(folder))
                    AddArchives(subfolder);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Empties the tree and fills it again on the tree worker; FinishLoading hides the loading
        /// group when it ends.
        /// </summary>
        private void LoadFoldersInTree()
        {
            if (treeWorker.IsBusy)
                return;
            FolderTree.Nodes.Clear();
            LoadingGroupBox.Visible = true;
            LoadingButton.Visible = true;
            treeWorker.RunWorkerAsync();
        }

        private void convertButton_Click(object sender, EventArgs e)
        {
            if (workerThread != null)
            {
                isProcessing = true;
                return;
            }
            convertButton.Enabled = false;
            ListSelectedPath = GetCheckedItems(FolderTree.Nodes);
            conversionWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Puts back what StartConversion changed and makes the window ready for another run.
        /// </summary>
        private void ResetUiState()
        {
            if (InvokeRequired)
            {
                Invoke(new RefreshHandler(ResetUiState));
                return;
            }
            convertButton.Text = "Convert";
            convertButton.Enabled = true;
            browseButton.Enabled = true;
            accountTextBox.Enabled = true;
            passwordTextBox.Enabled = true;
            workerThread = null;
            isProcessing = false;
            progressBar.Style = ProgressBarStyle.Blocks;
            progressBar.Value = 0;
        }

        /// <summary>Shows value on the progress bar, or a busy bar for -1. Never throws.</summary>
        private void UpdateProgress(int value)
        {
            try
            {
                if (progressBar.InvokeRequired)
                {
                    progressBar.Invoke(new ProgressUpdater(UpdateProgress), value);
                    return;
                }
                progressBar.Style = value == -1 ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
                if (value != -1)
                    addProgressBar(value);
            }
            catch
            {
            }
        }

        /// <summary>Sets the progress bar's maximum. Never throws.</summary>
        private void addProgressMax(int total)
        {
            try
            {
                if (progressBar.InvokeRequired)
                {
                    progressBar.Invoke(new ProgressHandler(addProgressMax), total);
                    return;
                }
                progressBar.Maximum = total;
            }
            catch
            {
            }
        }

        /// <summary>Moves the progress bar to value, raising its maximum to fit. Never throws.</summary>
        private void addProgressBar(int value)
        {
            try
            {
                if (progressBar.InvokeRequired)
                {
                    progressBar.Invoke(new ProgressUpdater(addProgressBar), value);
                    return;
                }
                progressBar.Style = ProgressBarStyle.Blocks;
                progressBar.Maximum = Math.Max(progressBar.Maximum, value);
                progressBar.Value = value;
            }
            catch
            {
            }
        }

        /// <summary>Reads the control's text on the UI thread, from whichever thread calls.</summary>
        private string ReadText(Control control)
        {
            return (string)Invoke(new Func<string>(() => control.Text));
        }

        /// <summary>Writes the window's settings into the settings file.</summary>
        private void SaveToXMLFile()
        {
            SaveSettings(new XElement("SourceDirectory", SourcePathTextBox.Text),
                new XElement("LoginId", accountTextBox.Text),
                new XElement("ExportMode", exportMode),
                new XElement("NameFormat", nameFormatIndex));
        }

        /// <summary>Writes the log's retention time, now, into the settings file.</summary>
        private void SaveRetentionTimeToXML()
        {
            SaveSettings(new XElement("RetentionTime", DateTime.Now.ToString("o")));
        }

        /// <summary>Sets each value in Settings.xml in outputDirectory, keeping the others.</summary>
        private void SaveSettings(params XElement[] values)
        {
            string path = outputDirectory + "Settings.xml";
            XElement settings = File.Exists(path) ? XElement.Load(path) : new XElement("Settings");
            foreach (XElement value in values)
                settings.SetElementValue(value.Name, value.Value);
            settings.Save(path);
        }

        /// <summary>
        /// Walks the whole tree depth-first and returns the FullPath of every checked node in visit
        /// order, parent before children. Children are searched even when their parent is
        /// unchecked. A null collection yields an empty list.
        /// </summary>
        private List<string> GetCheckedItems(TreeNodeCollection nodes)
        {
            List<string> output = new List<string>();
            if (nodes != null)
                foreach (TreeNode node in nodes)
                {
                    if (node.Checked == true)
                    {
                        output.Add(node.FullPath);
                    }
                    output.AddRange(this.GetCheckedItems(node.Nodes));
                }
            return output;
        }
        /// <summary>
        /// Releases designer components only on explicit disposal, then lets the form clean up its
        /// own handles.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void MainWindow_Load(object sender, EventArgs e)
        {

        }

        private void btMigrate_Click(object sender, EventArgs e)
        {
            PopulateDataStoreItems();
            // Runs after the data store is populated, whatever result it returned.
            LoadFoldersInTree();
        }
    }
}
