// Stand-in for the MIME parser (Mime, MimeEntity, AddressList, MailboxAddress) that MailsStore names without a using: it
// is not in this repository and no registry here serves it, so it stands in namespace MiroVik. Plain data members;
// parsing an .eml file is not rebuilt: Mime.Parse throws NotSupportedException. MailsStore reaches it only behind its
// licence check. Only the members that MiroVik calls are here.
using System;
using System.Collections.Generic;

namespace MiroVik
{
    public class Mime
    {
        public MimeEntity MainEntity { get; set; }
        public MimeEntity[] MimeEntities { get; set; }
        public MimeEntity[] Attachments { get; set; }
        public string BodyText { get; set; }
        public string BodyHtml { get; set; }

        public static Mime Parse(string fileName)
        {
            throw new NotSupportedException("Parsing an .eml file is not rebuilt in the MIME stand-in.");
        }
    }

    public class MimeEntity
    {
        public AddressList From { get; set; }
        public AddressList To { get; set; }
        public AddressList Cc { get; set; }
        public AddressList Bcc { get; set; }
        public string Subject { get; set; }
        public DateTime Date { get; set; }
        public byte[] Data { get; set; }
        public byte[] DataEncoded { get; set; }
        public string ContentDisposition_FileName { get; set; }
    }

    public class AddressList : List<MailboxAddress>
    {
    }

    public class MailboxAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }

        public string MailboxString
        {
            get { return "\"" + DisplayName + "\" <" + EmailAddress + ">"; }
        }
    }
}
