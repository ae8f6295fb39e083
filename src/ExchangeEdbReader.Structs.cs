/*
 * Declares two nested value types that carry text fields for a contact record and for a mail
 * message, plus one DateTime; they only hold data, with no methods or checks.
 */
using System;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using System.Data.OleDb;
using System.Management;
using Newtonsoft.Json;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Exchange.WebServices.Autodiscover;
using Devart.Data.MySql;

using System.Management.Automation;
using System.Management.Automation.Runspaces;



using System.Xml.Serialization;
using HtmlAgilityPack;
using System.Runtime.CompilerServices;
using Microsoft.Isam.Esent.Interop;
using Devart.Data;
using System.Windows.Forms;
using System.Security.Cryptography;
using Aspose;
namespace MiroVik
{
    public partial class ExchangeEdbReader
    {
        public partial struct ContactDetails
        {
            /// <summary>
            /// In a default instance every string property here is null, so any reader must handle
            /// null.
            /// </summary>
            public string HomeAddress { get; set; }
            public string EMailAddress { get; set; }
            public string BusinessPhone { get; set; }
            public string BusinessFax { get; set; }
            public string BusinessAddress { get; set; }
            /// <summary>
            /// TaskSDate and TaskEDate are plain strings, so no date format or order between them
            /// is enforced.
            /// </summary>
            public string TaskSDate { get; set; }
            public string TaskEDate { get; set; }
        }
        /// <summary>
        /// As a struct, assigning or passing MAIL_PARAMETERS copies all eleven properties; changing
        /// the copy leaves the source unchanged.
        /// </summary>
        public struct MAIL_PARAMETERS
        {
            public string To { get; set; }
            public string subject { get; set; }
            public string cc { get; set; }
            public string From { get; set; }
            public string Bcc { get; set; }
            public string ReceivedByName { get; set; }
            public string SenderName { get; set; }
            public string SentOnBehalfOfName { get; set; }
            /// <summary>
            /// When unset, this is default(DateTime), 0001-01-01 00:00:00, not null.
            /// </summary>
            public DateTime TDate { get; set; }
            public string MailboxName { get; set; }
            public string SenderEmailAddress { get; set; }
        }


    }
}
