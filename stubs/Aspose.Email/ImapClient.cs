// Stand-in for the paid mail library's IMAP client: signs in through MailKit on its first call
// (TLS on port 993) and lists, creates and appends to folders, with only the members the program
// calls.
using System;
using MailKit;
using MailKit.Security;

namespace Aspose.Email.Clients.Imap
{
    public class ImapClient : IDisposable
    {
        private readonly string host;
        private readonly int port;
        private readonly string username;
        private readonly string password;
        private MailKit.Net.Imap.ImapClient client;

        public ImapClient(string host, int port, string username, string password)
        {
            this.host = host;
            this.port = port;
            this.username = username;
            this.password = password;
        }

        /// <summary>Milliseconds a command may take.</summary>
        public int Timeout { get; set; } = 100000;

        /// <summary>Milliseconds the connection and sign-in may take.</summary>
        public int ConnectionTimeout { get; set; } = 100000;

        private MailKit.Net.Imap.ImapClient Client
        {
            get
            {
                if (client == null)
                {
                    var connection = new MailKit.Net.Imap.ImapClient();
                    connection.Timeout = ConnectionTimeout;
                    try
                    {
                        connection.Connect(host, port, port == 993 ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable);
                        connection.Authenticate(username, password);
                    }
                    catch
                    {
                        connection.Dispose();
                        throw;
                    }
                    connection.Timeout = Timeout;
                    client = connection;
                }
                return client;
            }
        }

        private IMailFolder Folder(string name)
        {
            if (string.Equals(name, "INBOX", StringComparison.OrdinalIgnoreCase))
                return Client.Inbox;
            return Client.GetFolder(name);
        }

        public ImapFolderInfo GetFolderInfo(string folderName)
        {
            IMailFolder folder = Folder(folderName);
            folder.Status(StatusItems.Count);
            return new ImapFolderInfo(folder.Count);
        }

        public bool ExistFolder(string folderName)
        {
            try
            {
                Folder(folderName);
                return true;
            }
            catch (FolderNotFoundException)
            {
                return false;
            }
        }

        /// <summary>A path with '/' creates its last segment under the folder that the rest names.</summary>
        public void CreateFolder(string folderName)
        {
            int slash = folderName.LastIndexOf('/');
            IMailFolder parent = slash == -1
                ? Client.GetFolder(Client.PersonalNamespaces[0])
                : Folder(folderName.Substring(0, slash));
            parent.Create(folderName.Substring(slash + 1), true);
        }

        public void AppendMessage(string folderName, MailMessage message)
        {
            Folder(folderName).Append(message.ToMimeMessage());
        }

        public void Dispose()
        {
            if (client != null)
            {
                try
                {
                    if (client.IsConnected)
                        client.Disconnect(true);
                }
                finally
                {
                    client.Dispose();
                    client = null;
                }
            }
        }
    }

    public class ImapFolderInfo
    {
        public ImapFolderInfo(int totalMessageCount)
        {
            TotalMessageCount = totalMessageCount;
        }

        public int TotalMessageCount { get; }
    }
}
