/*
 * Plain data holders that describe mailbox messages and their storage. ExMailHeaderClass is the
 * central record: it carries a message's header fields as strings, and references an
 * ExMailBodyClass, an ExMessageCalenderData, a contact Hashtable and a list of attachments.
 * ExMailBoxTableList pairs a table name with its column list, and ExMailBoxDetailsClass links a
 * mailbox's id and names to a Windows Forms tree node. None of the classes has logic: each
 * property reads or writes its backing field directly, so nothing is validated, converted or
 * defaulted beyond what C# gives fields.
 */
namespace MiroVik
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// One message's header, along with references to its body, attachments, calendar data and
    /// contacts. No constructor or initializer runs, so a new instance has every string, list,
    /// Hashtable and object field set to null and No set to 0 until a caller assigns them.
    /// </summary>
    public class ExMailHeaderClass
    {
        private string attachmentTableName;
        private string BCC;
        private string bodyTableName;
        private string CC;
        private string CHARSET;
        private string codePageValue;
        private ExMessageCalenderData calCData;
        /// <summary>
        /// A non-generic Hashtable, so keys and values come back as object and readers must cast
        /// them to the types the writer stored.
        /// </summary>
        private Hashtable contactData;
        private string DOMAINMAIL;
        /// <summary>
        /// DTSENT, DTUNKNOWN and Date are kept as text, and nothing in this class parses them.
        /// Comparing two of them compares strings, which gives time order only if the stored format
        /// happens to sort that way.
        /// </summary>
        private string DTSENT;
        private string DTUNKNOWN;
        private string Date;
        private string From;
        private string FROMDISP;
        private string MailBoxID;
        /// <summary>
        /// The size is held as a string, so any arithmetic on it needs the caller to parse it
        /// first.
        /// </summary>
        private string MAILSIZE;
        private ExMailBodyClass messageBody;
        private string NODENAME;
        private string PRIORITY;
        private string REPLY;
        private string SELFLDID;
        private string SEEKKEY;
        private string Subject;
        private string ATTSTAT;
        /// <summary>
        /// A long that defaults to 0, so a header whose number was never set cannot be told apart
        /// from one explicitly numbered 0.
        /// </summary>
        private long No;
        private string TO;
        private string TYPE;
        private string UNREAD;
        /// <summary>
        /// Both lists stay null until a setter assigns them, so a caller must create a list before
        /// adding items through coulmnArrayList or Attachment.
        /// </summary>
        private List<HashGeyTable> columnArrayList;
        private List<ExMessageAttachment> attachment;

        /// <summary>
        /// The only numeric header property; the other sz-prefixed properties all expose string
        /// fields.
        /// </summary>
        public long szNo 
        {
            get 
            { 
                return No; 
            }
            set 
            { 
                No = value; 
            }
        }

        public string szATTSTAT
        {
            get
            {
                return ATTSTAT;
            }
            set
            {
                ATTSTAT = value;
            }
        }

        public string szMAILSIZE
        {
            get
            {
                return MAILSIZE;
            }
            set
            {
                MAILSIZE = value;
            }
        }

        public string szSEEKKEY
        {
            get
            {
                return SEEKKEY;
            }
            set
            {
                SEEKKEY = value;
            }
        }

        public string szDOMAINMAIL
        {
            get
            {
                return DOMAINMAIL;
            }
            set
            {
                DOMAINMAIL = value;
            }
        }

        public string szTYPE
        {
            get
            {
                return TYPE;
            }
            set
            {
                TYPE = value;
            }
        }

        public string szREPLY
        {
            get
            {
                return REPLY;
            }
            set
            {
                REPLY = value;
            }
        }

        public string szFrom
        {
            get
            {
                return From;
            }
            set
            {
                From = value;
            }
        }

        public string szFROMDISP
        {
            get
            {
                return FROMDISP;
            }
            set
            {
                FROMDISP = value;
            }
        }

        public string szSubject
        {
            get
            {
                return Subject;
            }
            set
            {
                Subject = value;
            }
        }

        public string szDTSENT
        {
            get
            {
                return DTSENT;
            }
            set
            {
                DTSENT = value;
            }
        }

        public string szDTUNKNOWN
        {
            get
            {
                return DTUNKNOWN;
            }
            set
            {
                DTUNKNOWN = value;
            }
        }

        public string szDate
        {
            get
            {
                return Date;
            }
            set
            {
                Date = value;
            }
        }

        public string szTO
        {
            get
            {
                return TO;
            }
            set
            {
                TO = value;
            }
        }

        public string szCC
        {
            get
            {
                return CC;
            }
            set
            {
                CC = value;
            }
        }

        public string szBCC
        {
            get
            {
                return BCC;
            }
            set
            {
                BCC = value;
            }
        }

        public string szCHARSET
        {
            get
            {
                return CHARSET;
            }
            set
            {
                CHARSET = value;
            }
        }

        public string szMailBoxID
        {
            get
            {
                return MailBoxID;
            }
            set
            {
                MailBoxID = value;
            }
        }

        public string szSELFLDID
        {
            get
            {
                return SELFLDID;
            }
            set
            {
                SELFLDID = value;
            }
        }

        public string szNODENAME
        {
            get
            {
                return NODENAME;
            }
            set
            {
                NODENAME = value;
            }
        }

        public string szPRIORITY
        {
            get
            {
                return PRIORITY;
            }
            set
            {
                PRIORITY = value;
            }
        }

        public string szUNREAD
        {
            get
            {
                return UNREAD;
            }
            set
            {
                UNREAD = value;
            }
        }

        public string CodePageValue
        {
            get
            {
                return codePageValue;
            }
            set
            {
                codePageValue = value;
            }
        }

        /// <summary>
        /// The setter stores the Hashtable reference it is given without copying it, so later
        /// changes the caller makes to that table show up through this header too.
        /// </summary>
        public Hashtable ContactData
        {
            get
            {
                return contactData;
            }
            set
            {
                contactData = value;
            }
        }

        public ExMailBodyClass MessageBody
        {
            get
            {
                return messageBody;
            }
            set
            {
                messageBody = value;
            }
        }

        /// <summary>
        /// Reading this before any assignment returns null rather than an empty list, so calling
        /// Add or Count on the result needs a null check or an earlier set.
        /// </summary>
        public List<ExMessageAttachment> Attachment
        {
            get
            {
                return attachment;
            }
            set
            {
                attachment = value;
            }
        }

        /// <summary>
        /// Exposes the columnArrayList field under the name coulmnArrayList. Like Attachment, it
        /// hands out the stored list reference itself, so changes a caller makes affect this
        /// header.
        /// </summary>
        public List<HashGeyTable> coulmnArrayList
        {
            get
            {
                return columnArrayList;
            }
            set
            {
                columnArrayList = value;
            }
        }

        public ExMessageCalenderData CalCData
        {
            get
            {
                return calCData;
            }
            set
            {
                calCData = value;
            }
        }

        /// <summary>
        /// BodyTableName and AttachmentTableName are stored exactly as given, null or empty
        /// included. Nothing here checks them against ExMailBoxTableList entries.
        /// </summary>
        public string BodyTableName
        {
            get
            {
                return bodyTableName;
            }
            set
            {
                bodyTableName = value;
            }
        }

        public string AttachmentTableName
        {
            get
            {
                return attachmentTableName;
            }
            set
            {
                attachmentTableName = value;
            }
        }

    }

    /// <summary>
    /// Describes one table as a name plus its column entries. ColumnNameList is null until
    /// assigned, and its setter keeps the caller's list reference.
    /// </summary>
    public class ExMailBoxTableList
    {
        private string tableName;
        private List<ExMailBoxTableColumnList> columnNameList;


        public string TableName
        {
            get
            {
                return tableName;
            }
            set
            {
                tableName = value;
            }
        }

        public List<ExMailBoxTableColumnList> ColumnNameList
        {
            get
            {
                return columnNameList;
            }
            set
            {
                columnNameList = value;
            }
        }
    }

    /// <summary>
    /// Holds body text alongside a separate type string. Nothing ties MessageType to the content,
    /// so the two stay consistent only if writers set both.
    /// </summary>
    public class ExMailBodyClass
    {
        private string messageBody;
        private string messageType;

        public string MessageBody
        {
            get
            {
                return messageBody;
            }
            set
            {
                messageBody = value;
            }
        }

        public string MessageType
        {
            get
            {
                return messageType;
            }
            set
            {
                messageType = value;
            }
        }
    }

    /// <summary>
    /// Groups a mailbox's id, full name and short name with the TreeNode that represents it in the
    /// UI.
    /// </summary>
    public class ExMailBoxDetailsClass
    {
        private string mailBoxID;
        private string mailBoxName;
        private string mailBoxShortName;
        /// <summary>
        /// A live Windows Forms node, not a copy. Holding it keeps the node object reachable, and
        /// as with other WinForms objects it should be changed on the thread that owns its
        /// TreeView.
        /// </summary>
        private TreeNode mailBoxTreeNode;

        public string MailBoxID
        {
            get
            {
                return mailBoxID;
            }
            set
            {
                mailBoxID = value;
            }
        }

        public string MailBoxName
        {
            get
            {
                return  mailBoxName;
            }
            set
            {
                mailBoxName = value;
            }
        }

        public string MailBoxShortName
        {
            get
            {
                return  mailBoxShortName;
            }
            set
            {
                mailBoxShortName = value;
            }
        }

        public TreeNode MailBoxTreeNode
        {
            get
            {
                return  mailBoxTreeNode;
            }
            set
            {
                mailBoxTreeNode = value;
            }
        }
    }

    /// <summary>
    /// Start, end and location of a calendar item, all as strings. Nothing checks that the end
    /// comes after the start or that either is a valid date.
    /// </summary>
    public class ExMessageCalenderData
    {
        private string startDate;
        private string endDate;
        private string location;

        /// <summary>
        /// startdate and enddate differ from their backing fields startDate and endDate only by
        /// letter case. C# is case-sensitive, so the property and the field are distinct members.
        /// </summary>
        public string startdate
        {
            get
            {
                return startDate;
            }
            set
            {
                startDate = value;
            }
        }

        public string enddate
        {
            get
            {
                return endDate;
            }
            set
            {
                endDate = value;
            }
        }

        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }
    }
}
