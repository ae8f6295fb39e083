/*
 * Plain property bags with no behaviour: one groups an Exchange Web Services connection with its
 * account settings, and the others hold contact, appointment, note and task-style item fields as
 * strings, string arrays or ints, with nothing here filling or reading them.
 */
using System;
using Microsoft.Exchange.WebServices.Data;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace MiroVik
{
    public class officeExchangeAccount
    {
        /// <summary>
        /// Holds the EWS client object itself, not settings for one, so a single instance carries
        /// the live connection with its account details.
        /// </summary>
        public ExchangeService exservices { get; set; }
        public string accountType { get; set; }
        public string MailBoxName { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string ipaddress { get; set; }
    }
    public class ContactGroupItem
    {
        public string name { get; set; }
        public string email { get; set; }
    }
    public class DistributionContact
    {
        public string Subject { get; set; }
    }
    public class IPMAppointment
    {    
        public string[] Attachments { get; set; }
        /// <summary>
        /// Dates are kept as strings, so no format or start-before-end order is enforced here.
        /// </summary>
        public string EndDate { get; set; }
        public string Flags { get; set; }
        public string Location { get; set; }
        public string StartDate { get; set; }
        public string Status { get; set; }
        public string Summary { get; set; }
        public string Body { get; set; }
        public string HTMLBody { get; set; }
        public string RTFBody { get; set; }
        /// <summary>
        /// Each recipient field is one string; no separator or address format is imposed by this
        /// class.
        /// </summary>
        public string szTo { get; set; }
        public string szBcc { get; set; }
        public string szCc { get; set; }
        public string Subject { get; set; }
        public string MessageClass { get; set; }
    }

    
    public class IPMNotes
    {
        public string HTMLBody { get; set; }
        public string RTFBody { get; set; }
        public string Body { get; set; }
        public string Subject { get; set; }
    }

    public class IPMActivity
    {
        /// <summary>
        /// Defaults to null, not an empty array, until assigned.
        /// </summary>
        public string[] Attachments { get; set; }
        public string EndDate { get; set; }
        public string StartDate { get; set; }
        public string Body { get; set; }
        public string HTMLBody { get; set; }
        public string RTFBody { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// Like the two effort fields below, an int that reads 0 until set, with no range check.
        /// </summary>
        public int PercentComplete { get; set; }
        public int EstimatedEffort { get; set; }
        public int ActualEffort { get; set; }
        public string Owner { get; set; }
    }

}
