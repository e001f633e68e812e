using System;
using System.ComponentModel;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Security;
using Microsoft.Win32;
using Aspose.Email;

namespace ZimbraConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns one CSV row for the contact in the layout picked by rideOption, which must be 1
        /// to 4. Any other value returns an empty string. Every value, the last one included, is
        /// followed by a comma, and no line terminator is added. A quote inside a quoted value is
        /// doubled. Columns are found only by position, so each step must append exactly its own
        /// number of columns whether it succeeds or fails.
        /// </summary>
        private string BuildContactCsvLine(MapiContact oIteamContact, int rideOption)
        {
            String strContact = String.Empty;
            try
            {
                char cReplace = '"';
                char cAndc = ',';

                // Layout 4 gives 54 comma-terminated columns. The first 33 are quoted and the last
                // 21 are bare commas.
                if (rideOption == 4)
                {
                    
                    try
                    {
                        // A null string property joins as empty, so a missing name gives ""
                        // without throwing. Only a member access on a null object, such as a null
                        // NameInfo, reaches the catch.
                        strContact = strContact + cReplace + oIteamContact.NameInfo.GivenName?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.NameInfo.MiddleName?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.NameInfo.Surname?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.NameInfo.Nickname?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        // This catch writes as many empty columns as its try block, four here.
                        // Every catch below follows the same rule. If the first access in a group
                        // fails, nothing from that group has been appended yet, so the padding
                        // keeps every later column in place. When a field is added to or removed
                        // from a try block, change its catch to the same count.
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // If Email1 is null, reading EmailAddress throws and the catch writes the
                        // empty column instead.
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.Email1.EmailAddress?.Replace("\"", "\"\"") + cReplace + cAndc;//email1
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // Appends only literals, so the display name column is always empty in
                        // this layout.
                        strContact = strContact + cReplace + cReplace + cAndc;//display name
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // Home street and home city are always empty in this layout. The home
                        // address group further down fills its own columns.
                        strContact = strContact + cReplace + cReplace + cAndc;//home street
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;//home city
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.Telephones.HomeTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;//home phone
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }


                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.Telephones.BusinessTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;//business phone
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }
                    
                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.BusinessFax.FaxNumber?.Replace("\"", "\"\"") + cReplace + cAndc;//business fax
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.Telephones.MobileTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;//mobile phone
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.Telephones.OtherTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;//other phone
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // An always-empty column between other phone and the default email
                        // address.
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // DefaultEmailAddress fills its own column, separate from Email1, so the
                        // same address can appear twice in one row.
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.DefaultEmailAddress.EmailAddress?.Replace("\"", "\"\"") + cReplace + cAndc;//email address
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.Email2.EmailAddress?.Replace("\"", "\"\"") + cReplace + cAndc;//home email
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.Email3.EmailAddress?.Replace("\"", "\"\"") + cReplace + cAndc;//other email
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // Company and job title stay empty here. Title and CompanyName are written
                        // into the next two columns.
                        strContact = strContact + cReplace + cReplace + cAndc;//company
                        strContact = strContact + cReplace + cReplace + cAndc;//job title
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.ProfessionalInfo.Title?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.ProfessionalInfo.CompanyName?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }


                    try
                    {
                        // This layout reads Address for the street column, while layouts 1 and 3
                        // read Street.
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.Address?.Replace("\"", "\"\"") + cReplace + cAndc;//Beruflich Straße
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.City?.Replace("\"", "\"\"") + cReplace + cAndc;//Beruflich Ort
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.StateOrProvince?.Replace("\"", "\"\"") + cReplace + cAndc;//Beruflich Bundesland
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.PostalCode?.Replace("\"", "\"\"") + cReplace + cAndc;//Beruflich Post-Nr.
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.Country?.Replace("\"", "\"\"") + cReplace + cAndc;//Beruflich Land
                    }
                    catch
                    {
                        // Five empty columns, one per address part, the same count as the try
                        // block.
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;

                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.Address?.Replace("\"", "\"\"") + cReplace + cAndc;//Privat Straße
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.City?.Replace("\"", "\"\"") + cReplace + cAndc;//Privat Ort
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.StateOrProvince?.Replace("\"", "\"\"") + cReplace + cAndc;//Privat Bundesland
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.PostalCode?.Replace("\"", "\"\"") + cReplace + cAndc;//Privat Post-Nr.
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.Country?.Replace("\"", "\"\"") + cReplace + cAndc;//Privat Land
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    // Web page and notes are written as quoted empty values.
                    strContact = strContact + cReplace + cReplace + cAndc;//web page
                    strContact = strContact + cReplace + cReplace + cAndc;//notes

                    // From here to the end of the layout, each column is an unquoted empty field.
                    // A bare comma and a quoted "" both read as empty, but only the quoted form
                    // carries the quote characters.
                    strContact = strContact + cAndc;//aim
                    strContact = strContact + cAndc;//assistant phone
                    strContact = strContact + cAndc;//birthday
                    strContact = strContact + cAndc;//callback phone
                    strContact = strContact + cAndc;//carphone phone
                    strContact = strContact + cAndc;//category
                    strContact = strContact + cAndc;//children
                    strContact = strContact + cAndc;//company main phone
                    strContact = strContact + cAndc;//contact image
                    strContact = strContact + cAndc;//department
                    strContact = strContact + cAndc;//exchange dist list
                    strContact = strContact + cAndc;//folder
                    strContact = strContact + cAndc;//import id
                    strContact = strContact + cAndc;//initials
                    strContact = strContact + cAndc;//jabber
                    strContact = strContact + cAndc;//manager
                    strContact = strContact + cAndc;//mms
                    strContact = strContact + cAndc;//msn
                    strContact = strContact + cAndc;//pager
                    strContact = strContact + cAndc;//phonetic first name
                    strContact = strContact + cAndc;//phonetic last name
                }



                // Layout 3 gives 29 columns. For a contact with GivenName Ann and every other
                // string null, the row starts "Ann","","","","", and continues with "" or nothing
                // in each remaining column.
                if (rideOption == 3)
                {
                    try
                    {

                        // In this layout Surname comes before MiddleName, unlike layouts 1 and 4.
                        strContact = strContact + cReplace + oIteamContact.NameInfo.GivenName?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.NameInfo.Surname?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.NameInfo.MiddleName?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.NameInfo.DisplayName?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.NameInfo.Nickname?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.Email1.EmailAddress?.Replace("\"", "\"\"") + cReplace + cAndc;//email1
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // The home address order here is street, city, postal code, state. Layouts
                        // 2 and 4 put state before postal code.
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.Street?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.City?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.PostalCode?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.StateOrProvince?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.Country?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        // Five empty columns to match the five home address reads above.
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.Telephones.HomeTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;//home phone
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.HomeFax.FaxNumber?.Replace("\"", "\"\"") + cReplace + cAndc;//home fax
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.Telephones.MobileTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;//mobile
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // Other phone is always empty in this layout.
                        strContact = strContact + cReplace + cReplace + cAndc;//other phone
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // The work address keeps the same part order as the home address in this
                        // layout.
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.Street?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.City?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.PostalCode?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.StateOrProvince?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.Country?.Replace("\"", "\"\"") + cReplace + cAndc;

                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // An always-empty column between the work country and the business phone.
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.Telephones.BusinessTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.BusinessFax.FaxNumber?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.Telephones.PagerTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    { strContact = strContact + cReplace + cReplace + cAndc; }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.ProfessionalInfo.CompanyName?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.ProfessionalInfo.Title?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.ProfessionalInfo.DepartmentName?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    // An unquoted empty column between department and notes.
                    strContact = strContact + cAndc;
                    try
                    {
                        // Notes is written between quotes, with each quote inside it doubled. It
                        // is the last column of the row.
                        strContact = strContact + cReplace + oIteamContact.PersonalInfo.Notes?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }
                }

                // Layout 2 gives 33 columns.
                if (rideOption == 2)
                {
                    try
                    {

                        // Layout 2 has no middle name column, so the four name columns run
                        // straight from surname to display name.
                        strContact = strContact + cReplace + oIteamContact.NameInfo.GivenName?.Replace("\"", "\"\"") + cReplace + cAndc;//firt name
                        strContact = strContact + cReplace + oIteamContact.NameInfo.Surname?.Replace("\"", "\"\"") + cReplace + cAndc;//last name
                        strContact = strContact + cReplace + oIteamContact.NameInfo.DisplayName?.Replace("\"", "\"\"") + cReplace + cAndc;//display name
                        strContact = strContact + cReplace + oIteamContact.NameInfo.Nickname?.Replace("\"", "\"\"") + cReplace + cAndc;//nickname
                    }
                    catch
                    {

                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.Email1.EmailAddress?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.Email2.EmailAddress?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // An always-empty column after the second email.
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // Business phone comes before home phone. Both are read in one try block,
                        // so the catch pads two columns.
                        strContact = strContact + cReplace + oIteamContact.Telephones.BusinessTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.Telephones.HomeTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.BusinessFax.FaxNumber?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // An always-empty column between business fax and mobile.
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.Telephones.MobileTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // Home address comes before work address in this layout, the reverse of
                        // layout 3.
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.Address?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.City?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.StateOrProvince?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.PostalCode?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.Country?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.Address?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.City?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.StateOrProvince?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.PostalCode?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.Country?.Replace("\"", "\"\"") + cReplace + cAndc;


                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // Title, department and company, in an order different from layouts 1 and
                        // 3.
                        strContact = strContact + cReplace + oIteamContact.ProfessionalInfo.Title?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.ProfessionalInfo.DepartmentName?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.ProfessionalInfo.CompanyName?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }


                    // Seven unquoted empty columns between the company name and notes.
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.PersonalInfo.Notes?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }
                }

                // Layout 1 gives 78 columns. Most of them are bare commas, which keep the few
                // filled fields at their fixed positions.
                if (rideOption == 1)
                {
                    try
                    {

                        // Five name columns: prefix, given, middle, surname and generation.
                        strContact = strContact + cReplace + oIteamContact.NameInfo.DisplayNamePrefix?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.NameInfo.GivenName?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.NameInfo.MiddleName?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.NameInfo.Surname?.Replace("\"", "\"\"") + cReplace + cAndc;
                        strContact = strContact + cReplace + oIteamContact.NameInfo.Generation?.Replace("\"", "\"\"") + cReplace + cAndc;
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {

                        // Company, department and title, in the order their comments name them.
                        strContact = strContact + cReplace + oIteamContact.ProfessionalInfo.CompanyName?.Replace("\"", "\"\"") + cReplace + cAndc;//Arbeit  
                        strContact = strContact + cReplace + oIteamContact.ProfessionalInfo.DepartmentName?.Replace("\"", "\"\"") + cReplace + cAndc;//Abteilungr
                        strContact = strContact + cReplace + oIteamContact.ProfessionalInfo.Title?.Replace("\"", "\"\"") + cReplace + cAndc;//Position
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.Street?.Replace("\"", "\"\"") + cReplace + cAndc;//Beruflich Straße
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }
                    strContact = strContact + cAndc;//Beruflich Straße (Zeile 2)
                    strContact = strContact + cAndc;//Beruflich Straße (Zeile 3)

                    try
                    {
                        // City, state, postal code and country come from one try block, so the
                        // catch pads four columns.
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.City?.Replace("\"", "\"\"") + cReplace + cAndc;//Beruflich Ort
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.StateOrProvince?.Replace("\"", "\"\"") + cReplace + cAndc;//Beruflich Bundesland
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.PostalCode?.Replace("\"", "\"\"") + cReplace + cAndc;//Beruflich Post-Nr.
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.WorkAddress.Country?.Replace("\"", "\"\"") + cReplace + cAndc;//Beruflich Land
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        // The home address follows the same split as the work address: one street
                        // column, two empty lines, then four parts.
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.Street?.Replace("\"", "\"\"") + cReplace + cAndc;//Privat Straße
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    strContact = strContact + cAndc;//Privat Straße (Zeile 2)
                    strContact = strContact + cAndc;//Privat Straße (Zeile 3)

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.City?.Replace("\"", "\"\"") + cReplace + cAndc;//Privat Ort
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.StateOrProvince?.Replace("\"", "\"\"") + cReplace + cAndc;//Privat Bundesland
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.PostalCode?.Replace("\"", "\"\"") + cReplace + cAndc;//Privat Post-Nr.
                        strContact = strContact + cReplace + oIteamContact.PhysicalAddresses.HomeAddress.Country?.Replace("\"", "\"\"") + cReplace + cAndc;//Privat Land
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    // Eight unquoted empty columns: the seven parts of the other address and one
                    // more before the business fax.
                    strContact = strContact + cAndc;//Sonstige Straße
                    strContact = strContact + cAndc;//Sonstige Straße (Zeile 2)
                    strContact = strContact + cAndc;//Sonstige Straße (Zeile 3)
                    strContact = strContact + cAndc;//Sonstige Ort
                    strContact = strContact + cAndc;//Sonstige Bundesland
                    strContact = strContact + cAndc;//Sonstige Post-Nr.
                    strContact = strContact + cAndc;//Sonstige Land
                    strContact = strContact + cAndc;

                    try
                    {
                        // Business fax comes before the first business phone in this layout.
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.BusinessFax.FaxNumber?.Replace("\"", "\"\"") + cReplace + cAndc;//Fax beruflich
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.Telephones.BusinessTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;//Telefon beruflich 1
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    // Five unquoted empty columns before the home phone.
                    strContact = strContact + cAndc;//Telefon beruflich 2
                    strContact = strContact + cAndc;//Telefon Rückmeldung
                    strContact = strContact + cAndc;//Autotelefon
                    strContact = strContact + cAndc;//Telefon (Firma)
                    strContact = strContact + cAndc;

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.Telephones.HomeTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;//Private Telefonnummer
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    // Home fax and other fax stay empty, even though layout 3 fills a home fax.
                    strContact = strContact + cAndc;//Privates Fax
                    strContact = strContact + cAndc;//Faxnummer_Sonstige

                    try
                    {
                        strContact = strContact + cReplace + oIteamContact.Telephones.MobileTelephoneNumber?.Replace("\"", "\"\"") + cReplace + cAndc;//Handytelefonnummer
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    // Seven unquoted empty phone columns follow the mobile number.
                    strContact = strContact + cAndc;//Sonstiges Telefon
                    strContact = strContact + cAndc;//Telefon_Hauptanschluss
                    strContact = strContact + cAndc;//Funktelefon

                    strContact = strContact + cAndc;//Telex
                    strContact = strContact + cAndc;//Radio
                    strContact = strContact + cAndc;//Telefoncomputer
                    strContact = strContact + cAndc;//VPN

                    // A quoted empty column, then fixed values that come from the string pool and
                    // not from the contact.
                    strContact = strContact + cReplace + cReplace + cAndc;
                    strContact = strContact + cReplace + Strings.StringPool.ReadPooledString(9927) + cReplace + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cReplace + Strings.StringPool.ReadPooledString(9927) + cReplace + cAndc;
                    // Four unquoted empty columns before the email address.
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;

                    try
                    {
                        // Only Email1 is written in this layout. The second and third addresses
                        // are not read.
                        strContact = strContact + cReplace + oIteamContact.ElectronicAddresses.Email1.EmailAddress?.Replace("\"", "\"\"") + cReplace + cAndc;//E-Mail-Adresse
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    // A fixed pooled value follows the email address, then a quoted empty column.
                    strContact = strContact + cReplace + Strings.StringPool.ReadPooledString(9940) + cReplace + cAndc;
                    strContact = strContact + cReplace + cReplace + cAndc;

                    // Six unquoted empty columns before the gender.
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;
                    strContact = strContact + cAndc;

                    try
                    {
                        // Gender goes through string concatenation, so its ToString form is what
                        // gets written.
                        strContact = strContact + cReplace + oIteamContact.PersonalInfo.Gender + cReplace + cAndc;//Gender
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }

                    // Ten unquoted empty columns. Nickname stays empty here, although layouts 2, 3
                    // and 4 fill it.
                    strContact = strContact + cAndc;//Gender Sem.
                    strContact = strContact + cAndc;//Jabber-Name
                    strContact = strContact + cAndc;//Jahrestag
                    strContact = strContact + cAndc;//KüzNotlar
                    strContact = strContact + cAndc;//Kürzel
                    strContact = strContact + cAndc;//Mail Zeichenmenge
                    strContact = strContact + cAndc;//MSN-Name
                    strContact = strContact + cAndc;//Nickname
                    strContact = strContact + cAndc;//Partner
                    strContact = strContact + cAndc;//Privat E-Mail-Adresse

                    try
                    {
                        // Notes is the last column of this layout. It is written under the column
                        // whose comment names it.
                        strContact = strContact + cReplace + oIteamContact.PersonalInfo.Notes?.Replace("\"", "\"\"") + cReplace + cAndc;//Privat E-Mail Zeichenmenge
                    }
                    catch
                    {
                        strContact = strContact + cReplace + cReplace + cAndc;
                    }
                }



                
            }
            catch
            {
            }

            // Inner catches cover the contact reads. If anything else throws, the outer catch
            // returns the row as built so far, shorter than its layout.
            return strContact;
        }
    }
}
