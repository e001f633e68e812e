/*
 * Runs the conversion: GmailOption checks the typed account and password, builds a timestamped
 * top-level folder name, signs in to the IMAP server to create that folder, then StartConversion
 * starts a worker thread that runs ConvertArchiveFiles. ConvertArchiveFiles uploads each entry of
 * srcArchiveFiles into its own subfolder under that folder. It relies on savedEmail and
 * savedPassword from the sign-in step and on the folder name left in outputPathTextBox. Setting
 * isProcessing to true stops the loop before the next file and turns the final report into a
 * cancel. OnBrowseClick picks a local output location by exportMode, and BuildMessageFileName
 * names a message by nameFormatIndex.
 */
using System;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Email;
using Aspose.Email.Clients.Imap;

namespace ZimbraConverterWizard
{
	public partial class MainWindow : Form
	{
		/// <summary>
		/// Called from OnGmailDoWork, a BackgroundWorker DoWork handler, so it runs off the UI
		/// thread and writes the text box through Invoke. Blank credentials show a warning and
		/// reset the UI before any network call. Any exception the inner sign-in steps do not
		/// handle ends in the outer catch with a general warning.
		/// </summary>
		public void GmailOption()
		{
            try
            {
                if ((ReadText(accountTextBox).Trim() == string.Empty) || (ReadText(passwordTextBox).Trim() == string.Empty))
                {
                    string message = "Please enter Zimbra Login ID (i.e. user@domain.com) & Password before proceed.";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    System.Windows.Forms.MessageBox.Show(message, DialogTitle,
                        buttons, MessageBoxIcon.Exclamation);

                    ResetUiState();
                    return;
                }

                DateTime todaysDate = System.DateTime.Now;

                // "HH" is a 24-hour clock, so 14:05:09 and 02:05:09 on the same day give
                // different names.
                String timeStamp = todaysDate.ToString("yyyy_MM_dd_HH_mm_ss");
                string topLvlFolderName = string.Empty;
                topLvlFolderName = "YahooConv" + "_" + timeStamp;
                // The text box carries the top-level folder name to ConvertArchiveFiles, which reads
                // it back to build each mailbox's subfolder path. This runs on the worker, so the
                // text is set on the UI thread.
                Invoke(new RefreshHandler(() => outputPathTextBox.Text = topLvlFolderName));

                try
                {
                    UpdateProgress(-1);
                    try
                    {
                        // Disposes any client left from an earlier attempt; an exception here,
                        // such as when no client exists yet, is ignored so a new one can be made.
                        imapClient.Dispose();
                    }
                    catch
                    {
                    }

                    savedEmail = ReadText(accountTextBox);
                    savedPassword = ReadText(passwordTextBox);
                    string loginId = savedEmail;

                    // A login without the fixed domain gets it appended, so "user" is first tried
                    // as "user" plus that domain. loginId keeps this full form and is stored in
                    // savedEmail only if this sign-in succeeds.
                    if (loginId.ToLower().Trim().Contains("@me.com"))
                        imapClient = new ImapClient("mail.me.com", 993, loginId, savedPassword);
                    else
                    {
                        imapClient = new ImapClient("mail.me.com", 993, loginId + "@me.com", savedPassword);
                        loginId = loginId + "@me.com";
                    }

                    // 15000 ms is 15 seconds for the sign-in check. The upload client in
                    // ConvertArchiveFiles uses 400000 ms, about 6.7 minutes.
                    imapClient.Timeout = 15000;
                    imapClient.ConnectionTimeout = 15000;
                    // Reading the Inbox info is the sign-in check: a bad login or a timeout throws
                    // here and sends control to the retry below. The top-level folder is created
                    // only if absent, so two runs in the same second share it.
                    imapClient.GetFolderInfo("Inbox");
                    if (!imapClient.ExistFolder(topLvlFolderName))
                    {
                        imapClient.CreateFolder(topLvlFolderName);
                    }
                    imapClient.Dispose();
                    savedEmail = loginId;
                }
                catch
                {
                    try
                    {
                        imapClient.Dispose();

                        // Retries with the account text exactly as typed, because savedEmail still
                        // holds the raw text when the first attempt fails; for "user" this second
                        // try uses "user" alone.
                        imapClient = new ImapClient("mail.me.com", 993, savedEmail, savedPassword);
                        imapClient.Timeout = 15000;
                        imapClient.ConnectionTimeout = 15000;
                        imapClient.GetFolderInfo("Inbox");
                        if (!imapClient.ExistFolder(topLvlFolderName))
                        {
                            imapClient.CreateFolder(topLvlFolderName);
                        }
                        imapClient.Dispose();
                    }
                    catch
                    {
                        imapClient.Dispose();
                        // Clears the folder name written earlier, so a failed sign-in leaves no
                        // target folder in the text box.
                        Invoke(new RefreshHandler(() => outputPathTextBox.Text = string.Empty));
                        string message = "Please check Zimbra UserId and Password.";
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        System.Windows.Forms.MessageBox.Show(message, DialogTitle,
                            buttons, MessageBoxIcon.Exclamation);

                        ResetUiState();
                        return;
                    }
                }

                // Reached only after one of the two sign-ins has found or created the top-level
                // folder.
                StartConversion();

            }
            catch (Exception)
            {
                string message = "Please check Zimbra account credentials or check for valid folder path name or visit www.support.example for further information.";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                System.Windows.Forms.MessageBox.Show(message, DialogTitle,
                    buttons, MessageBoxIcon.Exclamation);

                ResetUiState();
            }
		}

		#region Open Zimbra Directory
		private void StartConversion()
		{
			try 
			{
				// Called from the worker thread, so the first pass re-enters itself on the UI
				// thread through Invoke, which waits for that call; only the UI-thread pass
				// touches the controls and starts the worker.
				if(this.mainPanel.InvokeRequired)
				{
					RefreshHandler DEL_setStateCtrl = new RefreshHandler(StartConversion);
					this.Invoke(DEL_setStateCtrl, new object[0]);
				}
				else
				{
					convertButton.Enabled = true;
					workerThread = new Thread(new ThreadStart(ConvertArchiveFiles));

					if (workerThread != null)
					{
						// While the worker runs, the convert button becomes a Stop button and the
						// browse button and credential fields are locked.
						convertButton.Text = "Stop";
						browseButton.Enabled = false;
						accountTextBox.Enabled = false;
						passwordTextBox.Enabled = false;
					}
					workerThread.Start();
				}
			}
			catch
			{
				// If the thread cannot be created or started, the controls are reset instead.
				ResetUiState();
			}
		}

		private void OnGmailDoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// Exceptions escaping GmailOption are swallowed here, so the BackgroundWorker does
				// not see them; GmailOption shows its own messages.
				GmailOption();
			}
			catch
			{
			}
		}
		#endregion

		/// <summary>
		/// Modes 0 and 12 pick a single file name through saveFileDialog; every other mode picks a
		/// folder and creates a timestamped subfolder in it. Cancelling any dialog leaves
		/// outputPathTextBox and connectionStatus unchanged.
		/// </summary>
		private void OnBrowseClick(object sender, EventArgs e)
		{
			string timeStamp = string.Empty, exportPathDirCSV = string.Empty;

			if (!((exportMode == 0) || (exportMode == 12)))
			{
				if (outputFolderDialog.ShowDialog() == DialogResult.OK)
				{
					DateTime todaysDate = System.DateTime.Now;

					timeStamp = todaysDate.ToString("yyyy_MM_dd_HH_mm_ss");

					String finalpathDirectory = outputFolderDialog.SelectedPath;

					// Choosing D:\Export creates D:\Export\ followed by the timestamp at once,
					// before any export runs.
					finalpathDirectory = finalpathDirectory + @"\" + timeStamp;

					Directory.CreateDirectory(finalpathDirectory);

					outputPathTextBox.Text = finalpathDirectory;

					connectionStatus = "ZimbraSelectedLocation";
				}
			}
			else
			{
				if (exportMode == 0)
				{
					DateTime todaysDate = System.DateTime.Now;

					timeStamp = todaysDate.ToString("yyyy_MM_dd_HH_mm_ss");

					// The suggested name is the fixed prefix joined directly to the timestamp,
					// with no separator.
					exportPathDirCSV = @"Outlook" + timeStamp;

					saveFileDialog.FileName = exportPathDirCSV;
					saveFileDialog.Filter = "All Files|*.*";

					if (saveFileDialog.ShowDialog() == DialogResult.OK)
					{
						outputPathTextBox.Text = saveFileDialog.FileName;
						connectionStatus = "ZimbraSelectedLocation";
					}
				}
				else
				{
					if (exportMode == 12)
					{
						DateTime todaysDate = System.DateTime.Now;

						timeStamp = todaysDate.ToString("yyyy_MM_dd_HH_mm_ss");

						exportPathDirCSV = @"Outlook" + timeStamp;

						saveFileDialog.FileName = exportPathDirCSV;

						// Mode 12 picks a CSV file; mode 0 puts the filter for all files back.
						saveFileDialog.Filter = "Comma delimited (*.csv)|*.csv|All Files|*.*";

						if (saveFileDialog.ShowDialog() == DialogResult.OK)
						{
							outputPathTextBox.Text = saveFileDialog.FileName;
							connectionStatus = "ZimbraSelectedLocation";
						}
					}
				}
			}
		}
		/// <summary>
		/// Puts the name format and export mode back to their first options and always returns
		/// true.
		/// </summary>
		private bool ResetState()
		{
			nameFormatIndex = 0;			// default Subject Only
			exportMode = 0;			// default import in user selected directory
			return true;
		}
		/// <summary>
		/// Builds a file name from the parts of msg chosen by nameFormatIndex. Each part is
		/// gathered in its own try block, so a missing Subject, From or Date leaves only that part
		/// empty instead of failing the whole name. An index outside 0 to 9 returns an empty
		/// string.
		/// </summary>
		private string BuildMessageFileName(MailMessage msg, int msgNumber)
		{
			String filename = string.Empty;

			String subPart = string.Empty;
			string fromPart = string.Empty;
			string dayPart = string.Empty;
			string monPart = string.Empty;
			string yrPart = string.Empty;
			string hrPart = string.Empty;
			string minPart = string.Empty;
			string secPart = string.Empty;

			try
			{
				if (msg.Subject.ToString().Length > 0)
				{
					// replace : * "? > < ; | " of message subject and fromName 
					subPart = msg.Subject.ToString();

					// Each listed character becomes an underscore, so "Re: a/b" becomes "Re_ a_b".
					subPart = subPart.Replace(':', '_');
					subPart = subPart.Replace('*', '_');
					subPart = subPart.Replace('?', '_');
					subPart = subPart.Replace('>', '_');
					subPart = subPart.Replace('<', '_');
					subPart = subPart.Replace('|', '_');
					subPart = subPart.Replace('"', '_');
					subPart = subPart.Replace('\\', '_');
					subPart = subPart.Replace('/', '_');
					subPart = subPart.Replace('\t', '_');
					subPart = subPart.Replace('\n', '_');
				}
			}
			catch
			{
			}
			try
			{
				// This is required as some messages don't have specified from(Sender)
				if (msg.From.ToString().Length > 0)
				{
					fromPart = msg.From.ToString();

					fromPart = fromPart.Replace(':', '_');
					fromPart = fromPart.Replace('*', '_');
					fromPart = fromPart.Replace('?', '_');
					fromPart = fromPart.Replace('>', '_');
					fromPart = fromPart.Replace('<', '_');
					fromPart = fromPart.Replace('|', '_');
					fromPart = fromPart.Replace('"', '_');
					fromPart = fromPart.Replace('\\', '_');
					fromPart = fromPart.Replace('/', '_');
					fromPart = fromPart.Replace('\t', '_');
					fromPart = fromPart.Replace('\n', '_');
				}
			}
			catch
			{
			}
			try
			{
				// Numbers are not zero-padded, so day 5 gives "5", not "05".
				dayPart = msg.Date.Day.ToString();
				monPart = msg.Date.Month.ToString();
				yrPart = msg.Date.Year.ToString();
				hrPart = msg.Date.Hour.ToString();
				minPart = msg.Date.Minute.ToString();
				secPart = msg.Date.Second.ToString();
			}
			catch
			{
			}

			if (nameFormatIndex == 0)
			{
				filename = subPart + "_" + dayPart + "_" + monPart + "_" + yrPart;
			}
			else if (nameFormatIndex == 1)
			{
				filename = fromPart + "_" + subPart + "_" + yrPart + "_" + monPart + "_" + dayPart;
			}
			else if (nameFormatIndex == 2)
			{
				filename = fromPart + "_" + subPart + "_" + dayPart + "_" + monPart + "_" + yrPart;
			}
			else if (nameFormatIndex == 3)
			{
				filename = dayPart + "_" + monPart + "_" + yrPart + "_" + fromPart + "_" + subPart;
			}
			else if (nameFormatIndex == 4)
			{
				// Only this format includes seconds, and it puts a hyphen between the date and the
				// time.
				filename = yrPart + "_" + monPart + "_" + dayPart + "-" + hrPart + "_" + minPart + "_" + secPart + "_" + fromPart + "_" + subPart;
			}
			else if (nameFormatIndex == 5)
			{
				// Hour and minute are joined with no separator and no padding, so 1:23 and 12:03
				// both give "123".
				filename = yrPart + "_" + monPart + "_" + dayPart + "_" + hrPart + minPart;
			}
			else if (nameFormatIndex == 6)
			{
				filename = fromPart + "_" + yrPart + "_" + monPart + "_" + dayPart + "_" + hrPart + minPart;
			}
			else if (nameFormatIndex == 7)
			{
				filename = monPart + "_" + dayPart + "_" + yrPart + "_" + subPart + "_" + fromPart;
			}
			else if (nameFormatIndex == 8)
			{
				filename = yrPart + "_" + monPart + "_" + dayPart + "_" + fromPart + "_" + subPart;
			}
			else if (nameFormatIndex == 9)
			{
				// Uses only msgNumber and ignores the message content.
				filename = msgNumber.ToString();
			}

			return (filename);
		}
		/// <summary>
		/// Runs on the worker thread started by StartConversion. A failure on any file shows its
		/// message, resets the UI and returns, so later files are skipped and no completion log or
		/// message is written.
		/// </summary>
		private void ConvertArchiveFiles()
		{
			try
			{
				for (int i = 0; i < srcArchiveFiles.Count; i++)
				{
					ImapClient client = null;
					try
					{
						// Each mailbox file gets its own connection, which is disposed after that
						// file is uploaded, or when the run stops or fails.
						client = new ImapClient("mail.me.com", 993, savedEmail, savedPassword);
						client.Timeout = 400000;

						// isProcessing is checked once per file, after the client is built, so a
						// stop request lets the current file finish and takes effect before the
						// next one.
						if (isProcessing == true)
						{
							client.Dispose();
							break;
						}

						string archiveName = string.Empty;
						// archiveName is the file name without its extension, so "D:\mail\Work.mbx"
						// gives "Work". Without a directory separator it stays empty and the path
						// ends in "/".
						int lastSlash = srcArchiveFiles[i].ToString().LastIndexOf(Path.DirectorySeparatorChar);
						if (lastSlash != -1)
						{
							archiveName = srcArchiveFiles[i].ToString().Substring(lastSlash + 1);
							archiveName = Path.GetFileNameWithoutExtension(archiveName);
						}

						// Always joins with "/", whatever the local separator: a top-level folder
						// "YahooConv_" plus timestamp and archiveName "Work" give that folder name
						// followed by "/Work".
						String importFolder = ReadText(outputPathTextBox) + @"/" + archiveName;

						if (!client.ExistFolder(importFolder))
						{
							client.CreateFolder(importFolder);
						}
						// ReadFolderStructure gets the open client and the target folder; the
						// client is disposed only after it returns.
						ReadFolderStructure(11, null, importFolder, srcArchiveFiles[i].ToString(), archiveName, client);
						try
						{
							client.Dispose();
						}
						catch
						{
						}
					}
					catch (Exception ex)
					{
						if (client != null)
							client.Dispose();
						System.Windows.Forms.MessageBox.Show(ex.Message);

						ResetUiState();
						return;
					}
				}

				// Disposed once after the loop, if set.
				if (pstStorage != null)
					pstStorage.Dispose();

				string action = string.Empty;
				// The same flag that stopped the loop decides whether the run is reported as
				// cancelled or completed.
				if (isProcessing == true)
					action = "cancel";
				else
					action = "complete";

				string exportTarget = ReadText(outputPathTextBox).Trim();
				string actionMessage = "Zimbra Export operation " + action + " on:" + exportTarget;

				try
				{
					String newFileData = "Zimbra Import operation on:" + exportTarget;
					AppendLog(newFileData);
					if (isProcessing == true)
						AppendLog("Zimbra Import operation cancelled.");
					else
						AppendLog("Zimbra Import operation completed.");
				}
				catch
				{
				}
				// Controls are reset before the final messages are shown.
				ResetUiState();
				TopMostMessageBox.Show(actionMessage, DialogTitle);

				// The second message appears only when showSummary is true, after both a cancel
				// and a completion.
				if (showSummary == true)
				{
					String finalData = "You can now switch off your Yahoo Account.";
					TopMostMessageBox.Show(finalData, DialogTitle);
				}
			}
			catch (Exception exe)
			{
				System.Windows.Forms.MessageBox.Show(exe.Message);

				ResetUiState();
			}
		}
	}
}
