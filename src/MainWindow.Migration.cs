/*
 * Moves the entries of an archive into an IMAP mailbox and handles the window's close, log-viewer
 * and folder-tree events. ReadFolderStructure reads the archive forward with SharpCompress and
 * extracts each entry to a temp folder. It maps the entry's path onto the user's selected tree
 * paths, builds matching IMAP folders under a parent and appends the message with Aspose.Email.
 * Several values carry from one entry to the next: the folder and type read from a .mime entry,
 * the contact-attachment run, and the parent message waiting in TmpFile. Across the run it shares
 * the isProcessing stop flag, importedTasks and a list of counts kept per selected path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SharpCompress.Common;
using SharpCompress.Readers;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Storage.Pst;

namespace ZimbraConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Works through the archive at strTreePath entry by entry. Only an iSavingType of 11
        /// creates IMAP folders and appends messages, under the parent passed in folderPath. For
        /// every other value, entries are still extracted and matched but nothing is sent.
        /// strCurrentFolder is overwritten as it goes. Every exception is swallowed, from a single
        /// step up to the whole method, so one bad entry skips only itself. The closing summary is
        /// logged even after a failure.
        /// </summary>
        public void ReadFolderStructure(int iSavingType, FolderInfo folderInfo_Write, string folderPath, string strTreePath, string strCurrentFolder, ImapClient clientImap)
        {
            // Counts every entry the reader yields, skipped ones included. The count drives the
            // progress bar and gives each TmpEntry file its own name.
            int iEntryCounter = 0;
            try
            {
                // Passes zero before any entry is read. It is raised later with each imported
                // item's folder count.
                addProgressMax(0);
                // Keeps the parent IMAP folder, because folderPath is rebuilt from it for each
                // imported entry.
                string strIMAPParent = folderPath;
                int iPathIndex = -1;

                //Check Folder Type
                bool CreateTask = false;
                bool CreateAppointment = false;
                int iTmpFileNumber = 0;// counter for attachment
                string strLocaltmpPath = System.IO.Path.GetTempPath();
                // Every temp file of the run lives in this one folder under the system temp path.
                strLocaltmpPath = strLocaltmpPath + "//" + "TmpFileNew//";

                try
                {
                    if (!System.IO.Directory.Exists(strLocaltmpPath))
                    {
                        System.IO.Directory.CreateDirectory(strLocaltmpPath);
                    }
                    else
                    {
                        // A folder left over from an earlier run is emptied. Otherwise an old
                        // TmpFile could pass the File.Exists check below and be taken for a parent
                        // message.
                        System.IO.Directory.Delete(strLocaltmpPath, true);
                        System.IO.Directory.CreateDirectory(strLocaltmpPath);
                    }
                }
                catch { }

                try
                {
                    // Adds one zero slot for each selected path, so that an index into
                    // ListSelectedPath also indexes the matching count.
                    for (int j = 0; j < ListSelectedPath.Count; j++)
                        this.c4e7969f8ceebb3e4ef01533b8d5a7e2e.Add(0);
                }
                catch { }

                // The archive is opened once here. LeaveStreamOpen leaves closing it to this using
                // block rather than to the reader.
                using (FileStream archiveStream = File.OpenRead(strTreePath))
                {
                    try
                    {
                        AppendLog("File Path : " + strTreePath);
                    }
                    catch { }

                    // Zip FIle reading
                    try
                    {
                        // The reader moves forward only and cannot go back. Because of this, an
                        // entry's context has to be carried in the locals below until the entry
                        // that needs it arrives.
                        IReader reader = ReaderFactory.Open(archiveStream, new ReaderOptions { LeaveStreamOpen = true });
                        bool bMimeFormat = false;
                        string strMimeContent = string.Empty;
                        string strFolderNameContact = string.Empty;
                        string strMailFrom = string.Empty;
                        string strLocalFolderName = string.Empty;

                        // Stays true from a plain entry that reports type 8 until a later plain
                        // entry reports another type. While it is true, the .mime entries in
                        // between become attachments.
                        bool isAttachContact = false;
                        bool bRemovedTask = false;
                        MapiTask objextraTask = null;

                        // strLastFolder and strLastMimeName pass the folder and base name read
                        // from a .mime entry on to the plain entry it describes.
                        string strLastFolder = string.Empty;
                        string strLastMimeName = string.Empty;
                        string strAttachFileName = "";
                        int iAttachedType = 0;

                        // The folder of the parent message that attachment entries stack onto in
                        // TmpFile. It is appended once, when the next plain entry comes or the
                        // archive ends, unless the run was stopped.
                        string strPendingFolder = string.Empty;
                        Action appendPending = () =>
                        {
                            if (strPendingFolder.Length == 0 || this.isProcessing)
                                return;
                            // The number is not advanced while attachments stack, so this is the
                            // same TmpFile that the attachment branch loaded and saved.
                            string strParentFile = strLocaltmpPath + "//TmpFile" + iTmpFileNumber.ToString() + ".mime";
                            try
                            {
                                clientImap.AppendMessage(strPendingFolder, MailMessage.Load(strParentFile));
                            }
                            catch (Exception ex)
                            {
                                // strFolderNameContact is the subject given to the carrier message
                                // when it was created.
                                AppendLog("Failed to copy " + strFolderNameContact + " to " + strPendingFolder + ": " + ex.Message);
                            }
                            // The file is deleted even when the append failed, so the next plain
                            // entry that reuses the number starts from an empty slot.
                            File.Delete(strParentFile);
                            strPendingFolder = string.Empty;
                        };

                        while (reader.MoveToNextEntry())
                        {
                            try
                            {
                                // The stop check runs before each entry. Once it breaks, the
                                // pending parent is not appended either.
                                if (this.isProcessing)
                                    break;

                                iEntryCounter = iEntryCounter + 1;
                                addProgressBar(iEntryCounter);
                                bRemovedTask = false;
                                objextraTask = null;
                                // Emptied for each entry, so that index 0, read after ImportTasks,
                                // can only be a task from this entry.
                                if (this.importedTasks.Count > 0)
                                    this.importedTasks.Clear();

                                string currentFile = string.Empty;
                                try
                                {
                                    // An .mbox entry is never imported itself. Its text is held
                                    // for the next entry, and the loop moves on.
                                    if (reader.Entry.Key.ToLower().EndsWith(".mbox"))
                                    {
                                        currentFile = strLocaltmpPath + "//MIMEFormat" + ".mime";
                                        if (System.IO.File.Exists(currentFile))
                                            System.IO.File.Delete(currentFile);

                                        reader.WriteEntryToFile(currentFile, new SharpCompress.Common.ExtractionOptions { Overwrite = true });
                                        if (System.IO.File.Exists(currentFile))
                                        {
                                            bMimeFormat = true;

                                            byte[] arrayFiles = System.IO.File.ReadAllBytes(currentFile);
                                            strMimeContent = System.Text.Encoding.UTF8.GetString(arrayFiles);
                                            // Removes one fixed separator line from the text
                                            // before it is kept.
                                            strMimeContent = strMimeContent.Replace("From - SPAM (Sat Jul  7 12:53:39 2001)", "");
                                        }
                                        continue;
                                    }
                                }
                                catch { }

                                bool bSelectedFilterFolder = false;
                                string strFolderPath = string.Empty;
                                string strFolder = string.Empty;
                                string strEntryFile = string.Empty;
                                try
                                {
                                    strFolderPath = reader.Entry.Key;

                                    // The held .mbox text is used by the next entry only, because
                                    // the flag is cleared as soon as it is read.
                                    if (bMimeFormat)
                                    {
                                        bMimeFormat = false;
                                        strFolderPath = strMimeContent;
                                    }

                                    strFolder = strFolderPath;
                                    // For a key of "Inbox/Work/12.eml", strFolder keeps the whole
                                    // key and strFolderPath becomes "Inbox/Work".
                                    int indx = strFolderPath.LastIndexOf('/');
                                    if (indx != -1)
                                    {
                                        strFolderPath = strFolderPath.Substring(0, indx);
                                    }

                                    try
                                    {
                                        // Each entry is written to disk once, under its own name.
                                        // The copies made below come from this file, because the
                                        // reader cannot read the entry a second time.
                                        strEntryFile = strLocaltmpPath + "//TmpEntry" + iEntryCounter.ToString() + ".mime";
                                        if (System.IO.File.Exists(strEntryFile))
                                            System.IO.File.Delete(strEntryFile);
                                        reader.WriteEntryToFile(strEntryFile, new SharpCompress.Common.ExtractionOptions { Overwrite = true });
                                    }
                                    catch { }

                                    // A .mime entry names the folder of the item that follows it.
                                    // ReadFileSettings reports the real folder through
                                    // strLastFolder. For type 8 the leading '/' and the last
                                    // segment are cut, so "/Contacts/x" becomes "Contacts".
                                    if (strFolder.ToLower().EndsWith(".mime"))
                                    {
                                        try
                                        {
                                            strAttachFileName = "";
                                            string folderNameOrg = string.Empty;

                                            indx = strFolder.LastIndexOf('/');
                                            if (indx != -1)
                                            {
                                                // Takes the entry's name after the last '/'. For
                                                // "x/abc.mime" this gives "abc.mime".
                                                folderNameOrg = strFolder.Substring(indx + 1, strFolder.Length - indx - 1);
                                                strLastMimeName = folderNameOrg;
                                            }
                                            // Read from a name of its own, so that a parent message
                                            // in TmpFile is not overwritten.
                                            string strSettingsFile = strLocaltmpPath + "//TmpSettings.mime";
                                            try
                                            {
                                                if (System.IO.File.Exists(strSettingsFile))
                                                    System.IO.File.Delete(strSettingsFile);
                                                System.IO.File.Copy(strEntryFile, strSettingsFile, true);
                                                // Returns the item type and fills in strLastFolder
                                                // and strAttachFileName from the settings copy.
                                                iAttachedType = ReadFileSettings(strSettingsFile, ref strLastFolder, ref strAttachFileName);

                                                if (iAttachedType == 8)
                                                {
                                                    if (strLastFolder[0] == '/')
                                                        strLastFolder = strLastFolder.Remove(0, 1);
                                                    int pos = strLastFolder.LastIndexOf('/');
                                                    if (pos != -1)
                                                    {
                                                        strLastFolder = strLastFolder.Substring(0, pos);
                                                    }
                                                }
                                            }
                                            catch { }

                                            if (indx != -1)
                                            {
                                                // For strLastFolder "Contacts" and an entry
                                                // "x/abc.mime", strFolder becomes
                                                // "Contacts/abc.mime" and strFolderPath becomes
                                                // "Contacts". strLastMimeName becomes "abc".
                                                strFolder = strLastFolder + "/" + folderNameOrg;
                                                strFolderPath = strLastFolder;
                                                if (strLastMimeName.Length > 0)
                                                    strLastMimeName = strLastMimeName.Replace(".mime", "");
                                            }
                                        }
                                        catch { }
                                    }
                                    else
                                    {
                                        string folderNameOrg = string.Empty;
                                        try
                                        {
                                            indx = strFolder.LastIndexOf('/');
                                            if (indx != -1)
                                            {
                                                folderNameOrg = strFolder.Substring(indx + 1, strFolder.Length - indx - 1);
                                            }
                                        }
                                        catch { }

                                        // A plain entry whose name equals the base name of the
                                        // last .mime entry is moved into that entry's folder. Both
                                        // values are then cleared, so the match holds once.
                                        if (folderNameOrg == strLastMimeName && strLastFolder.Length > 0)
                                        {
                                            strLastMimeName = string.Empty;
                                            strFolder = strLastFolder + "/" + folderNameOrg;
                                            strFolderPath = strLastFolder;
                                            strLastFolder = string.Empty;
                                        }
                                    }

                                    //For Import- Export & Sub- Folder issue
                                    strFolderPath = strFolderPath.Replace("/", "\\");

                                    // Stops at the first selected path that equals the entry
                                    // folder or is an ancestor of it. iPathIndex is left on that
                                    // path, so its count slot can be checked and updated later.
                                    for (iPathIndex = 0; iPathIndex < ListSelectedPath.Count; iPathIndex++)
                                    {
                                        string tmpCompleteParentPath = ListSelectedPath[iPathIndex];
                                        // Removes the archive path and its separator from the tree
                                        // path. For strTreePath "C:\a.tgz", the path
                                        // "C:\a.tgz\Inbox" becomes "Inbox". The length test makes
                                        // sure at least one character is left.
                                        if (strTreePath.Length + 1 < tmpCompleteParentPath.Length)
                                            tmpCompleteParentPath = tmpCompleteParentPath.Remove(0, strTreePath.Length + 1);

                                        // The match ignores case, so "inbox" matches a selected
                                        // "Inbox".
                                        if (string.Compare(tmpCompleteParentPath, strFolderPath, true) == 0)
                                        {
                                            CreateTask = false;
                                            CreateAppointment = false;

                                            // An entry under Journal, or one typed 6, sets
                                            // CreateTask. An entry under Calendar, or one typed
                                            // 11, sets CreateAppointment. Either flag turns the
                                            // selection off further down, so such entries are not
                                            // imported. A path of exactly "Task" sets neither
                                            // flag.
                                            if (tmpCompleteParentPath != "Task" && (tmpCompleteParentPath == "Journal" || iAttachedType == 6))
                                            { CreateTask = true; }
                                            else if (tmpCompleteParentPath != "Task" && (tmpCompleteParentPath == "Calendar" || iAttachedType == 11))
                                                CreateAppointment = true;

                                            bSelectedFilterFolder = true;
                                            break;
                                        }

                                        //For Import- Export & Sub- Folder issue
                                        string tmpStrFolderPath = tmpCompleteParentPath + "\\";
                                        // Matches entries in subfolders of a selected path. The
                                        // prefix adds '\' after the path, as entry paths use '\'
                                        // by this point.
                                        if (strFolderPath.IndexOf(tmpStrFolderPath, 0) == 0)
                                        {
                                            CreateTask = false;
                                            CreateAppointment = false;

                                            if (tmpCompleteParentPath != "Task" && (tmpCompleteParentPath == "Journal" || iAttachedType == 6))
                                            { CreateTask = true; }
                                            else if (tmpCompleteParentPath != "Task" && (tmpCompleteParentPath == "Calendar" || iAttachedType == 11))
                                            { CreateAppointment = true; }

                                            bSelectedFilterFolder = true;
                                            break;
                                        }
                                    }
                                }
                                catch { }

                                // The type read from a .mime entry holds only for the entry that
                                // follows it.
                                if (!strFolder.ToLower().EndsWith(".mime"))
                                    iAttachedType = 0;

                                string strAttachedFile = string.Empty;
                                bool bAttachedCreated = false;
                                bool bIsMimeEntry = false;
                                // When a task or appointment flag is set, this stays false. Those
                                // entries are dropped just below in any case.
                                if (!(CreateTask || CreateAppointment))
                                    bIsMimeEntry = strFolder.ToLower().EndsWith(".mime");

                                try
                                {
                                    // When this flag is set, a selected path whose stored count
                                    // has reached 25 takes no more entries.
                                    if (bSelectedFilterFolder && this.c70c9923f86b71282692ccc6f3a2ec7ec)
                                    {
                                        int iTmpCount = this.c4e7969f8ceebb3e4ef01533b8d5a7e2e[iPathIndex];

                                        if (iTmpCount >= 25)
                                        {
                                            bSelectedFilterFolder = false;
                                        }
                                    }
                                }
                                catch { }

                                if (CreateTask || CreateAppointment)
                                {
                                    bSelectedFilterFolder = false;
                                }

                                // A plain file entry in a selected folder. Any parent message
                                // still waiting is appended first, then the TmpFile slot is filled
                                // with a fresh copy of this entry.
                                if (bSelectedFilterFolder && !reader.Entry.IsDirectory && !bIsMimeEntry)
                                {
                                    appendPending();
                                    currentFile = strLocaltmpPath + "//TmpFile" + iTmpFileNumber.ToString() + ".mime";
                                    if (File.Exists(currentFile))
                                        File.Delete(currentFile);
                                    currentFile = strLocaltmpPath + "//TmpFile" + iTmpFileNumber.ToString() + ".mime";
                                    try
                                    {
                                        if (System.IO.File.Exists(currentFile))
                                            File.Delete(currentFile);

                                        File.Copy(strEntryFile, currentFile, true);
                                    }
                                    catch { }
                                    // Asks what kind of item the plain entry is. Type 8 means
                                    // entries that follow are contact attachments and should be
                                    // merged into a message. Type 15 means a task was placed in
                                    // importedTasks, and that task alone
                                    // triggers the import block.
                                    int tmpImportType = ImportTasks(currentFile, ref strFolderNameContact, ref strLocalFolderName, ref strMailFrom);
                                    if (tmpImportType == 8)
                                    {
                                        // A leading '/' is removed from the folder name that
                                        // ImportTasks reported.
                                        if (strLocalFolderName.Length > 0)
                                        {
                                            if (strLocalFolderName[0] == '/')
                                                strLocalFolderName = strLocalFolderName.Remove(0, 1);
                                        }
                                        isAttachContact = true;
                                    }
                                    else if (tmpImportType == 15)
                                    {
                                        bRemovedTask = true;
                                        // ImportTasks placed the task at index 0, since the list
                                        // was emptied at the start of this entry.
                                        objextraTask = this.importedTasks[0];
                                    }
                                    else
                                    {
                                        // Any other type ends the contact-attachment run.
                                        isAttachContact = false;
                                        bRemovedTask = false;
                                    }
                                }
                                else
                                    if (bSelectedFilterFolder && strFolder.Length > 0 && isAttachContact)
                                    {
                                        int indx1 = strFolder.LastIndexOf('/');
                                        if (indx1 != -1)
                                        {
                                            // Path.GetFileName also removes any '\' prefix, so the
                                            // copy lands directly in the temp folder.
                                            string strAttachName = Path.GetFileName(strFolder.Substring(indx1 + 1, strFolder.Length - indx1 - 1));
                                            // Joined with the system's separator, so that for a
                                            // directory entry, whose name is empty, this names the
                                            // temp folder itself and no attachment is made.
                                            string strAttachTempPath = strLocaltmpPath + Path.DirectorySeparatorChar + strAttachName;

                                            try
                                            {
                                                if (System.IO.File.Exists(strAttachTempPath))
                                                    File.Delete(strAttachTempPath);

                                                File.Copy(strEntryFile, strAttachTempPath, true);
                                            }
                                            catch
                                            { }
                                            if (File.Exists(strAttachTempPath))
                                            {
                                                // Cleared once the first attachment file exists.
                                                strLocalFolderName = string.Empty;
                                                strAttachedFile = strLocaltmpPath + "//TmpFile" + iTmpFileNumber.ToString() + ".mime";
                                                // The first attachment finds no TmpFile, so a
                                                // carrier message is built with the reported sender
                                                // and subject and saved to that name. Each later
                                                // attachment finds the file, loads it, adds its
                                                // attachment and saves it again.
                                                if (File.Exists(strAttachedFile))
                                                {
                                                    MailMessage newMessage = MailMessage.Load(strAttachedFile);
                                                    Attachment newAttachment = new Attachment(strAttachTempPath);
                                                    newMessage.Attachments.Add(newAttachment);
                                                    newMessage.Save(strAttachedFile);
                                                }
                                                else
                                                {
                                                    MailMessage newMessage = new MailMessage();
                                                    newMessage.From = strMailFrom;
                                                    newMessage.To = strMailFrom;
                                                    newMessage.Subject = strFolderNameContact;
                                                    newMessage.Date = DateTime.Today;
                                                    Attachment newAttachment = new Attachment(strAttachTempPath);
                                                    newMessage.AddAttachment(newAttachment);

                                                    // The carrier is converted to a MAPI message in
                                                    // Unicode form, marked read, and saved to the same
                                                    // TmpFile path.
                                                    MapiMessage mm = MapiMessage.FromMailMessage(newMessage, MapiConversionOptions.UnicodeFormat);
                                                    mm.SetMessageFlags(MapiMessageFlags.MSGFLAG_READ);
                                                    mm.Save(strAttachedFile);
                                                }
                                                if (File.Exists(strAttachedFile))
                                                    bAttachedCreated = true;
                                            }
                                        }
                                    }

                                // Reached for a plain selected entry, for a carrier message that
                                // was just updated, or for an entry that produced a task.
                                if ((bSelectedFilterFolder && !reader.Entry.IsDirectory && !bIsMimeEntry) || bAttachedCreated || objextraTask != null)
                                {
                                    currentFile = string.Empty;
                                    // A carrier is used as it is, so its attachments are kept. A
                                    // plain entry is copied into TmpFile once more.
                                    if (bAttachedCreated)
                                        currentFile = strAttachedFile;
                                    else if (objextraTask == null)
                                    {
                                        currentFile = strLocaltmpPath + "//TmpFile" + iTmpFileNumber.ToString() + ".mime";
                                        try
                                        {
                                            if (File.Exists(currentFile))
                                                File.Delete(currentFile);

                                            File.Copy(strEntryFile, currentFile, true);
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    string strImportFolder = strFolderPath;
                                    // An entry at the archive root has an empty folder path. The
                                    // caption then shows "Mails".
                                    if (strImportFolder.Length == 0)
                                    {
                                        strImportFolder = "Mails";
                                    }

                                    if (File.Exists(currentFile) || objextraTask != null)
                                    {
                                        // Reset to the parent for each entry, because the walk
                                        // below extends it one segment at a time.
                                        folderPath = strIMAPParent;
                                        strCurrentFolder = strImportFolder;
                                        string tmpFolderName = strCurrentFolder;
                                        // Keeps the last 40 characters. A 50-character name loses
                                        // its first 10 and gets "...\" in front of it.
                                        if (tmpFolderName.Length > 40)
                                        {
                                            tmpFolderName = tmpFolderName.Remove(0, tmpFolderName.Length - 40);
                                            tmpFolderName = "...\\" + tmpFolderName;
                                        }
                                        this.currentFolderCaption = tmpFolderName;

                                        string strFol = strFolderPath;
                                        int iSeparator = 1;
                                        // Walks strFol one '\' segment at a time, creating each
                                        // IMAP folder that is missing. Everything from a '!'
                                        // onward is cut from a segment. For "Inbox\Work!1" the
                                        // path becomes parent/Inbox and then parent/Inbox/Work.
                                        // folderPath is extended even when the check or the create
                                        // fails.
                                        if (iSavingType == 11)
                                        {
                                            if (bSelectedFilterFolder)
                                            {
                                                try
                                                {
                                                    while (iSeparator != -1)
                                                    {
                                                        iSeparator = strFol.IndexOf('\\');
                                                        if (iSeparator != -1)
                                                        {
                                                            String newFol = strFol.Substring(0, iSeparator);

                                                            int iSuffixPos = newFol.IndexOf('!', 0);
                                                            if (iSuffixPos != -1)
                                                            {
                                                                newFol = newFol.Remove(iSuffixPos, newFol.Length - iSuffixPos);
                                                            }

                                                            try
                                                            {
                                                                string strIMAPSubFolder = folderPath + "/" + newFol;

                                                                if (clientImap.ExistFolder(strIMAPSubFolder) == false)
                                                                {
                                                                    clientImap.CreateFolder(strIMAPSubFolder);
                                                                    folderPath = folderPath + '/' + newFol;
                                                                }
                                                                else
                                                                {
                                                                    folderPath = folderPath + '/' + newFol;
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                folderPath = folderPath + '/' + newFol;
                                                            }

                                                            // Removes the segment just handled together with its
                                                            // '\'.
                                                            strFol = strFol.Remove(0, iSeparator + 1);
                                                        }
                                                        else
                                                        {
                                                            int iSuffixPos = strFol.IndexOf('!', 0);
                                                            if (iSuffixPos != -1)
                                                            {
                                                                strFol = strFol.Remove(iSuffixPos, strFol.Length - iSuffixPos);
                                                            }
                                                            String newFol = strFol;

                                                            try
                                                            {
                                                                String strIMAPSubFolder = folderPath + "/" + newFol;

                                                                if (clientImap.ExistFolder(strIMAPSubFolder) == false)
                                                                {
                                                                    clientImap.CreateFolder(strIMAPSubFolder);
                                                                    folderPath = folderPath + '/' + newFol;
                                                                }
                                                                else
                                                                {
                                                                    folderPath = folderPath + '/' + newFol;
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                folderPath = folderPath + '/' + newFol;
                                                            }

                                                            // The last segment has been handled, so the walk
                                                            // ends.
                                                            break;
                                                        }
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                    }

                                    // Stays 0 unless the IMAP folder reports its total. It is then
                                    // stored as the path's count.
                                    int iCount = 0;
                                    try
                                    {
                                        // This break is inside the entry loop, so it ends the
                                        // whole loop, not just this entry.
                                        if (this.isProcessing)
                                            break;

                                        bool bCanContinue = true;

                                        if (iSavingType == 11)
                                        {
                                            try
                                            {
                                                ImapFolderInfo folderInfo = clientImap.GetFolderInfo(folderPath);
                                                iCount = folderInfo.TotalMessageCount;
                                            }
                                            catch { }
                                        }

                                        try
                                        {
                                            // Replaces the path's stored count with the folder's
                                            // message total before the append. The 25 test for
                                            // later entries reads this slot.
                                            this.c4e7969f8ceebb3e4ef01533b8d5a7e2e.RemoveAt(iPathIndex);
                                            this.c4e7969f8ceebb3e4ef01533b8d5a7e2e.Insert(iPathIndex, iCount);
                                        }
                                        catch { }

                                        // With the first flag set, a folder that already holds 25
                                        // messages takes no more, unless the second flag is also
                                        // set.
                                        if (this.c70c9923f86b71282692ccc6f3a2ec7ec && iCount >= 25)
                                        {
                                            //Only Selected parent folder and ignoring leveles
                                            if (this.cf373058a022bc20b30a9b337bccd6cde)
                                            {
                                                bCanContinue = true;
                                            }
                                            else
                                                bCanContinue = false;
                                        }

                                        if (bCanContinue)
                                        {
                                            // The carrier is not appended yet, because more
                                            // attachments may follow. Its folder is remembered
                                            // instead. The continue skips the delete at the end,
                                            // so the file survives until appendPending sends it.
                                            if (bAttachedCreated)
                                            {
                                                strPendingFolder = folderPath;
                                                continue;
                                            }

                                            // The number moves on only for items imported now.
                                            iTmpFileNumber = iTmpFileNumber + 1;
                                            // Raises the progress maximum from the folder's count
                                            // plus this item.
                                            addProgressMax(iCount + 1);

                                            bool bCanSave = false;
                                            try
                                            {
                                                FileInfo importFileInfo = new FileInfo(currentFile);
                                                // Only files smaller than 26214400 bytes (25 × 1024
                                                // × 1024) are loaded and sent. Larger ones are still
                                                // deleted below.
                                                if (importFileInfo.Length < 26214400)
                                                    bCanSave = true;
                                            }
                                            catch { }

                                            if (bCanSave)
                                            {
                                                MailMessage tmpMailMessage = MailMessage.Load(currentFile);
                                                // When both flags are set, the sender and the
                                                // recipient are replaced with one fixed value.
                                                if (this.cf373058a022bc20b30a9b337bccd6cde && this.c70c9923f86b71282692ccc6f3a2ec7ec)
                                                {
                                                    try
                                                    {
                                                        tmpMailMessage.From = "admin@example.com";
                                                        tmpMailMessage.To = "admin@example.com";
                                                    }
                                                    catch { }
                                                }

                                                MapiMessage tmpmapiMsg = MapiMessage.FromMailMessage(tmpMailMessage, MapiConversionOptions.UnicodeFormat);

                                                if (iSavingType == 11)
                                                {
                                                    try
                                                    {
                                                        // A failed append is logged with the entry key and
                                                        // the target folder, and the loop goes on.
                                                        clientImap.AppendMessage(folderPath, tmpMailMessage);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        AppendLog("Failed to copy " + strFolder + " to " + folderPath + ": " + ex.Message);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch { }

                                    // Removes the temp copy whether or not it was sent.
                                    if (File.Exists(currentFile))
                                        File.Delete(currentFile);
                                }
                            }
                            catch { }
                        }
                        // Sends the last parent message still waiting when the archive ends.
                        appendPending();
                    }
                    catch { }
                }
            }
            catch { }

            try
            {
                this.AppendLog("");
                this.AppendLog("<---Mail Conversion Ended--->");

                // Logs one line for each selected path that lies inside the archive, in the form
                // name&count.
                for (int iSelectedFolder = 0; iSelectedFolder < ListSelectedPath.Count; iSelectedFolder++)
                {
                    string tmpCompleteParentPath = ListSelectedPath[iSelectedFolder];
                    int tmpCounterValue = this.c4e7969f8ceebb3e4ef01533b8d5a7e2e[iSelectedFolder];

                    if (tmpCompleteParentPath.Length > strTreePath.Length)
                    {
                        // Tree paths join their parts with '\', so they are compared with the
                        // archive path in the system's form.
                        if (tmpCompleteParentPath.Replace('\\', Path.DirectorySeparatorChar).IndexOf(strTreePath, 0) == 0)
                        {
                            // For strTreePath "C:\a.tgz" and the path "C:\a.tgz\Inbox" with a
                            // count of 12, the logged line is "Inbox&12".
                            tmpCompleteParentPath = tmpCompleteParentPath.Remove(0, strTreePath.Length + 1);
                            strCurrentFolder = tmpCompleteParentPath + "&" + tmpCounterValue;
                            this.AppendLog(strCurrentFolder);
                        }
                    }
                }

                this.AppendLog("");
            }
            catch { }
        }

        /// <summary>
        /// Returns the part before the last '\'. For "A\B\C" it returns "A\B". A string without '\'
        /// is returned unchanged.
        /// </summary>
        private string GetSelectedFolder(string strBackSlash)
        {
            string tmpStrToReturn;
            int indx = strBackSlash.LastIndexOf("\\");

            if (indx != -1)
            {
                tmpStrToReturn = strBackSlash.Substring(0, indx);
            }
            else
                tmpStrToReturn = strBackSlash;

            return tmpStrToReturn;
        }

        /// <summary>
        /// Decides whether the window may close. While workerThread is set, closing is always
        /// refused. Otherwise the user is asked to confirm.
        /// </summary>
        private void MainWindow_Closing(object sender, FormClosingEventArgs e)
        {
            try
            {
                string message;
                MessageBoxButtons buttons;
                DialogResult result;

                // The worker is suspended while the notice is shown and resumed afterwards. The
                // close is cancelled, so the worker has to finish first.
                if (this.workerThread != null)
                {
                    if (this.workerThread != null)
                        this.workerThread.Suspend();

                    message = "Are you sure to stop the work and close the window?";
                    buttons = MessageBoxButtons.OK;

                    result = MessageBox.Show(message, this.DialogTitle, buttons, MessageBoxIcon.Exclamation);

                    if (this.workerThread != null)
                        this.workerThread.Resume();

                    e.Cancel = true;
                    return;
                }

                message = "Are You Sure to Cancel the Process ?";
                buttons = MessageBoxButtons.YesNo;

                result = MessageBox.Show(message, this.DialogTitle, buttons, MessageBoxIcon.Question);

                // On Yes, every running process whose name contains the fixed text is ended, and
                // the close is allowed to go ahead.
                if (result == DialogResult.Yes)
                {
                    Process[] processes = Process.GetProcesses();
                    for (int iProcess = 0; iProcess < processes.Length; iProcess++)
                    {
                        Process currentProcess = processes[iProcess];

                        string currentProcessName = currentProcess.ProcessName.ToLower();

                        // The match ignores case because the name has been lowered.
                        if (currentProcessName.Contains("gtvc_outport_enu"))
                        {
                            currentProcess.Kill();
                        }
                    }
                }
                else
                    e.Cancel = true;
            }
            catch { }
        }

        /// <summary>
        /// Starts the log viewer from a relative name, which resolves against the working
        /// directory. If the file is not there, nothing happens.
        /// </summary>
        private void btShowLogFile_Click(object sender, EventArgs e)
        {
            if (File.Exists("LogViewer.exe"))
            {
                // The output folder is passed as the argument. The UI thread waits for the viewer
                // to exit.
                Process ps = Process.Start("LogViewer.exe", this.outputDirectory);
                ps.WaitForExit();
                // Settings are saved only after the viewer has closed.
                SaveRetentionTimeToXML();
                SaveToXMLFile();
            }
        }

        /// <summary>
        /// Opens the fixed web address in a new process.
        /// </summary>
        private void btnLink_Click(object sender, EventArgs e)
        {
            var psi = new System.Diagnostics.ProcessStartInfo("http://www.vendor.example");
            Process.Start(psi);
        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
        }

        private void btQuit_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds a node named strSource with the given images and records it in LastAddedNode. The
        /// label shows the name with ".msg" added.
        /// </summary>
        public void AddNode(TreeNode treeNodes, string strSource, int iImage, int iSelectedImage)
        {
            this.loadingItemLabel.Text = strSource + ".msg";
            // The first node goes at the root and is selected and focused. Each later node goes
            // under treeNodes.
            if (loadingItemLabel != null && FolderTree.Nodes.Count == 0)
            {
                LastAddedNode = FolderTree.Nodes.Add(strSource, strSource, iImage, iSelectedImage);
                this.FolderTree.SelectedNode =
                    this.FolderTree.Nodes[0];
                this.FolderTree.Focus();
            }
            else
            {
                LastAddedNode = treeNodes.Nodes.Add(strSource, strSource, iImage, iSelectedImage);
            }
            // The whole tree is expanded again after every addition.
            FolderTree.ExpandAll();
        }
    }
}
