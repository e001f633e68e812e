using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SharpCompress.Archive;
using SharpCompress.Common;
using SharpCompress.Reader;
using Aspose.Email.Outlook;
using Aspose.Email;
using Aspose.Email.Mail;
using Aspose.Email.Tools.Converters;

namespace ZimbraConverterWizard
{
    public partial class MainWindow : Form
    {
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
            bool result = PopulateDataStoreItems();
            // Runs after the data store is populated, whatever result it returned.
            LoadFoldersInTree();
        }
    }
}
