// Stand-in for the EWS Managed API (Microsoft.Exchange.WebServices.Data) AND for the Exchange server behind it; neither can
// be had here. The server is a folder tree on this machine: root = environment variable EXCHANGE_STANDIN_DIR (default:
// "exchange" in the current directory); the server for ExchangeService.Url is <root>/<Url.Host>; a mailbox is
// <root>/<host>/<user name>/, whose file "password" holds its password. The mailbox folder is MsgFolderRoot, its sub-folder
// Inbox is Inbox; folders are sub-folders with their FolderClass kept beside them in <name>.folderclass; an item is saved
// as one XML file in its folder. Only the members that MiroVik calls are here, and RequestedServerVersion, which the tests read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion
    {
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
        Exchange2010_SP2,
        Exchange2013,
        Exchange2013_SP1
    }

    public enum WellKnownFolderName
    {
        MsgFolderRoot,
        Inbox
    }

    public enum BodyType
    {
        Text
    }

    public enum MapiPropertyType
    {
        Integer
    }

    public enum FileAsMapping
    {
        SurnameCommaGivenName
    }

    public enum PhysicalAddressKey
    {
        Business,
        Home,
        Other
    }

    public enum EmailAddressKey
    {
        EmailAddress1,
        EmailAddress2,
        EmailAddress3
    }

    public enum PhoneNumberKey
    {
        AssistantPhone,
        BusinessFax,
        BusinessPhone,
        BusinessPhone2,
        Callback,
        CarPhone,
        CompanyMainPhone,
        HomeFax,
        HomePhone,
        HomePhone2,
        Isdn,
        MobilePhone,
        OtherTelephone,
        Pager,
        PrimaryPhone,
        RadioPhone,
        Telex,
        TtyTddPhone
    }

    public class WebCredentials
    {
        public WebCredentials(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; }
        public string Password { get; }
    }

    public class FolderView
    {
        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }

        public int PageSize { get; }
    }

    // A folder's path below the mailbox folder ("" is the mailbox root).
    public class FolderId
    {
        internal FolderId(string path)
        {
            UniqueId = path;
        }

        public string UniqueId { get; }
    }

    public class ExchangeService
    {
        public ExchangeService()
        {
        }

        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
            RequestedServerVersion = requestedServerVersion;
        }

        public ExchangeVersion RequestedServerVersion { get; }

        public WebCredentials Credentials { get; set; }
        public bool UseDefaultCredentials { get; set; }
        public Uri Url { get; set; }

        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view)
        {
            return FindFolders(WellKnownFolderId(parentFolderName), view);
        }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            string parent = FolderPath(parentFolderId);
            var folders = Directory.GetDirectories(parent).OrderBy(d => d, StringComparer.Ordinal).Take(view.PageSize)
                .Select(d => new Folder(this, new FolderId(Path.Combine(parentFolderId.UniqueId, Path.GetFileName(d))),
                    Path.GetFileName(d), File.Exists(d + ".folderclass") ? File.ReadAllText(d + ".folderclass") : null));
            return new FindFoldersResults(folders.ToList());
        }

        internal static FolderId WellKnownFolderId(WellKnownFolderName name)
        {
            return new FolderId(name == WellKnownFolderName.Inbox ? "Inbox" : "");
        }

        // Every request reaches the server here: it answers for the mailbox of the credentials, or refuses.
        internal string MailboxPath()
        {
            if (Url == null)
            {
                throw new InvalidOperationException("The Url property on the ExchangeService object must be set.");
            }
            string root = Environment.GetEnvironmentVariable("EXCHANGE_STANDIN_DIR");
            string server = Path.Combine(string.IsNullOrEmpty(root) ? "exchange" : root, Url.Host);
            if (!Directory.Exists(server))
            {
                throw new WebException("The request failed. The remote name could not be resolved: '" + Url.Host + "'");
            }
            string mailbox = Credentials == null || string.IsNullOrEmpty(Credentials.UserName) ? null : Path.Combine(server, Credentials.UserName);
            string password = mailbox == null ? null : Path.Combine(mailbox, "password");
            if (password == null || !File.Exists(password) || File.ReadAllText(password).TrimEnd('\r', '\n') != Credentials.Password)
            {
                throw new WebException("The request failed. The remote server returned an error: (401) Unauthorized.");
            }
            return mailbox;
        }

        internal string FolderPath(FolderId folderId)
        {
            string path = Path.Combine(MailboxPath(), folderId.UniqueId);
            if (!Directory.Exists(path))
            {
                throw new InvalidOperationException("The specified folder could not be found in the store.");
            }
            return path;
        }
    }

    public class FindFoldersResults : IEnumerable<Folder>
    {
        private readonly List<Folder> _folders;

        internal FindFoldersResults(List<Folder> folders)
        {
            _folders = folders;
        }

        public IEnumerator<Folder> GetEnumerator()
        {
            return _folders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Folder
    {
        private readonly ExchangeService _service;

        public Folder(ExchangeService service)
        {
            _service = service;
        }

        internal Folder(ExchangeService service, FolderId id, string displayName, string folderClass)
        {
            _service = service;
            Id = id;
            DisplayName = displayName;
            FolderClass = folderClass;
        }

        public FolderId Id { get; private set; }
        public string DisplayName { get; set; }
        public string FolderClass { get; set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            FolderId id = ExchangeService.WellKnownFolderId(name);
            Directory.CreateDirectory(Path.Combine(service.MailboxPath(), id.UniqueId));
            return new Folder(service, id, name.ToString(), null);
        }

        public void Save(FolderId parentFolderId)
        {
            string path = Path.Combine(_service.FolderPath(parentFolderId), DisplayName);
            if (Directory.Exists(path))
            {
                throw new InvalidOperationException("A folder with the specified name already exists.");
            }
            Directory.CreateDirectory(path);
            File.WriteAllText(path + ".folderclass", FolderClass ?? "");
            Id = new FolderId(Path.Combine(parentFolderId.UniqueId, DisplayName));
        }
    }

    // Values that were set, in the order they were first set; an item writes them as its XML file.
    public abstract class PropertyBag
    {
        private readonly List<KeyValuePair<string, object>> _properties = new List<KeyValuePair<string, object>>();

        protected T Get<T>(string name)
        {
            int index = _properties.FindIndex(p => p.Key == name);
            return index < 0 ? default(T) : (T)_properties[index].Value;
        }

        protected void Set(string name, object value)
        {
            int index = _properties.FindIndex(p => p.Key == name);
            if (index < 0)
            {
                _properties.Add(new KeyValuePair<string, object>(name, value));
            }
            else
            {
                _properties[index] = new KeyValuePair<string, object>(name, value);
            }
        }

        internal void WriteProperties(XmlWriter writer)
        {
            foreach (var property in _properties)
            {
                if (property.Value == null || (property.Value is ICollection collection && collection.Count == 0))
                {
                    continue;
                }
                writer.WriteStartElement(property.Key);
                WriteValue(writer, property.Value);
                writer.WriteEndElement();
            }
        }

        private static void WriteValue(XmlWriter writer, object value)
        {
            if (value is PropertyBag bag)
            {
                bag.WriteProperties(writer);
            }
            else if (value is IDictionary dictionary)
            {
                foreach (DictionaryEntry entry in dictionary)
                {
                    writer.WriteStartElement("Entry");
                    writer.WriteAttributeString("Key", entry.Key.ToString());
                    WriteValue(writer, entry.Value);
                    writer.WriteEndElement();
                }
            }
            else if (value is byte[] bytes)
            {
                writer.WriteBase64(bytes, 0, bytes.Length);
            }
            else if (value is IEnumerable items && !(value is string))
            {
                foreach (object item in items)
                {
                    writer.WriteStartElement(item.GetType().Name);
                    WriteValue(writer, item);
                    writer.WriteEndElement();
                }
            }
            else if (value is DateTime date)
            {
                writer.WriteString(XmlConvert.ToString(date, XmlDateTimeSerializationMode.RoundtripKind));
            }
            else
            {
                writer.WriteString(value.ToString());
            }
        }
    }

    public class MessageBody : PropertyBag
    {
        public MessageBody(BodyType bodyType, string text)
        {
            Set("BodyType", bodyType);
            Set("Text", text);
        }

        public static implicit operator MessageBody(string text)
        {
            return text == null ? null : new MessageBody(BodyType.Text, text);
        }
    }

    public class MimeContent : PropertyBag
    {
        public MimeContent(string characterSet, byte[] content)
        {
            Set("CharacterSet", characterSet);
            Set("Content", content);
        }
    }

    public class ExtendedPropertyDefinition : PropertyBag
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType)
        {
            Set("Tag", "0x" + tag.ToString("X4"));
            Set("MapiType", mapiType);
        }
    }

    public class FileAttachment : PropertyBag
    {
        internal FileAttachment(string name, byte[] content)
        {
            Set("Name", name);
            Set("Content", content);
        }
    }

    public class AttachmentCollection : List<FileAttachment>
    {
        public FileAttachment AddFileAttachment(string name, byte[] content)
        {
            var attachment = new FileAttachment(name, content);
            Add(attachment);
            return attachment;
        }
    }

    public class PhysicalAddressEntry : PropertyBag
    {
        public string Street { get => Get<string>("Street"); set => Set("Street", value); }
        public string City { get => Get<string>("City"); set => Set("City", value); }
        public string State { get => Get<string>("State"); set => Set("State", value); }
        public string CountryOrRegion { get => Get<string>("CountryOrRegion"); set => Set("CountryOrRegion", value); }
        public string PostalCode { get => Get<string>("PostalCode"); set => Set("PostalCode", value); }
    }

    public class EmailAddress : PropertyBag
    {
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Address { get => Get<string>("Address"); set => Set("Address", value); }
    }

    public class PhysicalAddressDictionary : Dictionary<PhysicalAddressKey, PhysicalAddressEntry>
    {
    }

    public class EmailAddressDictionary : Dictionary<EmailAddressKey, EmailAddress>
    {
    }

    public class PhoneNumberDictionary : Dictionary<PhoneNumberKey, string>
    {
    }

    public abstract class Item : PropertyBag
    {
        private readonly ExchangeService _service;

        protected Item(ExchangeService service)
        {
            _service = service;
            Set("Attachments", new AttachmentCollection());
        }

        public string Subject { get => Get<string>("Subject"); set => Set("Subject", value); }
        public MessageBody Body { get => Get<MessageBody>("Body"); set => Set("Body", value); }
        public string ItemClass { get => Get<string>("ItemClass"); set => Set("ItemClass", value); }
        public AttachmentCollection Attachments => Get<AttachmentCollection>("Attachments");

        // Writes the item as one XML file in the folder: a root element named after the item kind, one element a value.
        public void Save(FolderId parentFolderId)
        {
            string file = Path.Combine(_service.FolderPath(parentFolderId), Guid.NewGuid().ToString("N") + ".xml");
            using (XmlWriter writer = XmlWriter.Create(file, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement(GetType().Name);
                WriteProperties(writer);
                writer.WriteEndElement();
            }
        }
    }

    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service) : base(service)
        {
        }

        public MimeContent MimeContent { get => Get<MimeContent>("MimeContent"); set => Set("MimeContent", value); }

        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value)
        {
            Set("ExtendedPropertyDefinition", extendedPropertyDefinition);
            Set("ExtendedPropertyValue", value);
        }
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service)
        {
            Set("PhysicalAddresses", new PhysicalAddressDictionary());
            Set("EmailAddresses", new EmailAddressDictionary());
            Set("PhoneNumbers", new PhoneNumberDictionary());
        }

        public string DisplayName { get => Get<string>("DisplayName"); set => Set("DisplayName", value); }
        public string GivenName { get => Get<string>("GivenName"); set => Set("GivenName", value); }
        public string MiddleName { get => Get<string>("MiddleName"); set => Set("MiddleName", value); }
        public string Surname { get => Get<string>("Surname"); set => Set("Surname", value); }
        public string Initials { get => Get<string>("Initials"); set => Set("Initials", value); }
        public string NickName { get => Get<string>("NickName"); set => Set("NickName", value); }
        public FileAsMapping FileAsMapping { get => Get<FileAsMapping>("FileAsMapping"); set => Set("FileAsMapping", value); }
        public string CompanyName { get => Get<string>("CompanyName"); set => Set("CompanyName", value); }
        public string Department { get => Get<string>("Department"); set => Set("Department", value); }
        public string JobTitle { get => Get<string>("JobTitle"); set => Set("JobTitle", value); }
        public string Manager { get => Get<string>("Manager"); set => Set("Manager", value); }
        public string OfficeLocation { get => Get<string>("OfficeLocation"); set => Set("OfficeLocation", value); }
        public string Profession { get => Get<string>("Profession"); set => Set("Profession", value); }
        public string AssistantName { get => Get<string>("AssistantName"); set => Set("AssistantName", value); }
        public string BusinessHomePage { get => Get<string>("BusinessHomePage"); set => Set("BusinessHomePage", value); }
        public string SpouseName { get => Get<string>("SpouseName"); set => Set("SpouseName", value); }
        public PhysicalAddressDictionary PhysicalAddresses => Get<PhysicalAddressDictionary>("PhysicalAddresses");
        public EmailAddressDictionary EmailAddresses => Get<EmailAddressDictionary>("EmailAddresses");
        public PhoneNumberDictionary PhoneNumbers => Get<PhoneNumberDictionary>("PhoneNumbers");
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service)
        {
        }

        public DateTime Start { get => Get<DateTime>("Start"); set => Set("Start", value); }
        public DateTime End { get => Get<DateTime>("End"); set => Set("End", value); }
        public string Location { get => Get<string>("Location"); set => Set("Location", value); }
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service)
        {
        }

        public DateTime? StartDate { get => Get<DateTime?>("StartDate"); set => Set("StartDate", value); }
        public DateTime? DueDate { get => Get<DateTime?>("DueDate"); set => Set("DueDate", value); }
    }
}
