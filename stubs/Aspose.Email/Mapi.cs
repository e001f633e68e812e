// Stand-in for the paid mail library's MAPI item classes: a MAPI message here is the MIME message
// it was made from, saved as a file that MailMessage.Load reads back; tasks and contacts hold
// the values the program sets and reads.
using System;

namespace Aspose.Email.Mapi
{
    public class MapiConversionOptions
    {
        public static MapiConversionOptions UnicodeFormat { get; } = new MapiConversionOptions();
    }

    [Flags]
    public enum MapiMessageFlags
    {
        MSGFLAG_READ = 1
    }

    public class MapiMessage
    {
        private readonly MailMessage message;
        private MapiMessageFlags flags;

        private MapiMessage(MailMessage message)
        {
            this.message = message;
        }

        /// <summary>
        /// The options are ignored and the message is only wrapped here, whereas the library's
        /// FromMailMessage converts the message into MAPI properties in the format the options
        /// name.
        /// </summary>
        public static MapiMessage FromMailMessage(MailMessage message, MapiConversionOptions options)
        {
            return new MapiMessage(message);
        }

        /// <summary>
        /// The flags are only ORed into a field that nothing reads, so a read flag is never saved.
        /// In the library it sets the message's flags property, which Save writes out.
        /// </summary>
        public void SetMessageFlags(MapiMessageFlags flags)
        {
            this.flags |= flags;
        }

        /// <summary>
        /// Writes the MIME message just as MailMessage.Save does, where the library's
        /// MapiMessage.Save writes an Outlook .msg file.
        /// </summary>
        public void Save(string path)
        {
            message.Save(path);
        }
    }

    public enum MapiTaskStatus
    {
        NotStarted,
        InProgress,
        Complete,
        Waiting,
        Deferred
    }

    public class MapiTask
    {
        public MapiTask(string subject, string body, DateTime dueDate, DateTime startDate)
        {
            Subject = subject;
            Body = body;
            DueDate = dueDate;
            StartDate = startDate;
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime ReminderTime { get; set; }
        public DateTime LastUpdate { get; set; }
        public int PercentComplete { get; set; }
        public MapiTaskStatus Status { get; set; }
    }

    public enum MapiContactGender
    {
        Unspecified,
        Female,
        Male
    }

    public class MapiContact
    {
        public MapiContactNamePropertySet NameInfo { get; set; } = new MapiContactNamePropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; set; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; set; } = new MapiContactTelephonePropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; set; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; set; } = new MapiContactProfessionalPropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; set; } = new MapiContactPersonalInfoPropertySet();
    }

    public class MapiContactNamePropertySet
    {
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Nickname { get; set; }
        public string DisplayName { get; set; }
        public string DisplayNamePrefix { get; set; }
        public string Generation { get; set; }
    }

    public class MapiContactElectronicAddress
    {
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; set; }
        public MapiContactElectronicAddress Email2 { get; set; }
        public MapiContactElectronicAddress Email3 { get; set; }
        public MapiContactElectronicAddress DefaultEmailAddress { get; set; }
        public MapiContactElectronicAddress BusinessFax { get; set; }
        public MapiContactElectronicAddress HomeFax { get; set; }
    }

    public class MapiContactTelephonePropertySet
    {
        public string HomeTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress HomeAddress { get; set; }
        public MapiContactPhysicalAddress WorkAddress { get; set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string Title { get; set; }
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public MapiContactGender Gender { get; set; }
        public string Notes { get; set; }
    }
}
