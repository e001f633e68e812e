namespace ZimbraConverterWizard
{
    partial class MainWindow
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.mainPanel = new System.Windows.Forms.Panel();
            this.sourceLabel = new System.Windows.Forms.Label();
            this.SourcePathTextBox = new System.Windows.Forms.TextBox();
            this.sourceBrowseButton = new System.Windows.Forms.Button();
            this.loadButton = new System.Windows.Forms.Button();
            this.FolderTree = new System.Windows.Forms.TreeView();
            this.LoadingGroupBox = new System.Windows.Forms.GroupBox();
            this.loadingItemLabel = new System.Windows.Forms.Label();
            this.LoadingButton = new System.Windows.Forms.Button();
            this.accountLabel = new System.Windows.Forms.Label();
            this.accountTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.outputLabel = new System.Windows.Forms.Label();
            this.outputPathTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.convertButton = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.logButton = new System.Windows.Forms.Button();
            this.linkButton = new System.Windows.Forms.Button();
            this.ArchiveFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SourceFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.outputFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.treeWorker = new System.ComponentModel.BackgroundWorker();
            this.conversionWorker = new System.ComponentModel.BackgroundWorker();
            this.mainPanel.SuspendLayout();
            this.LoadingGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // mainPanel
            //
            this.mainPanel.Controls.Add(this.sourceLabel);
            this.mainPanel.Controls.Add(this.SourcePathTextBox);
            this.mainPanel.Controls.Add(this.sourceBrowseButton);
            this.mainPanel.Controls.Add(this.loadButton);
            this.mainPanel.Controls.Add(this.LoadingGroupBox);
            this.mainPanel.Controls.Add(this.FolderTree);
            this.mainPanel.Controls.Add(this.accountLabel);
            this.mainPanel.Controls.Add(this.accountTextBox);
            this.mainPanel.Controls.Add(this.passwordLabel);
            this.mainPanel.Controls.Add(this.passwordTextBox);
            this.mainPanel.Controls.Add(this.outputLabel);
            this.mainPanel.Controls.Add(this.outputPathTextBox);
            this.mainPanel.Controls.Add(this.browseButton);
            this.mainPanel.Controls.Add(this.convertButton);
            this.mainPanel.Controls.Add(this.progressBar);
            this.mainPanel.Controls.Add(this.logButton);
            this.mainPanel.Controls.Add(this.linkButton);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Name = "mainPanel";
            //
            // sourceLabel
            //
            this.sourceLabel.Location = new System.Drawing.Point(12, 15);
            this.sourceLabel.Name = "sourceLabel";
            this.sourceLabel.Size = new System.Drawing.Size(90, 20);
            this.sourceLabel.Text = "Source folder:";
            //
            // SourcePathTextBox
            //
            this.SourcePathTextBox.Location = new System.Drawing.Point(105, 12);
            this.SourcePathTextBox.Name = "SourcePathTextBox";
            this.SourcePathTextBox.Size = new System.Drawing.Size(330, 20);
            //
            // sourceBrowseButton
            //
            this.sourceBrowseButton.Location = new System.Drawing.Point(441, 10);
            this.sourceBrowseButton.Name = "sourceBrowseButton";
            this.sourceBrowseButton.Size = new System.Drawing.Size(80, 24);
            this.sourceBrowseButton.Text = "Browse...";
            this.sourceBrowseButton.Click += new System.EventHandler(this.OnSourceBrowseClick);
            //
            // loadButton
            //
            this.loadButton.Location = new System.Drawing.Point(527, 10);
            this.loadButton.Name = "loadButton";
            this.loadButton.Size = new System.Drawing.Size(80, 24);
            this.loadButton.Text = "Load";
            this.loadButton.Click += new System.EventHandler(this.btMigrate_Click);
            //
            // FolderTree
            //
            this.FolderTree.CheckBoxes = true;
            this.FolderTree.Location = new System.Drawing.Point(12, 44);
            this.FolderTree.Name = "FolderTree";
            this.FolderTree.Size = new System.Drawing.Size(595, 250);
            //
            // LoadingGroupBox
            //
            this.LoadingGroupBox.Controls.Add(this.loadingItemLabel);
            this.LoadingGroupBox.Controls.Add(this.LoadingButton);
            this.LoadingGroupBox.Location = new System.Drawing.Point(112, 130);
            this.LoadingGroupBox.Name = "LoadingGroupBox";
            this.LoadingGroupBox.Size = new System.Drawing.Size(395, 80);
            this.LoadingGroupBox.Text = "Loading";
            this.LoadingGroupBox.Visible = false;
            //
            // loadingItemLabel
            //
            this.loadingItemLabel.Location = new System.Drawing.Point(10, 22);
            this.loadingItemLabel.Name = "loadingItemLabel";
            this.loadingItemLabel.Size = new System.Drawing.Size(375, 20);
            //
            // LoadingButton
            //
            this.LoadingButton.Location = new System.Drawing.Point(305, 46);
            this.LoadingButton.Name = "LoadingButton";
            this.LoadingButton.Size = new System.Drawing.Size(80, 24);
            this.LoadingButton.Text = "Cancel";
            this.LoadingButton.Visible = false;
            this.LoadingButton.Click += new System.EventHandler(this.ConfirmProcessing);
            //
            // accountLabel
            //
            this.accountLabel.Location = new System.Drawing.Point(12, 307);
            this.accountLabel.Name = "accountLabel";
            this.accountLabel.Size = new System.Drawing.Size(90, 20);
            this.accountLabel.Text = "Login ID:";
            //
            // accountTextBox
            //
            this.accountTextBox.Location = new System.Drawing.Point(105, 304);
            this.accountTextBox.Name = "accountTextBox";
            this.accountTextBox.Size = new System.Drawing.Size(200, 20);
            //
            // passwordLabel
            //
            this.passwordLabel.Location = new System.Drawing.Point(320, 307);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(80, 20);
            this.passwordLabel.Text = "Password:";
            //
            // passwordTextBox
            //
            this.passwordTextBox.Location = new System.Drawing.Point(407, 304);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(200, 20);
            this.passwordTextBox.UseSystemPasswordChar = true;
            //
            // outputLabel
            //
            this.outputLabel.Location = new System.Drawing.Point(12, 339);
            this.outputLabel.Name = "outputLabel";
            this.outputLabel.Size = new System.Drawing.Size(90, 20);
            this.outputLabel.Text = "Output:";
            //
            // outputPathTextBox
            //
            this.outputPathTextBox.Location = new System.Drawing.Point(105, 336);
            this.outputPathTextBox.Name = "outputPathTextBox";
            this.outputPathTextBox.Size = new System.Drawing.Size(416, 20);
            //
            // browseButton
            //
            this.browseButton.Location = new System.Drawing.Point(527, 334);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(80, 24);
            this.browseButton.Text = "Browse...";
            this.browseButton.Click += new System.EventHandler(this.OnBrowseClick);
            //
            // convertButton
            //
            this.convertButton.Location = new System.Drawing.Point(527, 370);
            this.convertButton.Name = "convertButton";
            this.convertButton.Size = new System.Drawing.Size(80, 24);
            this.convertButton.Text = "Convert";
            this.convertButton.Click += new System.EventHandler(this.convertButton_Click);
            //
            // progressBar
            //
            this.progressBar.Location = new System.Drawing.Point(12, 372);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(509, 20);
            //
            // logButton
            //
            this.logButton.Location = new System.Drawing.Point(12, 406);
            this.logButton.Name = "logButton";
            this.logButton.Size = new System.Drawing.Size(100, 24);
            this.logButton.Text = "Show Log";
            this.logButton.Click += new System.EventHandler(this.btShowLogFile_Click);
            //
            // linkButton
            //
            this.linkButton.Location = new System.Drawing.Point(118, 406);
            this.linkButton.Name = "linkButton";
            this.linkButton.Size = new System.Drawing.Size(100, 24);
            this.linkButton.Text = "Website";
            this.linkButton.Click += new System.EventHandler(this.btnLink_Click);
            //
            // ArchiveFileDialog
            //
            this.ArchiveFileDialog.Filter = "Zimbra archives (*.tgz)|*.tgz";
            this.ArchiveFileDialog.Multiselect = true;
            //
            // saveFileDialog
            //
            this.saveFileDialog.Filter = "All Files|*.*";
            //
            // treeWorker
            //
            this.treeWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.HandleDoWork);
            //
            // conversionWorker
            //
            this.conversionWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnGmailDoWork);
            //
            // MainWindow
            //
            this.ClientSize = new System.Drawing.Size(619, 442);
            this.Controls.Add(this.mainPanel);
            this.Name = "MainWindow";
            this.Text = this.DialogTitle;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_Closing);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.LoadingGroupBox.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Label sourceLabel;
        private System.Windows.Forms.TextBox SourcePathTextBox;
        private System.Windows.Forms.Button sourceBrowseButton;
        private System.Windows.Forms.Button loadButton;
        private System.Windows.Forms.TreeView FolderTree;
        private System.Windows.Forms.GroupBox LoadingGroupBox;
        private System.Windows.Forms.Label loadingItemLabel;
        private System.Windows.Forms.Button LoadingButton;
        private System.Windows.Forms.Label accountLabel;
        private System.Windows.Forms.TextBox accountTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label outputLabel;
        private System.Windows.Forms.TextBox outputPathTextBox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Button convertButton;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button logButton;
        private System.Windows.Forms.Button linkButton;
        private System.Windows.Forms.OpenFileDialog ArchiveFileDialog;
        private System.Windows.Forms.OpenFileDialog SourceFileDialog;
        private System.Windows.Forms.FolderBrowserDialog outputFolderDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.ComponentModel.BackgroundWorker treeWorker;
        private System.ComponentModel.BackgroundWorker conversionWorker;
    }
}
