/*
 * Builds the folder tree from .tgz archives, either by walking a source directory or by reading
 * archives picked in a file dialog. Each archive is read entry by entry with a SharpCompress
 * reader. Entries ending in index.llb.xml are not shown; their text stands in for the key of the
 * next entry. Directory entries and entries ending in %2fi.msg become nested nodes through
 * AddPathNodes. Nodes are created on the UI thread by Control.Invoke on AddNode, and each new node
 * is then read from the shared LastAddedNode field. StopProcessing, which ConfirmProcessing sets,
 * ends the loops, and FinishLoading tidies the tree on the UI thread.
 */
using SharpCompress.Common;
using SharpCompress.Readers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZimbraConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// This signature lets AddNode be passed to Control.Invoke with the parent node, text and two
        /// image indexes.
        /// </summary>
        public delegate void AddNodeHandler(TreeNode treeNodes, string strSource, int iImage, int iSelectedImage);

        /// <summary>
        /// Adds a node under parentNode for each .tgz directly in folder and fills it from the
        /// archive's entries. It then adds a node for each subfolder that holds a .tgz at any
        /// depth, and recurses into that subfolder.
        /// </summary>
        private void ScanDirectory(string folder, TreeNode parentNode)
        {
            // Any exception that is not caught further in ends the scan of this folder without a
            // message. The caller's loop, when this is a recursive call, goes on with its next
            // subfolder.
            try
            {
                // Extracted entries go to temp files in this folder. FillTree deletes and
                // recreates the same folder before any scan starts.
                string workFolder = Path.GetTempPath();
                workFolder += "\\idxy";
                string newDir = string.Empty;
                // Only files at this level are listed here. Subfolders are handled by the second
                // loop, after every file at this level.
                string[] paths = Directory.GetFiles(folder, "*", SearchOption.TopDirectoryOnly);
                for (int i = 0; i < paths.Length; i++)
                {
                    // Breaking here skips the remaining files at this level. The subfolder loop
                    // below still runs and does not check the flag itself.
                    if (StopProcessing == true)
                        break;
                    newDir = paths[i];
                    // ToLower makes the match case-insensitive, so "A.TGZ" counts but "a.tar.gz"
                    // does not.
                    if (newDir.ToLower().EndsWith(".tgz"))
                    {
                        // This counts every .tgz found, including ones that later fail to open.
                        // FillTree resets the count only in directory mode.
                        ArchiveCount++;
                        string szName = string.Empty;
                        // This takes the file name after the last directory separator. A path
                        // with no separator leaves the name empty.
                        int lastPos = newDir.ToString().LastIndexOf(Path.DirectorySeparatorChar);
                        if (lastPos != -1)
                        {
                            szName = newDir.ToString().Substring(lastPos + 1);
                        }
                        // Control.Invoke waits for AddNode to finish on the UI thread, so
                        // LastAddedNode is read only after that call has returned.
                        FolderTree.Invoke(new AddNodeHandler(AddNode), parentNode, szName, 19, 20);
                        // The archive node is kept here because every AddPathNodes call below
                        // replaces LastAddedNode.
                        TreeNode archiveNode = LastAddedNode;
                        try
                        {
                            // If the file cannot be opened or no reader can be made for it, the
                            // outer catch at the end takes over. The archive node then stays empty
                            // and is not colored red.
                            using (Stream stream = File.OpenRead(newDir))
                            {
                                // With LeaveStreamOpen the reader leaves the file stream open, and
                                // the enclosing using block closes it.
                                var reader = SharpCompress.Readers.ReaderFactory.Open(stream, new ReaderOptions { LeaveStreamOpen = true });

                                // These two carry the text of an index entry forward to the entry
                                // that follows it.
                                bool useIndexContent = false;
                                string content = string.Empty;

                                // The counter is the 1-based number of the current entry. It is
                                // used only to build a fallback temp file name.
                                int counter = 0;
                                try
                                {
                                    // The reader only moves forward, so an entry's data has to be
                                    // written out while that entry is current.
                                    while (reader.MoveToNextEntry())
                                    {
                                        counter++;
                                        // The counter has already been incremented when a stop
                                        // request breaks the loop here.
                                        if (StopProcessing == true)
                                            break;
                                        try
                                        {
                                            // The match ignores case. An index entry never becomes
                                            // a node itself, unless an exception in this block
                                            // lets it fall through to the node logic below with
                                            // its own key.
                                            if (reader.Entry.Key.ToLower().EndsWith("index.llb.xml"))
                                            {
                                                // One fixed file name is reused for every index
                                                // entry, so the old copy is deleted before the new
                                                // extraction.
                                                string tempFile = workFolder + "\\tempFile.xxx.txt";
                                                if (File.Exists(tempFile))
                                                    File.Delete(tempFile);
                                                reader.WriteEntryToFile(tempFile, new ExtractionOptions { Overwrite = true });
                                                // If no file was written, the flag stays false, and
                                                // the continue below still skips this entry.
                                                if (File.Exists(tempFile))
                                                {
                                                    useIndexContent = true;
                                                    Byte[] bytes = File.ReadAllBytes(tempFile);
                                                    // The bytes are decoded as UTF-8, and the default
                                                    // namespace declaration is removed from the text.
                                                    content = System.Text.Encoding.UTF8.GetString(bytes);
                                                    content = content.Replace("xmlns=\"http://www.zimbra.com/schema/mailbox/1.0\"", "");
                                                }

                                                // Because of this skip, the next entry is the one
                                                // that picks up content.
                                                continue;
                                            }
                                        }
                                        catch { }

                                        try
                                        {
                                            // Clearing the flag makes this a one-shot swap: only
                                            // the entry right after an index entry uses its text
                                            // instead of its own key.
                                            string szPath = reader.Entry.Key;
                                            if (useIndexContent == true)
                                            {
                                                useIndexContent = false;
                                                szPath = content;
                                            }

                                            // For a directory entry, the whole key becomes nested
                                            // nodes with type -1, so each segment's image comes
                                            // from its name alone.
                                            if (reader.Entry.IsDirectory)
                                            {
                                                AddPathNodes(szPath, archiveNode, -1);
                                            }
                                            else if (szPath.ToLower().EndsWith("%2fi.msg"))
                                            {
                                                // This branch runs only for file keys ending in
                                                // %2fi.msg, compared without case. Other file
                                                // entries add no nodes.
                                                string szId = "";
                                                // iType stays -1 when extraction or ReadFileSettings
                                                // fails. In that case AddPathNodes picks images from
                                                // segment names alone.
                                                int iType = -1;
                                                string szFolderPath = string.Empty;
                                                string tempFile = string.Empty;
                                                // The code tries to clear the shared temp file
                                                // first. If deleting it throws, for example because
                                                // the file is locked, a per-entry name is used
                                                // instead, such as temMsgInfo7.txt for the seventh
                                                // entry. If that delete also throws, the entry is
                                                // skipped by the catch further out.
                                                try
                                                {
                                                    tempFile = workFolder + "\\temMsgInfo.txt";
                                                    if (File.Exists(tempFile))
                                                        File.Delete(tempFile);
                                                }
                                                catch
                                                {
                                                    tempFile = workFolder + "\\temMsgInfo" + counter.ToString() + ".txt";
                                                    if (File.Exists(tempFile))
                                                        File.Delete(tempFile);
                                                }
                                                try
                                                {
                                                    if (tempFile.Length > 0)
                                                    {
                                                        reader.WriteEntryToFile(tempFile, new ExtractionOptions { Overwrite = true });
                                                        // ReadFileSettings returns a type code and fills
                                                        // szFolderPath and szId through ref. szId is not
                                                        // read afterwards.
                                                        iType = ReadFileSettings(tempFile, ref szFolderPath, ref szId);
                                                        // For type 8, a leading '/' is dropped and then the
                                                        // last segment is cut off, so "/A/B/C" becomes
                                                        // "A/B". An empty szFolderPath makes the [0] index
                                                        // throw. The catch then leaves it empty, and the
                                                        // key-derived path is used instead.
                                                        if (iType == 8)
                                                        {
                                                            if (szFolderPath[0] == '/')
                                                                szFolderPath = szFolderPath.Remove(0, 1);
                                                            int lastPos1 = szFolderPath.LastIndexOf('/');
                                                            if (lastPos1 != -1)
                                                            {
                                                                szFolderPath = szFolderPath.Substring(0, lastPos1);
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                { }
                                                // The folder comes from the key: cut at the last
                                                // '/', then at the last '!' in what is left.
                                                // "Docs/Reports!12/x%2fi.msg" becomes
                                                // "Docs/Reports!12" and then "Docs/Reports".
                                                int slashPos = szPath.LastIndexOf('/');
                                                // A key with no '/' adds no node, even when the
                                                // extracted file supplied a folder path.
                                                if (slashPos != -1)
                                                {
                                                    szPath = szPath.Substring(0, slashPos);
                                                    slashPos = szPath.LastIndexOf('!');
                                                    if (slashPos != -1)
                                                        szPath = szPath.Substring(0, slashPos);
                                                    // A non-empty folder path read from the extracted
                                                    // entry takes the place of the path cut from the
                                                    // key.
                                                    if (szFolderPath.Length > 0)
                                                    {
                                                        szPath = szFolderPath;
                                                    }
                                                    AddPathNodes(szPath, archiveNode, iType);
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                catch
                                {
                                    // A failure while moving through the entries stops reading
                                    // this archive. The archive node is colored red, and so is the
                                    // most recent node added, which may be a folder node from this
                                    // archive.
                                    LastAddedNode.ForeColor = Color.Red;
                                    archiveNode.ForeColor = Color.Red;
                                }
                            }
                        }
                        catch
                        { }
                    }
                }

                newDir = string.Empty;
                // Subfolders are listed only after all archives at this level have been handled.
                paths = Directory.GetDirectories(folder, "*", SearchOption.TopDirectoryOnly);
                for (int i = 0; i < paths.Length; i++)
                {
                    newDir = paths[i];
                    string szName = string.Empty;
                    int lastPos = newDir.ToString().LastIndexOf(Path.DirectorySeparatorChar);
                    if (lastPos != -1)
                    {
                        szName = newDir.ToString().Substring(lastPos + 1);
                    }
                    // A subfolder gets a node only if a .tgz exists somewhere beneath it at any
                    // depth. Folders without one, or that cannot be listed, are left out of the
                    // tree entirely.
                    string[] files = new string[0];
                    try
                    {
                        files = Directory.GetFiles(newDir, "*", SearchOption.AllDirectories);
                    }
                    catch { }

                    if (files.Length > 0)
                    {
                        bool bHasArchive = false;
                        // The search stops at the first .tgz, so one archive anywhere below is
                        // enough to include the subfolder.
                        for (int x = 0; x < files.Length; x++)
                        {
                            string fileName = files[x];
                            if (fileName.ToLower().EndsWith(".tgz"))
                            {
                                bHasArchive = true;
                                break;
                            }
                        }
                        if (bHasArchive)
                        {
                            // The folder node is created before recursing, so the subfolder's
                            // archives and folders attach beneath it. Recursion goes as deep as
                            // the folders do.
                            FolderTree.Invoke(new AddNodeHandler(AddNode), parentNode, szName, 6, 6);
                            TreeNode folderNode = LastAddedNode;
                            ScanDirectory(newDir, folderNode);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns a '/'-separated path into nested nodes under parentNode. A child node is reused
        /// when one already has the segment as its key. For each new node, the image index comes
        /// from the type argument and the segment's name.
        /// </summary>
        private void AddPathNodes(string path, TreeNode parentNode, int type)
        {
            // Any exception ends the path silently, and the nodes added before it stay in place.
            try
            {

                string szToken = path;

                string szSegment = string.Empty;
                bool isSplit = true;
                while (isSplit)
                {
                    // This splits on the first '/' only. The first segment becomes a child of
                    // parentNode, and the rest is handled by a recursive call under that child. For
                    // example, "Calendar/Work" adds "Calendar" and then "Work" beneath it.
                    int iSlash = szToken.IndexOf('/', 0);
                    if (iSlash != -1)
                    {
                        isSplit = true;
                        szSegment = szToken.Substring(0, iSlash);
                    }
                    else
                    {
                        isSplit = false;
                        szSegment = szToken;
                    }
                    // The comparison is exact and case-sensitive. "INBOX/Sub" adds nothing, and
                    // "Mail/INBOX/x" adds only "Mail".
                    if (szSegment == "INBOX")
                        return;
                    string dir = szSegment;


                    // Recursive call or goes to next directory
                    int newType = 6;
                    // The checks run in order and the first match wins. Names are lower-cased,
                    // trimmed and matched as substrings. "Team Meetings" gives 3 and "Notes" gives
                    // 4. "Mailbox Tasks" fails the first check because it contains "mailbox", then
                    // gets 4 from the third. A name that matches nothing keeps 6.
                    if (((type == 6) || (dir.ToLower().Trim().Contains("calendar") || dir.ToLower().Trim().Contains("appointment") || dir.ToLower().Trim().Contains("meeting") || dir.ToLower().Trim().Contains("task")))
                     && !(dir.ToLower().Trim().Contains("mailbox")))
                    {
                        newType = 3;
                    }
                    else if (((type == 11) || dir.ToLower().Trim().Contains("sent_item")) && !dir.ToLower().Trim().Contains("mailbox"))
                    {
                        newType = 2;
                    }
                    else if (dir.ToLower().Trim().Contains("note") || dir.ToLower().Trim().Contains("mailbox"))
                    {
                        newType = 4;
                    }
                    else if (dir.ToLower().Trim().Contains("trash"))
                    {
                        newType = 5;
                    }
                    else if (dir.ToLower().Trim().Contains("journa"))
                    {
                        newType = 8;
                    }
                    else if ((dir.ToLower().Trim().Contains("outbox")) || (dir.ToLower().Trim().Contains("out-box")))
                    {
                        newType = 17;
                    }
                    else if (dir.ToLower().Trim().Contains("draft"))
                    {
                        newType = 13;
                    }
                    else if ((type == 15) || (dir.ToLower().Trim().Contains("junk-e-mail")))
                    {
                        newType = 18;
                    }

                    TreeNode folderNode = null;
                    // TreeNodeCollection.ContainsKey compares node names without case. When a
                    // child with this key exists, it is reused as is, and its image is not
                    // changed.
                    if (!parentNode.Nodes.ContainsKey(dir))
                    {
                        FolderTree.Invoke(new AddNodeHandler(AddNode), parentNode, dir, newType, newType);
                        folderNode = LastAddedNode;
                    }
                    else
                        folderNode = parentNode.Nodes[dir];

                    if (isSplit == true)
                    {
                        // szToken still equals path here, because the loop either returns after
                        // recursing or ends after its first pass. A trailing '/' leaves an empty
                        // remainder and stops the recursion.
                        szToken = path.Remove(0, iSlash + 1);
                        if (szToken.Length > 0)
                        {
                            // The recursion passes the original type, not newType. With type -1,
                            // "Calendar/Work" gives "Calendar" image 3 and "Work" image 6.
                            AddPathNodes(szToken, folderNode, type);
                            return;
                        }
                        isSplit = false;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the temp work folder, builds the tree in directory mode or selected-file mode,
        /// then calls FinishLoading. It runs off the UI thread, which is why every node is added
        /// through Invoke.
        /// </summary>
        public void FillTree()
        {
            string workFolder = Path.GetTempPath();
            workFolder += "\\idxy";
            try
            {
                // Deleting and recreating the folder removes temp files from earlier loads. Errors
                // are ignored, so if the folder is missing, later extractions fail and those
                // entries are skipped.
                if (!Directory.Exists(workFolder))
                {
                    Directory.CreateDirectory(workFolder);
                }
                else
                {
                    Directory.Delete(workFolder, true);
                    Directory.CreateDirectory(workFolder);
                }
            }
            catch { }
            try
            {
                // OnSourceBrowseClick sets UseSelectedFiles after the dialog closes without
                // Cancel. When it is false, strSourceDirectory is scanned instead.
                if (UseSelectedFiles == false)
                {
                    ArchiveCount = 0;
                    // The root node has a null parent, and its text is the full source directory
                    // path.
                    FolderTree.Invoke(new AddNodeHandler(AddNode), null, strSourceDirectory, 0, 0);
                    TreeNode rootNode = LastAddedNode;
                    ScanDirectory(strSourceDirectory, rootNode);
                    // FinishLoading runs here even when StopProcessing cut the scan short.
                    FinishLoading();
                }
                else
                {
                    string szFolder = string.Empty;
                    string[] strArr = ArchiveFileDialog.FileNames;
                    int count = strArr.Length;
                    // With no selected names, no nodes are added and FinishLoading is not called
                    // from this branch.
                    if (strArr.Length > 0)
                    {
                        string m_szFolders = string.Empty;
                        // The root folder comes from the first selected file only, so
                        // "D:\data\a.tgz" gives the root "D:\data". Every selected archive is
                        // placed under that one root.
                        int lastPos1 = strArr[0].ToString().LastIndexOf(Path.DirectorySeparatorChar);
                        if (lastPos1 != -1)
                        {
                            m_szFolders = strArr[0].ToString().Substring(0, lastPos1 + 1);
                            strSourceDirectory = strArr[0].ToString().Substring(0, lastPos1);
                            FolderTree.Invoke(new AddNodeHandler(AddNode), null, strSourceDirectory, 0, 0);
                            TreeNode rootNode = LastAddedNode;
                            for (int i = 0; i < count; i++)
                            {
                                szFolder = strArr[i];
                                string szName = string.Empty;
                                int lastPos = szFolder.ToString().LastIndexOf(Path.DirectorySeparatorChar);
                                if (lastPos != -1)
                                {
                                    szName = szFolder.ToString().Substring(lastPos + 1);
                                }

                                // To trim the extracted value of tgz
                                if (szName.Length > 5)
                                {
                                    // When the last five characters are ".tgz.", every occurrence
                                    // of ".tgz." is removed, so "box.tgz." becomes "box". A name
                                    // that ends in ".tgz" keeps its extension.
                                    string strCheck = szName.Substring(szName.Length - 5, 5);
                                    if (strCheck == ".tgz.")
                                        szName = szName.Replace(".tgz.", "");
                                }

                                // In this mode ArchiveCount is neither reset nor incremented.
                                FolderTree.Invoke(new AddNodeHandler(AddNode), rootNode, szName, 19, 20);
                                TreeNode archiveNode = LastAddedNode;

                                // An archive that cannot be opened or read is skipped, so
                                // the archives after it still load.
                                try
                                {
                                    using (Stream stream = File.OpenRead(szFolder))
                                    {
                                        // This entry loop matches the one in ScanDirectory step
                                        // for step, so a change to one usually needs the same
                                        // change in the other.
                                        var reader = SharpCompress.Readers.ReaderFactory.Open(stream, new ReaderOptions { LeaveStreamOpen = true });

                                        bool useIndexContent = false;
                                        string content = string.Empty;


                                        int counter = 0;
                                        try
                                        {
                                            while (reader.MoveToNextEntry())
                                            {
                                                counter++;
                                                if (StopProcessing == true)
                                                    break;

                                                try
                                                {
                                                    if (reader.Entry.Key.ToLower().EndsWith("index.llb.xml"))
                                                    {

                                                        string tempFile = workFolder + "\\tempFile.xxx.txt";
                                                        if (File.Exists(tempFile))
                                                            File.Delete(tempFile);
                                                        reader.WriteEntryToFile(tempFile, new ExtractionOptions { Overwrite = true });
                                                        if (File.Exists(tempFile))
                                                        {
                                                            useIndexContent = true;
                                                            Byte[] bytes = File.ReadAllBytes(tempFile);
                                                            content = System.Text.Encoding.UTF8.GetString(bytes);
                                                            content = content.Replace("xmlns=\"http://www.zimbra.com/schema/mailbox/1.0\"", "");
                                                        }
                                                        continue;
                                                    }
                                                }
                                                catch { }

                                                try
                                                {
                                                    string szPath = reader.Entry.Key;
                                                    if (useIndexContent == true)
                                                    {
                                                        useIndexContent = false;
                                                        szPath = content;
                                                    }

                                                    if (reader.Entry.IsDirectory)
                                                    {
                                                        AddPathNodes(szPath, archiveNode, -1);
                                                    }
                                                    else if (szPath.ToLower().EndsWith("%2fi.msg"))
                                                    {
                                                        string szId = "";
                                                        int iType = -1;
                                                        string szFolderPath = string.Empty;
                                                        string tempFile = string.Empty;
                                                        try
                                                        {
                                                            tempFile = workFolder + "\\temMsgInfo.txt";
                                                            if (File.Exists(tempFile))
                                                                File.Delete(tempFile);
                                                        }
                                                        catch
                                                        {
                                                            tempFile = workFolder + "\\temMsgInfo" + counter.ToString() + ".txt";
                                                            if (File.Exists(tempFile))
                                                                File.Delete(tempFile);
                                                        }
                                                        try
                                                        {
                                                            if (tempFile.Length > 0)
                                                            {
                                                                reader.WriteEntryToFile(tempFile, new ExtractionOptions { Overwrite = true });
                                                                iType = ReadFileSettings(tempFile, ref szFolderPath, ref szId);
                                                                if (iType == 8)
                                                                {
                                                                    if (szFolderPath[0] == '/')
                                                                        szFolderPath = szFolderPath.Remove(0, 1);
                                                                    int lastSlash = szFolderPath.LastIndexOf('/');
                                                                    if (lastSlash != -1)
                                                                    {
                                                                        szFolderPath = szFolderPath.Substring(0, lastSlash);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        { }
                                                        int slashPos = szPath.LastIndexOf('/');
                                                        if (slashPos != -1)
                                                        {
                                                            szPath = szPath.Substring(0, slashPos);
                                                            slashPos = szPath.LastIndexOf('!');
                                                            if (slashPos != -1)
                                                                szPath = szPath.Substring(0, slashPos);
                                                            if (szFolderPath.Length > 0)
                                                            {
                                                                szPath = szFolderPath;
                                                            }
                                                            AddPathNodes(szPath, archiveNode, iType);
                                                        }
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        catch
                                        {
                                            // As in ScanDirectory, a failure while moving through
                                            // the entries colors the archive node and the most
                                            // recent node red, and skips the remaining entries.
                                            LastAddedNode.ForeColor = Color.Red;
                                            archiveNode.ForeColor = Color.Red;
                                        }
                                    }
                                }
                                catch
                                { }
                            }
                        }
                        // SelectedPath is first set to the first archive's path. FinishLoading
                        // then replaces it with the root node's FullPath whenever the tree has
                        // nodes.
                        SourceFileDialog.FileName = strArr[0];
                        SelectedPath = SourceFileDialog.FileName;
                        FinishLoading();
                    }
                }

            }
            catch
            {
            }

        }

        /// <summary>
        /// Shows a message box owned by a throwaway topmost form, so the box opens above other
        /// windows.
        /// </summary>
        public static class TopMostMessageBox
        {
            /// <summary>
            /// This overload uses an empty title and an OK button.
            /// </summary>
            public static DialogResult Show(string message)
            {
                return Show(message, string.Empty, MessageBoxButtons.OK);
            }

            /// <summary>
            /// This overload uses an OK button.
            /// </summary>
            public static DialogResult Show(string message, string title)
            {
                return Show(message, title, MessageBoxButtons.OK);
            }

            public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
            {
                // A new owner form is made on every call and disposed once the box has closed.
                Form topmostForm = new Form();
                // we do this because otherwise if showing a message from a tray-only app, the taskbar will show a 'generic form' taskbar button
                topmostForm.Size = new System.Drawing.Size(1, 1);
                topmostForm.StartPosition = FormStartPosition.Manual;
                Rectangle rect = SystemInformation.VirtualScreen;
                // The owner form is placed by hand from the virtual screen bounds instead of the
                // default start position.
                topmostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10);
                topmostForm.Show();
                topmostForm.Focus();
                topmostForm.BringToFront();
                topmostForm.TopMost = true;
                // This call blocks until the user closes the box, and its result is returned after
                // the owner form is disposed.
                DialogResult result = MessageBox.Show(topmostForm, message, title, buttons);

                topmostForm.Dispose();
                return result;
            }
        }

        /// <summary>
        /// When called off the UI thread, FinishLoading invokes itself on that thread and returns,
        /// so the second run does the work. It hides the loading controls, clears StopProcessing so
        /// the next load is not stopped at once, then sorts, expands and selects the first
        /// top-level node.
        /// </summary>
        private void FinishLoading()
        {
            try
            {
                if (FolderTree.InvokeRequired)
                {
                    this.Invoke(new RefreshTreeDelegate(FinishLoading));
                    return;
                }
                LoadingButton.Visible = false;
                StopProcessing = false;
                LoadingGroupBox.Visible = false;
                // Sorting the whole tree means the order in which nodes were added does not decide
                // how they are shown.
                FolderTree.Sort();
                if (FolderTree.Nodes.Count > 0)
                {
                    SelectedPath = FolderTree.Nodes[0].FullPath;
                    FolderTree.ExpandAll();
                    FolderTree.SelectedNode = FolderTree.Nodes[0];
                    FolderTree.Focus();
                }
                else
                {
                    // With an empty tree, SelectedPath falls back to the source directory.
                    SelectedPath = strSourceDirectory;
                    FolderTree.ExpandAll();
                    FolderTree.Focus();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// DoWorkEventArgs marks this as a BackgroundWorker DoWork handler, so FillTree runs on the
        /// worker thread. Its exceptions are swallowed here.
        /// </summary>
        private void HandleDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                FillTree();
            }
            catch
            { }
        }


        private void OnSourceBrowseClick(object sender, EventArgs e)
        {
            try
            {
                // FolderInfos is cleared before the dialog opens, even when the user then cancels.
                FolderInfos.Clear();
                DialogResult result = ArchiveFileDialog.ShowDialog();
                if (result != DialogResult.Cancel)
                {
                    // This makes the next FillTree read the dialog's FileNames. The text box shows
                    // the folder of the first file, so "D:\data\a.tgz" shows "D:\data".
                    UseSelectedFiles = true;
                    string[] strArr = ArchiveFileDialog.FileNames;
                    if (strArr.Length > 0)
                    {
                        int lastPos = strArr[0].ToString().LastIndexOf(Path.DirectorySeparatorChar);
                        if (lastPos != -1)
                        {
                            string strFolder = strArr[0].Substring(0, lastPos);
                            SourcePathTextBox.Text = strFolder;
                        }
                    }
                }
            }
            catch
            {
                // On any exception, only the loading group box is hidden.
                this.LoadingGroupBox.Visible = false;
            }
        }

        private void ConfirmProcessing(object sender, EventArgs e)
        {
            string message = "Are you sure you want to cancel?";
            // Yes sets the stop flag, and No clears it. The loops check the flag before each file
            // and each entry, and FinishLoading clears it again after a load.
            DialogResult result = MessageBox.Show(message, DialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
                StopProcessing = true;
            else
                StopProcessing = false;
        }

        /// <summary>
        /// This expects RootNode to have at least one child, because Nodes[0].Nodes[0] throws
        /// ArgumentOutOfRangeException otherwise. If the tree already held nodes, Nodes[0] is the
        /// earliest node and not RootNode.
        /// </summary>
        private void AddRootNode()
        {
            FolderTree.Nodes.Add(RootNode);
            FolderTree.Nodes[0].Expand();
            FolderTree.Nodes[0].Nodes[0].Expand();
        }


        public delegate void _FillTree();

        private delegate void ScreenNumberHandler(int iScreenNo);
        private delegate void ActionHandler();
        private delegate void ProgressHandler(int Total);
        private delegate void ResultCountUpdater(int Total);
        private delegate void ProgressUpdater(int Total);
        private delegate void RefreshHandler();
        /// <summary>
        /// FinishLoading uses this parameterless delegate to run itself again on the UI thread.
        /// </summary>
        private delegate void RefreshTreeDelegate();
    }
}
