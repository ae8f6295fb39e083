// Stand-in for Aspose.Email (namespaces Aspose.Email, .Mapi, .Calendar, .Storage.Pst): a paid library that is not to be
// used here. The Mapi* items are plain data: their property sets are created with the object and hold what a caller puts
// in. What would read or write an Outlook format (PST, MSG, VCF, ICS, MHTML) or load Aspose's licence is not rebuilt: it
// throws NotSupportedException saying so. MiroVik reaches those members only behind its licence check. Only the members
// that MiroVik calls are here.
using System;
using System.Collections.Generic;
using System.IO;

namespace Aspose.Email
{
    internal static class NotRebuilt
    {
        internal static NotSupportedException Error(string what)
        {
            return new NotSupportedException(what + " is not rebuilt in the Aspose.Email stand-in.");
        }
    }

    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw NotRebuilt.Error("Loading Aspose's licence");
        }
    }

    public class SaveOptions
    {
        public static SaveOptions DefaultMhtml { get; } = new SaveOptions();
    }
}

namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat
    {
        Ics,
        Msg
    }
}

namespace Aspose.Email.Mapi
{
    public enum BodyContentType
    {
        PlainText,
        HTML,
        RTF
    }

    public enum MapiMessageFlags
    {
        msgflagRead = 1
    }

    public enum MapiRecipientType
    {
        MAPI_TO = 1,
        MAPI_CC = 2,
        MAPI_BCC = 3
    }

    public enum MapiTaskHistory
    {
        Assigned = 4
    }

    public enum ContactSaveFormat
    {
        VCard,
        Msg
    }

    public enum NoteSaveFormat
    {
        Msg
    }

    public enum TaskSaveFormat
    {
        Msg
    }

    public enum MapiContactPhotoImageFormat
    {
        Jpg
    }

    public interface IMapiMessageItem
    {
    }

    public class MapiAttachment
    {
        public string FileName { get; set; }
        public byte[] BinaryData { get; set; }
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
        public void Add(string name, byte[] data)
        {
            Add(new MapiAttachment { FileName = name, BinaryData = data });
        }
    }

    public abstract class MapiMessageItemBase : IMapiMessageItem
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public string MessageClass { get; set; }
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();

        // The content stays as it is given: turning HTML or RTF into a plain body is Aspose's format work.
        public void SetBodyContent(string content, BodyContentType contentType)
        {
            Body = content;
        }
    }

    public class MapiRecipient
    {
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public MapiRecipientType RecipientType { get; set; }
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
        public void Add(string address, string displayName, MapiRecipientType recipientType)
        {
            Add(new MapiRecipient { EmailAddress = address, DisplayName = displayName, RecipientType = recipientType });
        }
    }

    public class MapiMessage : MapiMessageItemBase
    {
        private MapiMessageFlags _flags;

        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public DateTime DeliveryTime { get; set; }
        public DateTime ClientSubmitTime { get; set; }
        public MapiRecipientCollection Recipients { get; } = new MapiRecipientCollection();

        public void SetMessageFlags(MapiMessageFlags flags)
        {
            _flags = flags;
        }

        public static MapiMessage FromFile(string fileName)
        {
            throw NotRebuilt.Error("Reading an MSG file");
        }

        public void Save(string fileName)
        {
            throw NotRebuilt.Error("Writing an MSG file");
        }

        public void Save(string fileName, SaveOptions options)
        {
            throw NotRebuilt.Error("Writing an MHTML file");
        }

        public IMapiMessageItem ToMapiMessageItem()
        {
            throw NotRebuilt.Error("Reading an item out of MSG properties");
        }
    }

    public class MapiDistributionListMember
    {
        public MapiDistributionListMember(string displayName, string emailAddress)
        {
            DisplayName = displayName;
            EmailAddress = emailAddress;
        }

        public string DisplayName { get; }
        public string EmailAddress { get; }
    }

    public class MapiDistributionListMemberCollection : List<MapiDistributionListMember>
    {
    }

    public class MapiDistributionList : MapiMessageItemBase
    {
        public MapiDistributionList()
        {
            Members = new MapiDistributionListMemberCollection();
        }

        public MapiDistributionList(string displayName, MapiDistributionListMemberCollection members)
        {
            Subject = displayName;
            Members = members;
        }

        public MapiDistributionListMemberCollection Members { get; }

        public void Save(string fileName)
        {
            throw NotRebuilt.Error("Writing an MSG file");
        }
    }

    public class MapiCalendar : MapiMessageItemBase
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Location { get; set; }

        public void Save(string fileName, Aspose.Email.Calendar.AppointmentSaveFormat format)
        {
            throw NotRebuilt.Error("Writing an " + format.ToString().ToUpperInvariant() + " file");
        }
    }

    public class MapiJournal : MapiMessageItemBase
    {
        public string Description { get; set; }
        public string BriefDescription { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public void Save(string fileName)
        {
            throw NotRebuilt.Error("Writing an MSG file");
        }
    }

    public class MapiTaskUsers
    {
        public string Owner { get; set; }
    }

    public class MapiTask : MapiMessageItemBase
    {
        public int PercentComplete { get; set; }
        public int EstimatedEffort { get; set; }
        public int ActualEffort { get; set; }
        public MapiTaskHistory History { get; set; }
        public DateTime LastUpdate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public MapiTaskUsers Users { get; } = new MapiTaskUsers();

        public void Save(string fileName, TaskSaveFormat format)
        {
            throw NotRebuilt.Error("Writing an MSG file");
        }
    }

    public class MapiNote : MapiMessageItemBase
    {
        public void Save(string fileName, NoteSaveFormat format)
        {
            throw NotRebuilt.Error("Writing an MSG file");
        }
    }

    public class MapiContactNamePropertySet
    {
        public MapiContactNamePropertySet()
        {
        }

        public MapiContactNamePropertySet(string givenName, string middleName, string surname)
        {
            GivenName = givenName;
            MiddleName = middleName;
            Surname = surname;
        }

        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Nickname { get; set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public MapiContactProfessionalPropertySet()
        {
        }

        public MapiContactProfessionalPropertySet(string companyName, string title)
        {
            CompanyName = companyName;
            Title = title;
        }

        public string CompanyName { get; set; }
        public string Title { get; set; }
        public string DepartmentName { get; set; }
        public string ManagerName { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string Assistant { get; set; }
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public string PersonalHomePage { get; set; }
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
        public string PostOfficeBox { get; set; }
        public string StateOrProvince { get; set; }
        public string Street { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress HomeAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress WorkAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress OtherAddress { get; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email2 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email3 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress BusinessFax { get; } = new MapiContactElectronicAddress();
    }

    public class MapiContactTelephonePropertySet
    {
        public string AssistantTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }

    public class MapiContactEventPropertySet
    {
        public DateTime Birthday { get; set; }
        public DateTime WeddingAnniversary { get; set; }
    }

    public class MapiContactPhoto
    {
        public MapiContactPhoto(byte[] data, MapiContactPhotoImageFormat format)
        {
            Data = data;
            Format = format;
        }

        public byte[] Data { get; }
        public MapiContactPhotoImageFormat Format { get; }
    }

    public class MapiContact : MapiMessageItemBase
    {
        public MapiContactNamePropertySet NameInfo { get; set; } = new MapiContactNamePropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; set; } = new MapiContactProfessionalPropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; } = new MapiContactTelephonePropertySet();
        public MapiContactEventPropertySet Events { get; set; } = new MapiContactEventPropertySet();
        public MapiContactPhoto Photo { get; set; }

        public void Save(string fileName, ContactSaveFormat format)
        {
            throw NotRebuilt.Error(format == ContactSaveFormat.VCard ? "Writing a VCF file" : "Writing an MSG file");
        }
    }
}

namespace Aspose.Email.Storage.Pst
{
    using Aspose.Email.Mapi;

    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        Appointments,
        Contacts,
        DraftEmail,
        Inbox,
        Journals,
        Notes,
        Tasks
    }

    // A folder of a PST file: none can be had, since no PST file is opened.
    public class FolderInfo
    {
        private FolderInfo()
        {
        }

        public string DisplayName => throw NotRebuilt.Error("Reading a PST file");

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            throw NotRebuilt.Error("Reading a PST file");
        }

        public FolderInfo AddSubFolder(string name)
        {
            throw NotRebuilt.Error("Writing a PST file");
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            throw NotRebuilt.Error("Writing a PST file");
        }

        public string RetrieveFullPath()
        {
            throw NotRebuilt.Error("Reading a PST file");
        }

        public void ChangeDisplayName(string name)
        {
            throw NotRebuilt.Error("Writing a PST file");
        }

        public void AddMessage(MapiMessage message)
        {
            throw NotRebuilt.Error("Writing a PST file");
        }

        public void AddMapiMessageItem(IMapiMessageItem item)
        {
            throw NotRebuilt.Error("Writing a PST file");
        }
    }

    public class PersonalStorage : IDisposable
    {
        private PersonalStorage()
        {
        }

        public FolderInfo Store => throw NotRebuilt.Error("Reading a PST file");
        public FolderInfo RootFolder => throw NotRebuilt.Error("Reading a PST file");

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            throw NotRebuilt.Error("Writing a PST file");
        }

        public static PersonalStorage FromFile(string path, bool writable)
        {
            throw NotRebuilt.Error("Reading a PST file");
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            throw NotRebuilt.Error("Writing a PST file");
        }

        public void Dispose()
        {
        }
    }
}
