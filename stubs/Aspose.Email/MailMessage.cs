// Stand-in for the paid mail library's message and attachment classes: a MimeKit message that
// loads, saves and takes attachments, with only the members the program calls.
using System;
using System.Collections.Generic;
using System.IO;
using MimeKit;

namespace Aspose.Email
{
    public class MailMessage
    {
        private readonly MimeMessage message;

        public MailMessage() : this(new MimeMessage())
        {
        }

        private MailMessage(MimeMessage message)
        {
            this.message = message;
        }

        /// <summary>Attachments added since the message was loaded or made.</summary>
        public List<Attachment> Attachments { get; } = new List<Attachment>();

        public string From
        {
            get { return message.From.ToString(); }
            set { message.From.Clear(); message.From.AddRange(InternetAddressList.Parse(value)); }
        }

        public string To
        {
            get { return message.To.ToString(); }
            set { message.To.Clear(); message.To.AddRange(InternetAddressList.Parse(value)); }
        }

        public string Subject
        {
            get { return message.Subject; }
            set { message.Subject = value; }
        }

        public DateTime Date
        {
            get { return message.Date.DateTime; }
            set { message.Date = value; }
        }

        public static MailMessage Load(string path)
        {
            return new MailMessage(MimeMessage.Load(path));
        }

        public void AddAttachment(Attachment attachment)
        {
            Attachments.Add(attachment);
        }

        public void Save(string path)
        {
            ToMimeMessage().WriteTo(path);
        }

        /// <summary>
        /// The message with the added attachments joined to its body in a multipart/mixed.
        /// </summary>
        internal MimeMessage ToMimeMessage()
        {
            if (Attachments.Count > 0)
            {
                Multipart mixed = message.Body as Multipart;
                if (mixed == null || mixed.ContentType.MediaSubtype != "mixed")
                {
                    mixed = new Multipart("mixed");
                    if (message.Body != null)
                        mixed.Add(message.Body);
                    message.Body = mixed;
                }
                foreach (Attachment attachment in Attachments)
                    mixed.Add(attachment.Part);
                Attachments.Clear();
            }
            if (message.Body == null)
                message.Body = new TextPart("plain") { Text = string.Empty };
            return message;
        }
    }

    public class Attachment
    {
        internal readonly MimePart Part;

        /// <summary>Reads the file now, so it may be deleted before the message is saved.</summary>
        public Attachment(string path)
        {
            Part = new MimePart(MimeTypes.GetMimeType(path))
            {
                Content = new MimeContent(new MemoryStream(File.ReadAllBytes(path))),
                ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                ContentTransferEncoding = ContentEncoding.Base64,
                FileName = Path.GetFileName(path)
            };
        }
    }
}
