using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aspose.Email.Mapi;
using Xunit;
using static MiroVik.Tests.SignInDialog;

namespace MiroVik.Tests
{
    public class ExportTests
    {
        private static readonly string Separator = Path.DirectorySeparatorChar.ToString();

        private static XElement SavedItem(string folder)
        {
            return XDocument.Load(Directory.GetFiles(folder, "*.xml").Single()).Root;
        }

        private static XElement Entry(XElement item, string dictionary, string key)
        {
            return item.Element(dictionary).Elements("Entry").Single(e => (string)e.Attribute("Key") == key);
        }

        [Fact]
        public void InitFolderPathIDFindsOrCreatesEachFolderWithItsClass()
        {
            using (var server = new StandInServer())
            {
                MailsStore store = SignedIn(server, out string mailbox);

                var first = store.InitFolderPathID("Imported" + Separator + "Contacts", "IPM.Contact");
                var second = store.InitFolderPathID("Imported" + Separator + "Contacts", "IPM.Contact");

                Assert.Equal("Contacts", first.DisplayName);
                Assert.Equal(first.Id.UniqueId, second.Id.UniqueId);
                Assert.Equal(new[] { "Imported" }, Directory.GetDirectories(mailbox).Select(Path.GetFileName));
                Assert.Equal(new[] { "Contacts" }, Directory.GetDirectories(Path.Combine(mailbox, "Imported")).Select(Path.GetFileName));
                Assert.Equal("IPF.Contact", File.ReadAllText(Path.Combine(mailbox, "Imported.folderclass")));
                Assert.Equal("IPF.Contact", File.ReadAllText(Path.Combine(mailbox, "Imported", "Contacts.folderclass")));
            }
        }

        [Fact]
        public void ImportOffice365ContactSavesEveryValue()
        {
            using (var server = new StandInServer())
            {
                MailsStore store = SignedIn(server, out string mailbox);
                store.InitFolderPathID("Contacts", "IPM.Contact");
                var contact = new MapiContact { Body = "Met at the fair" };
                contact.NameInfo = new MapiContactNamePropertySet("Jane", "Q", "Doe") { DisplayName = "Jane Doe" };
                contact.ProfessionalInfo = new MapiContactProfessionalPropertySet("Contoso", "Buyer");
                contact.PhysicalAddresses.HomeAddress.Street = "1 Elm Street";
                contact.PhysicalAddresses.HomeAddress.City = "Springfield";
                contact.PhysicalAddresses.WorkAddress.Street = "2 Oak Road";
                contact.PhysicalAddresses.WorkAddress.Country = "Canada";
                contact.ElectronicAddresses.Email1.EmailAddress = "jane@contoso.com";
                contact.ElectronicAddresses.Email2.DisplayName = "Jane at home";
                contact.ElectronicAddresses.Email2.EmailAddress = "jane@home.example";
                contact.Telephones.MobileTelephoneNumber = "555-0101";
                contact.Telephones.BusinessTelephoneNumber = "555-0102";
                contact.Telephones.HomeTelephoneNumber = "555-0103";

                store.ImportOffice365Contact(contact);

                XElement saved = SavedItem(Path.Combine(mailbox, "Contacts"));
                Assert.Equal("Contact", saved.Name.LocalName);
                Assert.Equal("Jane Doe", (string)saved.Element("DisplayName"));
                Assert.Equal("Jane", (string)saved.Element("GivenName"));
                Assert.Equal("Q", (string)saved.Element("MiddleName"));
                Assert.Equal("Doe", (string)saved.Element("Surname"));
                Assert.Equal("Contoso", (string)saved.Element("CompanyName"));
                Assert.Equal("Buyer", (string)saved.Element("JobTitle"));
                Assert.Equal("Met at the fair", (string)saved.Element("Body").Element("Text"));
                Assert.Equal("1 Elm Street", (string)Entry(saved, "PhysicalAddresses", "Home").Element("Street"));
                Assert.Equal("Springfield", (string)Entry(saved, "PhysicalAddresses", "Home").Element("City"));
                Assert.Equal("2 Oak Road", (string)Entry(saved, "PhysicalAddresses", "Business").Element("Street"));
                Assert.Equal("Canada", (string)Entry(saved, "PhysicalAddresses", "Business").Element("CountryOrRegion"));
                Assert.Equal("jane@contoso.com", (string)Entry(saved, "EmailAddresses", "EmailAddress1").Element("Address"));
                Assert.Equal("Jane at home", (string)Entry(saved, "EmailAddresses", "EmailAddress2").Element("Name"));
                Assert.Equal("jane@home.example", (string)Entry(saved, "EmailAddresses", "EmailAddress2").Element("Address"));
                Assert.Equal("555-0101", (string)Entry(saved, "PhoneNumbers", "MobilePhone"));
                Assert.Equal("555-0102", (string)Entry(saved, "PhoneNumbers", "BusinessPhone"));
                Assert.Equal("555-0103", (string)Entry(saved, "PhoneNumbers", "HomePhone"));
            }
        }

        [Fact]
        public void ImportOffice365CalanderSavesTheAppointmentWithItsAttachment()
        {
            using (var server = new StandInServer())
            {
                MailsStore store = SignedIn(server, out string mailbox);
                store.InitFolderPathID("Calendar", "Calendar");
                var start = new DateTime(2026, 12, 11, 9, 0, 0);
                var appointment = new MapiCalendar { Subject = "Review", Location = "Room 4", StartDate = start, EndDate = start.AddHours(1), Body = "Agenda" };
                byte[] content = { 0, 1, 2, 250, 255 };
                appointment.Attachments.Add("agenda.bin", content);

                store.ImportOffice365Calander(appointment);

                string folder = Path.Combine(mailbox, "Calendar");
                XElement saved = SavedItem(folder);
                Assert.Equal("IPF.Appointment", File.ReadAllText(folder + ".folderclass"));
                Assert.Equal("Appointment", saved.Name.LocalName);
                Assert.Equal("Review", (string)saved.Element("Subject"));
                Assert.Equal("Room 4", (string)saved.Element("Location"));
                Assert.Equal(start, (DateTime)saved.Element("Start"));
                Assert.Equal(start.AddHours(1), (DateTime)saved.Element("End"));
                Assert.Equal("Agenda", (string)saved.Element("Body").Element("Text"));
                XElement attachment = saved.Element("Attachments").Element("FileAttachment");
                Assert.Equal("agenda.bin", (string)attachment.Element("Name"));
                Assert.Equal(content, Convert.FromBase64String((string)attachment.Element("Content")));
            }
        }

        [Fact]
        public void ImportOffice365TaskAndStickyNoteAreSaved()
        {
            using (var server = new StandInServer())
            {
                MailsStore store = SignedIn(server, out string mailbox);
                var start = new DateTime(2026, 12, 11);
                store.InitFolderPathID("Tasks", "IPM.Task");
                store.ImportOffice365Task(new MapiTask { Subject = "Call back", StartDate = start, DueDate = start.AddDays(1), Body = "About the order" });
                store.InitFolderPathID("Notes", "IPM.StickyNote");
                store.ImportOffice365StickyNote(new MapiNote { Subject = "Remember", Body = "Milk" });

                XElement task = SavedItem(Path.Combine(mailbox, "Tasks"));
                Assert.Equal("Task", task.Name.LocalName);
                Assert.Equal("Call back", (string)task.Element("Subject"));
                Assert.Equal(start, (DateTime)task.Element("StartDate"));
                Assert.Equal(start.AddDays(1), (DateTime)task.Element("DueDate"));
                Assert.Equal("About the order", (string)task.Element("Body").Element("Text"));
                XElement note = SavedItem(Path.Combine(mailbox, "Notes"));
                Assert.Equal("EmailMessage", note.Name.LocalName);
                Assert.Equal("IPM.StickyNote", (string)note.Element("ItemClass"));
                Assert.Equal("Remember", (string)note.Element("Subject"));
                Assert.Equal("Milk", (string)note.Element("Body").Element("Text"));
            }
        }

        [Fact]
        public void NothingIsWrittenWithoutSignInOrForAMailWithoutLicence()
        {
            using (var server = new StandInServer())
            {
                new MailsStore().ImportOffice365Contact(new MapiContact { Body = "Not signed in" });
                MailsStore store = SignedIn(server, out _);
                store.InitFolderPathID("Inbox", "IPF.Note");
                string eml = Path.Combine(server.Root, "mail.eml");
                File.WriteAllText(eml, "From: jane@contoso.com\r\nSubject: Hello\r\n\r\nHello\r\n");

                store.ImportOffice365Mail(eml);

                Assert.Empty(Directory.GetFiles(server.Root, "*.xml", SearchOption.AllDirectories));
            }
        }
    }
}
