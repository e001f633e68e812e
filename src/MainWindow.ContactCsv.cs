/*
 * Turns one MAPI contact, read through Aspose.Email, into a single comma-separated text row whose
 * columns follow one of four fixed layouts chosen by an integer. The single method of this part of
 * the MainWindow form grows one string from left to right. For each column it maps, it appends a
 * quoted contact value. For each column it leaves empty, it appends a quoted or bare blank field.
 * Each group of property reads sits in its own try block, and its catch appends the same number of
 * blank fields, so a null parent object such as a missing address leaves blanks instead of ending
 * the row. The layouts differ in width: rows for layouts 1 to 4 carry 78, 33, 29 and 54 fields.
 */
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
        /// Returns one CSV row for the contact in the given layout, which must be 1
        /// to 4. Any other value returns an empty string. Every value, the last one included, is
        /// followed by a comma, and no line terminator is added. A quote inside a quoted value is
        /// doubled. Columns are found only by position, so each step must append exactly its own
        /// number of columns whether it succeeds or fails.
        /// </summary>
        private string BuildContactCsvLine(MapiContact contact, int layout)
        {
            // Every branch below only appends to this string and never rewrites earlier text. The
            // column order of the output is therefore exactly the order of the append statements,
            // and moving one statement moves its column.
            String strContact = String.Empty;
            // This outer handler catches anything the inner handlers let through and then falls
            // through to the return. The caller gets the row as far as it was built rather than an
            // exception.
            try
            {
                // These are kept as chars. Each append starts from the string strContact, so +
                // joins them as text. An expression that began with two chars, such as quote +
                // comma on its own, would add their character codes as integers instead.
                char quote = '"';
                char comma = ',';

                // The four layout checks are separate if statements, not an else-if chain. Because
                // layout is one value, at most one block runs, and their order here (4, 3, 2, 1)
                // has no effect on the result.
                if (layout == 4)
                {
                    
                    // Layout 4 starts with four name fields. Each mapped value is written as
                    // quote, text with quotes doubled, quote, comma. A null property yields null
                    // through ?., and concatenation treats that null as empty, so the field comes
                    // out as "",. For example, a given name of Ann "Jo" becomes "Ann ""Jo""",. The
                    // quotes also keep commas and line breaks inside a value within one field.
                    try
                    {
                        strContact = strContact + quote + contact.NameInfo.GivenName?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.NameInfo.MiddleName?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.NameInfo.Surname?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.NameInfo.Nickname?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        // This catch runs when NameInfo itself is null. The first read then throws
                        // before anything is appended, and these four blanks keep the email that
                        // follows in column 5.
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Column 5 is Email1. The ?. guards only EmailAddress, so a null
                    // ElectronicAddresses or a null Email1 throws, and the catch writes one blank
                    // field instead.
                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.Email1.EmailAddress?.Replace("\"", "\"\"") + quote + comma;//email1
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 6 to 8 are always written empty. Both the try path and the catch
                    // path of each of these three blocks append the same single quoted blank.
                    try
                    {
                        strContact = strContact + quote + quote + comma;//display name
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + quote + comma;//home street
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + quote + comma;//home city
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 9 to 13 are home phone, business phone, business fax, mobile and
                    // other phone. Each has its own try, so a null Telephones object blanks each
                    // phone field separately and the column count stays the same.
                    try
                    {
                        strContact = strContact + quote + contact.Telephones.HomeTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;//home phone
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }


                    try
                    {
                        strContact = strContact + quote + contact.Telephones.BusinessTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;//business phone
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }
                    
                    // The business fax is read under ElectronicAddresses, not Telephones. Whether
                    // it is filled is therefore independent of the phone numbers on either side of
                    // it.
                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.BusinessFax.FaxNumber?.Replace("\"", "\"\"") + quote + comma;//business fax
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + contact.Telephones.MobileTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;//mobile phone
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + contact.Telephones.OtherTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;//other phone
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Column 14 is always blank, so the email block that follows starts at column
                    // 15.
                    try
                    {
                        strContact = strContact + quote + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Column 15 takes DefaultEmailAddress. It is read separately from Email1 in
                    // column 5, and nothing here compares the two.
                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.DefaultEmailAddress.EmailAddress?.Replace("\"", "\"\"") + quote + comma;//email address
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 16 and 17 take Email2 and then Email3. Each fails on its own into a
                    // single blank.
                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.Email2.EmailAddress?.Replace("\"", "\"\"") + quote + comma;//home email
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.Email3.EmailAddress?.Replace("\"", "\"\"") + quote + comma;//other email
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 18 and 19 are always blank. The Title and CompanyName read next
                    // therefore land in columns 20 and 21, in that order, so moving either block
                    // shifts the professional fields.
                    try
                    {
                        strContact = strContact + quote + quote + comma;//company
                        strContact = strContact + quote + quote + comma;//job title
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // If ProfessionalInfo is null, the Title read throws before appending. The two
                    // blanks from the catch keep the work address starting at column 22.
                    try
                    {
                        strContact = strContact + quote + contact.ProfessionalInfo.Title?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.ProfessionalInfo.CompanyName?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }


                    // Columns 22 to 26 hold the work address as Address, City, StateOrProvince,
                    // PostalCode and Country. A null PhysicalAddresses or WorkAddress throws on
                    // the first read, and the catch writes five blanks.
                    try
                    {
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.Address?.Replace("\"", "\"\"") + quote + comma;//Beruflich Straße
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.City?.Replace("\"", "\"\"") + quote + comma;//Beruflich Ort
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.StateOrProvince?.Replace("\"", "\"\"") + quote + comma;//Beruflich Bundesland
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.PostalCode?.Replace("\"", "\"\"") + quote + comma;//Beruflich Post-Nr.
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.Country?.Replace("\"", "\"\"") + quote + comma;//Beruflich Land
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;

                    }

                    // Columns 27 to 31 repeat the same five properties for HomeAddress. This block
                    // has its own try, so a null WorkAddress above does not blank the home fields.
                    try
                    {
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.Address?.Replace("\"", "\"\"") + quote + comma;//Privat Straße
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.City?.Replace("\"", "\"\"") + quote + comma;//Privat Ort
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.StateOrProvince?.Replace("\"", "\"\"") + quote + comma;//Privat Bundesland
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.PostalCode?.Replace("\"", "\"\"") + quote + comma;//Privat Post-Nr.
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.Country?.Replace("\"", "\"\"") + quote + comma;//Privat Land
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 32 and 33 are quoted blanks with no data source. They sit outside
                    // any try because these appends read nothing from the contact.
                    strContact = strContact + quote + quote + comma;//web page
                    strContact = strContact + quote + quote + comma;//notes

                    // The remaining 21 columns, 34 to 54, are bare commas. A CSV reader treats
                    // each one as an empty field, the same as "", only unquoted. The row ends with
                    // the comma of column 54.
                    strContact = strContact + comma;//aim
                    strContact = strContact + comma;//assistant phone
                    strContact = strContact + comma;//birthday
                    strContact = strContact + comma;//callback phone
                    strContact = strContact + comma;//carphone phone
                    strContact = strContact + comma;//category
                    strContact = strContact + comma;//children
                    strContact = strContact + comma;//company main phone
                    strContact = strContact + comma;//contact image
                    strContact = strContact + comma;//department
                    strContact = strContact + comma;//exchange dist list
                    strContact = strContact + comma;//folder
                    strContact = strContact + comma;//import id
                    strContact = strContact + comma;//initials
                    strContact = strContact + comma;//jabber
                    strContact = strContact + comma;//manager
                    strContact = strContact + comma;//mms
                    strContact = strContact + comma;//msn
                    strContact = strContact + comma;//pager
                    strContact = strContact + comma;//phonetic first name
                    strContact = strContact + comma;//phonetic last name
                }



                // Layout 3 is 29 fields wide. Its name block has five fields, with Surname second
                // and DisplayName fourth, which differs from the order used in layout 4.
                if (layout == 3)
                {
                    try
                    {

                        // A null NameInfo throws on the GivenName read before anything is
                        // appended. The five blanks from the catch then keep Email1 in column 6.
                        strContact = strContact + quote + contact.NameInfo.GivenName?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.NameInfo.Surname?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.NameInfo.MiddleName?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.NameInfo.DisplayName?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.NameInfo.Nickname?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Column 6 is Email1, the only email address this layout writes.
                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.Email1.EmailAddress?.Replace("\"", "\"\"") + quote + comma;//email1
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 7 to 11 hold the home address. This layout reads Street where
                    // layouts 2 and 4 read Address, and it puts PostalCode before StateOrProvince.
                    try
                    {
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.Street?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.City?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.PostalCode?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.StateOrProvince?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.Country?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 12 to 14 are home phone, home fax and mobile. Each is in its own
                    // try, so one missing parent object blanks only its own field.
                    try
                    {
                        strContact = strContact + quote + contact.Telephones.HomeTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;//home phone
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.HomeFax.FaxNumber?.Replace("\"", "\"\"") + quote + comma;//home fax
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + contact.Telephones.MobileTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;//mobile
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Column 15 is always blank.
                    try
                    {
                        strContact = strContact + quote + quote + comma;//other phone
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 16 to 20 hold the work address in the same Street, City, PostalCode,
                    // StateOrProvince, Country order as the home block above.
                    try
                    {
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.Street?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.City?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.PostalCode?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.StateOrProvince?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.Country?.Replace("\"", "\"\"") + quote + comma;

                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Column 21 is always blank.
                    try
                    {
                        strContact = strContact + quote + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 22 to 24 are business phone, business fax and pager, each read in a
                    // separate try.
                    try
                    {
                        strContact = strContact + quote + contact.Telephones.BusinessTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.BusinessFax.FaxNumber?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + contact.Telephones.PagerTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    { strContact = strContact + quote + quote + comma; }

                    // Columns 25 to 27 are CompanyName, Title and DepartmentName. Layouts 1 and 2
                    // each list these three in yet another order, so the blocks are not
                    // interchangeable between layouts.
                    try
                    {
                        strContact = strContact + quote + contact.ProfessionalInfo.CompanyName?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.ProfessionalInfo.Title?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.ProfessionalInfo.DepartmentName?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Column 28 is a bare blank outside any try. Notes then fills column 29.
                    strContact = strContact + comma;
                    try
                    {
                        // Notes is written between quotes, with each quote inside it doubled. It
                        // is the last column of the row.
                        strContact = strContact + quote + contact.PersonalInfo.Notes?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }
                }

                // Layout 2 is 33 fields wide. It writes no MiddleName, so its name block is four
                // fields and the email block starts at column 5.
                if (layout == 2)
                {
                    try
                    {

                        strContact = strContact + quote + contact.NameInfo.GivenName?.Replace("\"", "\"\"") + quote + comma;//firt name
                        strContact = strContact + quote + contact.NameInfo.Surname?.Replace("\"", "\"\"") + quote + comma;//last name
                        strContact = strContact + quote + contact.NameInfo.DisplayName?.Replace("\"", "\"\"") + quote + comma;//display name
                        strContact = strContact + quote + contact.NameInfo.Nickname?.Replace("\"", "\"\"") + quote + comma;//nickname
                    }
                    catch
                    {

                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 5 and 6 are Email1 and Email2, each in its own try. Column 7 after
                    // them is always blank.
                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.Email1.EmailAddress?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.Email2.EmailAddress?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 8 and 9 share one try. If Telephones is null, the business read
                    // throws before anything is appended, and both fields are blanked together.
                    // Business comes before home here, the reverse of layouts 3 and 4.
                    try
                    {
                        strContact = strContact + quote + contact.Telephones.BusinessTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.Telephones.HomeTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Column 10 is the business fax. Column 11 after it is always blank, and
                    // column 12 is the mobile number.
                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.BusinessFax.FaxNumber?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + contact.Telephones.MobileTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 13 to 17 hold the home address and columns 18 to 22 the work
                    // address. Both use Address, City, StateOrProvince, PostalCode, Country, the
                    // same order as layout 4, but with home first.
                    try
                    {
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.Address?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.City?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.StateOrProvince?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.PostalCode?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.Country?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.Address?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.City?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.StateOrProvince?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.PostalCode?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.Country?.Replace("\"", "\"\"") + quote + comma;


                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 23 to 25 are Title, DepartmentName and CompanyName.
                    try
                    {
                        strContact = strContact + quote + contact.ProfessionalInfo.Title?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.ProfessionalInfo.DepartmentName?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.ProfessionalInfo.CompanyName?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }


                    // Columns 26 to 32 are seven bare blanks, so Notes lands in column 33, the
                    // last field of this layout.
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    try
                    {
                        strContact = strContact + quote + contact.PersonalInfo.Notes?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }
                }

                // Layout 1 is the widest, at 78 fields. It mixes mapped values, quoted blanks,
                // bare blanks and a few fixed pooled strings, and the trailing comments mark which
                // column each append fills.
                if (layout == 1)
                {
                    try
                    {

                        // Columns 1 to 5 come from NameInfo. A null NameInfo throws on the first
                        // read, before any append, and the catch blanks all five.
                        strContact = strContact + quote + contact.NameInfo.DisplayNamePrefix?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.NameInfo.GivenName?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.NameInfo.MiddleName?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.NameInfo.Surname?.Replace("\"", "\"\"") + quote + comma;
                        strContact = strContact + quote + contact.NameInfo.Generation?.Replace("\"", "\"\"") + quote + comma;
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 6 to 8 come from ProfessionalInfo. A null ProfessionalInfo throws on
                    // the first read, before any append, and the catch writes three blanks.
                    try
                    {

                        strContact = strContact + quote + contact.ProfessionalInfo.CompanyName?.Replace("\"", "\"\"") + quote + comma;//Arbeit  
                        strContact = strContact + quote + contact.ProfessionalInfo.DepartmentName?.Replace("\"", "\"\"") + quote + comma;//Abteilungr
                        strContact = strContact + quote + contact.ProfessionalInfo.Title?.Replace("\"", "\"\"") + quote + comma;//Position
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Only the first work street line is mapped, into column 9. The two bare
                    // commas after this try fill columns 10 and 11.
                    try
                    {
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.Street?.Replace("\"", "\"\"") + quote + comma;//Beruflich Straße
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }
                    strContact = strContact + comma;//Beruflich Straße (Zeile 2)
                    strContact = strContact + comma;//Beruflich Straße (Zeile 3)

                    // Columns 12 to 15 finish the work address. Street was read in its own try, so
                    // a null WorkAddress blanks column 9 and, separately, these four columns.
                    try
                    {
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.City?.Replace("\"", "\"\"") + quote + comma;//Beruflich Ort
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.StateOrProvince?.Replace("\"", "\"\"") + quote + comma;//Beruflich Bundesland
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.PostalCode?.Replace("\"", "\"\"") + quote + comma;//Beruflich Post-Nr.
                        strContact = strContact + quote + contact.PhysicalAddresses.WorkAddress.Country?.Replace("\"", "\"\"") + quote + comma;//Beruflich Land
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 16 to 22 follow the same pattern for HomeAddress: street, two bare
                    // lines, then city, state, postal code and country.
                    try
                    {
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.Street?.Replace("\"", "\"\"") + quote + comma;//Privat Straße
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    strContact = strContact + comma;//Privat Straße (Zeile 2)
                    strContact = strContact + comma;//Privat Straße (Zeile 3)

                    try
                    {
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.City?.Replace("\"", "\"\"") + quote + comma;//Privat Ort
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.StateOrProvince?.Replace("\"", "\"\"") + quote + comma;//Privat Bundesland
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.PostalCode?.Replace("\"", "\"\"") + quote + comma;//Privat Post-Nr.
                        strContact = strContact + quote + contact.PhysicalAddresses.HomeAddress.Country?.Replace("\"", "\"\"") + quote + comma;//Privat Land
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 23 to 30 are bare blanks: seven labeled ones and one unlabeled
                    // column before the fax.
                    strContact = strContact + comma;//Sonstige Straße
                    strContact = strContact + comma;//Sonstige Straße (Zeile 2)
                    strContact = strContact + comma;//Sonstige Straße (Zeile 3)
                    strContact = strContact + comma;//Sonstige Ort
                    strContact = strContact + comma;//Sonstige Bundesland
                    strContact = strContact + comma;//Sonstige Post-Nr.
                    strContact = strContact + comma;//Sonstige Land
                    strContact = strContact + comma;

                    // Column 31 is the business fax and column 32 the business phone. Each has its
                    // own try.
                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.BusinessFax.FaxNumber?.Replace("\"", "\"\"") + quote + comma;//Fax beruflich
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    try
                    {
                        strContact = strContact + quote + contact.Telephones.BusinessTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;//Telefon beruflich 1
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 33 to 37 are bare blanks, so the home phone lands in column 38.
                    strContact = strContact + comma;//Telefon beruflich 2
                    strContact = strContact + comma;//Telefon Rückmeldung
                    strContact = strContact + comma;//Autotelefon
                    strContact = strContact + comma;//Telefon (Firma)
                    strContact = strContact + comma;

                    try
                    {
                        strContact = strContact + quote + contact.Telephones.HomeTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;//Private Telefonnummer
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 39 and 40 are bare blanks. The mobile number then fills column 41.
                    strContact = strContact + comma;//Privates Fax
                    strContact = strContact + comma;//Faxnummer_Sonstige

                    try
                    {
                        strContact = strContact + quote + contact.Telephones.MobileTelephoneNumber?.Replace("\"", "\"\"") + quote + comma;//Handytelefonnummer
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 42 to 48 are seven bare blanks, written as a group of three and a
                    // group of four.
                    strContact = strContact + comma;//Sonstiges Telefon
                    strContact = strContact + comma;//Telefon_Hauptanschluss
                    strContact = strContact + comma;//Funktelefon

                    strContact = strContact + comma;//Telex
                    strContact = strContact + comma;//Radio
                    strContact = strContact + comma;//Telefoncomputer
                    strContact = strContact + comma;//VPN

                    // Column 49 is a quoted blank.
                    strContact = strContact + quote + quote + comma;
                    // Columns 50 and 53 hold the same fixed text, fetched from the string pool by
                    // the same index. It is quoted but not passed through the quote doubling
                    // applied to contact values. Columns 51 and 52 between them are bare blanks.
                    // This fetch is outside any inner try, so a failure here would reach the outer
                    // catch.
                    strContact = strContact + quote + Strings.StringPool.ReadPooledString(9927) + quote + comma;
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    strContact = strContact + quote + Strings.StringPool.ReadPooledString(9927) + quote + comma;
                    // Columns 54 to 57 are bare blanks, so Email1 lands in column 58.
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    strContact = strContact + comma;

                    try
                    {
                        strContact = strContact + quote + contact.ElectronicAddresses.Email1.EmailAddress?.Replace("\"", "\"\"") + quote + comma;//E-Mail-Adresse
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Column 59 is a second pooled string with a different index, also quoted
                    // without quote doubling. Column 60 is a quoted blank.
                    strContact = strContact + quote + Strings.StringPool.ReadPooledString(9940) + quote + comma;
                    strContact = strContact + quote + quote + comma;

                    // Columns 61 to 66 are six bare blanks.
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    strContact = strContact + comma;
                    strContact = strContact + comma;

                    // Column 67 is Gender. It is turned into text by string concatenation and is
                    // not passed through Replace. There is no ?. on this path, so a null
                    // PersonalInfo throws here and the catch writes a blank.
                    try
                    {
                        strContact = strContact + quote + contact.PersonalInfo.Gender + quote + comma;//Gender
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }

                    // Columns 68 to 77 are ten bare blanks.
                    strContact = strContact + comma;//Gender Sem.
                    strContact = strContact + comma;//Jabber-Name
                    strContact = strContact + comma;//Jahrestag
                    strContact = strContact + comma;//KüzNotlar
                    strContact = strContact + comma;//Kürzel
                    strContact = strContact + comma;//Mail Zeichenmenge
                    strContact = strContact + comma;//MSN-Name
                    strContact = strContact + comma;//Nickname
                    strContact = strContact + comma;//Partner
                    strContact = strContact + comma;//Privat E-Mail-Adresse

                    // Notes fills column 78, the last field of the row. PersonalInfo is read again
                    // in this separate try, so a failure in the gender column does not carry over
                    // to this one.
                    try
                    {
                        strContact = strContact + quote + contact.PersonalInfo.Notes?.Replace("\"", "\"\"") + quote + comma;//Privat E-Mail Zeichenmenge
                    }
                    catch
                    {
                        strContact = strContact + quote + quote + comma;
                    }
                }



                
            }
            catch
            {
            }

            // Every append ends with a comma and is assigned only after it is fully evaluated. Any
            // non-empty result therefore ends with a comma, even when the outer catch cut the row
            // short.
            return strContact;
        }
    }
}
