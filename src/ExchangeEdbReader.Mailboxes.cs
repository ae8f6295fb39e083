/*
 * Reads an Exchange ESENT database through ManagedEsent: tables open read-only, per-column reader
 * delegates run on the current row, and their strings are joined with a separator and split back
 * into fields. ReadMailboxDetails scans the mailbox table into AllMailBoxDetails.
 * LoadMailboxFolders walks that list, ReadMailboxFolders builds readers via BuildColumnReaders,
 * and ReadFolderTable hands each row to AddFolderTreeEntry, which appends to
 * AllMailboxFolderTreeList numbered by the shared FolderSequenceNo. Mailbox details must therefore
 * be loaded before folders, and both readers act only when ExVersion is 2013. Smaller helpers
 * cover header-row lookup, LZFU and RTF text, encodings, checksum-to-table-name resolution and
 * byte decoding; most failures are swallowed, leaving results empty.
 */
using Microsoft.Isam.Esent.Interop;
using MMFileService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using VGSAESLib;
using BRIRETOEncryptionLib;
using System.Collections;
using System.Management.Automation;
using MailEncoding;
using System.Net.Mail;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using Microsoft.Win32.SafeHandles;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using Aspose.Email;
using Aspose.Email.Mapi;
using System.Security.Cryptography;
using Microsoft.Exchange.WebServices.Data;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using BRIRETO_MailMigration_BackgroundWorkerClient.Common;
using System.IO.Compression;
using ExternalAppLib.Utils;
using MailEncoding.Utils;
using System.Security;
using Org.BouncyCastle.X509;
using Microsoft.Exchange.Management.PowerShell;

namespace MiroVik
{
    #region Results_2013
    public partial class ExchangeEdbReader
    {
        #region EXCHANGE ESENT COMMON FUNCTION

        #region Common Functions
        /// <summary>
        /// Fills ExMailHeaderClass.coulmnArrayList with name/value pairs from one row of tblName.
        /// It picks an index by the table name, seeks the first row whose key is greater than or
        /// equal to recordCount, reads every selected column and maps the values through
        /// ColumnsWithIndex. Any failure, including a seek that finds no row, is caught, and the
        /// list is then left as it was. With SeekGE, a missing key yields the next higher row
        /// rather than an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadHeaderColumns(JET_SESID session, JET_DBID dbBridgeHead, String tblName, List<Func<JET_SESID, JET_TABLEID, string>> selectColumns, long recordCount, string messageClassName, ExMailHeaderClass ExMailHeaderClass)
        {
            // The same separator joins and splits the values, so a column value that contains it
            // shifts every later index in ColumnsWithIndex.
            String separator = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12852);
            // The key is built as an int, so the long count is narrowed here; values outside the
            // int range wrap around.
            int recordKey = (int)recordCount;
            string joinedValues = string.Empty;
            try
            {
                using (Table table = new Table(session, dbBridgeHead, tblName, OpenTableGrbit.ReadOnly))
                {
                    // The index choice depends on a case-insensitive substring test of the table
                    // name, so both branches must name indexes that exist on the tables they are
                    // used with.
                    if (tblName.ToLower().Contains(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14452)))
                    {
                        Api.JetSetCurrentIndex(session, table, CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14464));
                    }
                    else
                    {
                        Api.JetSetCurrentIndex(session, table, CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14488));
                    }
                    // The key is built against the index chosen just above; NewKey discards any
                    // earlier key, so the index must be set before this call.
                    Api.MakeKey(session, table, recordKey, MakeKeyGrbit.NewKey);
                    Api.JetSeek(session, table, SeekGrbit.SeekGE);
                    // Select is deferred, so the readers run only when JoinStrings enumerates
                    // them, while the table is still open inside the using block.
                    IEnumerable<string> columnValues = selectColumns
                                        .Select(column =>
                                        {
                                            return column(session, table);
                                        });
                    try
                    {
                        joinedValues = EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.JoinStrings(columnValues, separator);
                        List<string> values = GetSplitToken(joinedValues, separator, false);
                        List<HashGeyTable> columnList = new List<HashGeyTable>();
                        // Each entry's Index points into the split values; an index past the end
                        // throws, and the inner catch then leaves coulmnArrayList unchanged.
                        foreach (ExSetColumnNameWithIndex exSetColumnNameWithIndex in ColumnsWithIndex)
                        {
                            columnList.Add(new HashGeyTable() { key = exSetColumnNameWithIndex.ColumnName, value = values[exSetColumnNameWithIndex.Index].ToString() });
                        }
                        ExMailHeaderClass.coulmnArrayList = columnList;
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region New Converter LZFU_Decomress
        /// <summary>
        /// Returns the decompressed text, or an empty string if Lzfu throws, so callers cannot tell
        /// a failure from empty content.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        string DecompressLzfu(byte[] compressedData)
        {
            String decompressed = "";
            try
            {
                try
                {
                    Lzfu lzfu = new Lzfu();
                    decompressed = lzfu.Lzfu_decomress(compressedData);
                }
                catch (Exception ex)
                { }
            }
            catch (Exception ex)
            { }
            return decompressed;
        }

        /// <summary>
        /// Lets a WinForms RichTextBox parse the RTF and reads back its plain Text. There is no
        /// catch here, so an exception from the Rtf setter goes to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        String RtfToPlainText(String Rtfcontent)
        {
            String PlainContent = "";
            RichTextBox rtb = new RichTextBox();
            rtb.Rtf = Rtfcontent;
            PlainContent = rtb.Text;
            rtb.Dispose();
            return PlainContent;
        }
        #endregion

        #region CheckSumMsg Functions
        /// <summary>
        /// Resolves a header encoding given either as a code page number or as a name. For example,
        /// "1252" goes through IsNumeric and becomes code page 1252, and "utf-8" is looked up by
        /// name. Null or empty input, an unknown name or a failed conversion all return
        /// Encoding.Default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Encoding GetHeaderEncoding(string Hasheder_Encode)
        {
            Encoding encoding = Encoding.Default;
            try
            {
                if (!String.IsNullOrEmpty(Hasheder_Encode))
                {
                    if (IsNumeric(Hasheder_Encode))
                    {
                        int temp_code = Convert.ToInt32(Hasheder_Encode);
                        encoding = Encoding.GetEncoding(temp_code);
                    }
                    else
                        encoding = Encoding.GetEncoding(Hasheder_Encode);
                }
                return encoding;
            }
            catch
            {
                return encoding;
            }
        }

        /// <summary>
        /// Returns the first encoding the EncodingTools detection yields for the text, in the
        /// library's own order. It falls back to defaultEncoding when the result is empty or
        /// detection throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Encoding DetectOutgoingEncoding(string text, Encoding defaultEncoding)
        {
            try
            {
                Encoding[] outgoingEncodings = href.Utils.EncodingTools.DetectOutgoingEncodings(text, href.Utils.EncodingTools.AllEncodings, true);

                foreach (Encoding detected in outgoingEncodings)
                {
                    return detected;
                }
                return defaultEncoding;
            }
            catch
            {
                return defaultEncoding;
            }
        }

        /// <summary>
        /// Resolves a parent checksum against the stored checksum table
        /// </summary>
        /// <param name="checksum"></param>
        /// <param name="prefix"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string ResolveParentChecksum(string checksum, string prefix, int version)
        {
            // All parts start empty. A null checksum or prefix throws inside the try, and the
            // catch then returns this empty result.
            string result = "";
            string firstPart = "";
            string secondPart = "";
            string suffix = "";
            string header = "";
            int i;
            string candidate, storedValue;
            int tailStart;
            string tail, firstVariant;
            int attempt;
            string head;
            int dashIndex;
            string lastSegment;
            try
            {
                // The first 8 characters form the header and the rest the suffix. A checksum of 8
                // characters or fewer leaves the suffix empty, and one shorter than 8 leaves both
                // empty. Example: "0102000045" gives header "01020000" and suffix "45".
                if (checksum.Length >= 8)
                    header = checksum.Substring(0, 8);
                if (checksum.Length > 8)
                    suffix = checksum.Substring(8);

                // TrimStart already strips every leading zero on the first pass, so later passes
                // change nothing. "00045" becomes "45".
                for (i = 0; i < suffix.Length; i++)
                {
                    suffix = suffix.TrimStart('0');
                }

                // firstPart is header characters 0–1 and secondPart is characters 2–3, or just
                // character 2 when the header has only three characters. With header "01020000"
                // they are "01" and "02".
                if (header.Length >= 2)
                {
                    firstPart = header.Substring(0, 2);
                }

                if (header.Length >= 4)
                {
                    secondPart = header.Substring(2, 2);
                }
                else if (header.Length >= 3)
                {
                    secondPart = header.Substring(2, 1);
                }

                candidate = string.Empty;

                // Only stored values that contain the prefix and whose last suffix.Length
                // characters contain the suffix are tried. An empty suffix matches every value
                // that contains the prefix.
                foreach (string key in TableNames.Keys)
                {
                    storedValue = TableNames[key].ToString();

                    tailStart = storedValue.Length;
                    tailStart = tailStart - suffix.Length;

                    if (tailStart < 0)
                    {
                        tailStart = 0;
                    }

                    tail = storedValue.Substring(tailStart);

                    if (storedValue.ToLower().Contains(prefix.ToLower()) && tail.ToLower().Contains(suffix.ToLower()))
                    {
                        firstVariant = firstPart;
                        // Four candidate shapes are tried: both parts as they are, firstPart
                        // without leading zeros, secondPart trimmed, then both trimmed. Version
                        // 2003 puts firstPart before secondPart and other versions reverse them.
                        // For prefix P and parts "01"/"02" on 2003, the heads are P0102, P102,
                        // P012 and P12, each followed by the separator string.
                        for (attempt = 0; attempt <= 3; attempt++)
                        {
                            if (version == 2003)
                            {
                                candidate = prefix + firstVariant + secondPart + CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(3372);
                            }
                            else
                            {
                                candidate = prefix + secondPart + firstVariant + CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(3372);
                            }

                            // A match needs three things: the stored value starts with the
                            // candidate (ignoring case), it holds the separator after position 0,
                            // and the text after the last separator occurs in the checksum. The
                            // first such value is returned.
                            head = storedValue.Length >= candidate.Length ? storedValue.Substring(0, candidate.Length) : storedValue;
                            if (head.ToLower() == candidate.ToLower())
                            {
                                dashIndex = storedValue.LastIndexOf(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(3372));
                                if (dashIndex > 0)
                                {
                                    lastSegment = storedValue.Substring(dashIndex + 1);
                                    if (checksum.ToLower().Contains(lastSegment.ToLower()))
                                    {
                                        return storedValue;
                                    }
                                }
                            }
                            if (attempt == 0)
                            {
                                firstVariant = firstPart.TrimStart('0');
                            }
                            else if (attempt == 1)
                            {
                                // This assignment changes secondPart itself, not a copy, so it
                                // stays trimmed for the remaining stored values and for the
                                // fallback below.
                                secondPart = secondPart.TrimStart('0');
                                firstVariant = firstPart;
                            }
                            else if (attempt == 2)
                            {
                                firstVariant = firstPart.TrimStart('0');
                                secondPart = secondPart.TrimStart('0');
                            }
                        }
                    }
                }

                // When no stored value matches, a name is built from the trimmed parts in version
                // order, then the separator and the suffix. On 2003 the example gives P + "1" +
                // "2" + separator + "45".
                if (version == 2003)
                {
                    result = prefix + firstPart.TrimStart('0') + secondPart.TrimStart('0') + CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(3372) + suffix;
                }
                else
                {
                    result = prefix + secondPart.TrimStart('0') + firstPart.TrimStart('0') + CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(3372) + suffix;
                }
                return result;
            }
            catch
            {
                return result;
            }
        }
        #endregion

        #region Common_Functions
        /// <summary>
        /// Maps a version number and a type name (compared in lower case) to a table name. Only
        /// 2013 and 2010 give a name for the first two types, and only 2013 for the third. Any
        /// other combination returns an empty string. A null sTypeName throws, because there is no
        /// catch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetTableNameStarting(int vNo, string sTypeName)
        {
            string tableName = "";
            if (sTypeName.ToLower() == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(2648))
            {
                if (vNo == 2013)
                {
                    tableName = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14510);
                }
                else if (vNo == 2010)
                {
                    tableName = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14530);
                }
                else
                {
                    tableName = "";
                }
            }
            else if (sTypeName.ToLower() == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14452))
            {
                if (vNo == 2013)
                {
                    tableName = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14510);
                }
                else if (vNo == 2010)
                {
                    tableName = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14554);
                }
                else
                {
                    tableName = "";
                }
            }
            else if (sTypeName.ToLower() == CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(4346))
            {
                if (vNo == 2013)
                {
                    tableName = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14568);
                }
                else
                {
                    tableName = "";
                }
            }
            return tableName;
        }
        #endregion

        #region Getting Mailbox Forlder List
        /// <summary>
        /// For each mailbox already in AllMailBoxDetails, reads its folder table, named by a fixed
        /// prefix plus MailBoxID, with an empty prefix string. The try wraps the whole loop, so an
        /// exception stops every remaining mailbox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadMailboxFolders(bool IsPublicFolder)
        {
            try
            {
                String mailboxPreString = "";
                foreach (ExMailBoxDetailsClass exMailBox in AllMailBoxDetails)
                {
                    string mailboxId = exMailBox.MailBoxID.ToString();
                    // In 2013 rows MailBoxID holds the second field of the mailbox table (see
                    // ReadMailboxTable). An empty ID yields just the prefix as the table name.
                    string tableFolder = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14594) + mailboxId;
                    ReadMailboxFolders(tableFolder, mailboxPreString, mailboxId);
                }

            }
            catch
            {
            }
        }


        /// <summary>
        /// Scans every row of a folder table in sequential mode. It joins the selected columns with
        /// character code 8 and passes the split fields to AddFolderTreeEntry. Per-row failures are
        /// caught so that the scan continues, while a failure to open the table adds nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadFolderTable(JET_SESID session, JET_DBID dbBridgeHead, string tblName, string mailboxPreString, string mailboxId, List<Func<JET_SESID, JET_TABLEID, string>> selectColumns)
        {
            string separator = string.Empty;
            char[] separatorChars = { (char)8 };
            separator = new string(separatorChars);
            try
            {
                using (Table table = new Table(session, dbBridgeHead, tblName, OpenTableGrbit.ReadOnly))
                {
                    Api.JetSetTableSequential(session, table, SetTableSequentialGrbit.None);
                    Api.MoveBeforeFirst(session, table);

                    // The body runs once before the first TryMoveNext, while the cursor sits
                    // before the first row. A failure from the readers there is caught around
                    // JoinStrings, and the empty result is skipped.
                    do
                    {
                        try
                        {
                            IEnumerable<string> columnValues = selectColumns.Select(column => { return column(session, table); });
                            string Separetedresult = string.Empty;
                            try
                            {
                                Separetedresult = EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.JoinStrings(columnValues, separator);
                            }
                            catch (Exception ex) { ex.ToString(); }
                            if (!String.IsNullOrEmpty(Separetedresult))
                            {
                                // The 2013 fields are rearranged into the seven-slot layout of
                                // AddFolderTreeEntry. Field 0 becomes CLSTYPE, field 1
                                // FOLDER_NAME, field 2 ID and field 3 REFID and PID. STATUS, LEVEL
                                // and slot 4 stay empty. The prefix goes in as mboxid and the
                                // mailbox ID as foldername.
                                if (ExVersion == 2013)
                                {
                                    String[] arr = Separetedresult.Split(separatorChars, StringSplitOptions.None);
                                    if (arr.Length >= 3)
                                    {
                                        String[] arrayM13 = { "", "", arr[2], arr[3], "", arr[1], arr[0] };
                                        AddFolderTreeEntry(ref arrayM13, mailboxPreString, mailboxId);
                                    }

                                }
                                else
                                {
                                    // Other versions pass the split fields unchanged with an empty
                                    // foldername. Only arrays of 5, 6 or 7 fields produce an
                                    // entry.
                                    String[] arr = Separetedresult.Split(separatorChars, StringSplitOptions.None);
                                    if (arr.Length >= 5)
                                    {
                                        AddFolderTreeEntry(ref arr, mailboxPreString, "");
                                    }
                                }

                            }
                        }
                        catch
                        {
                        }
                    }
                    while (Api.TryMoveNext(session, table));
                    // Returns the cursor to normal mode once TryMoveNext finds no further row.
                    Api.JetResetTableSequential(session, table, ResetTableSequentialGrbit.None);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// True only for a non-empty string made entirely of '0' characters: "0000" gives true,
        /// while "00a0", "" and null give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsAllZeros(string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                for (int index = 0; index < value.Length; index++)
                {
                    char character = value[index];
                    if (character != '0')
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns one field array into an ExMailBoxFolderTreeClass. Slots 0–4 are STATUS, LEVEL, ID,
        /// REFID and PID, slot 5 is FOLDER_NAME and slot 6 is CLSTYPE, and ID, REFID and PID are
        /// prefixed with mboxid. Each added entry takes the current FolderSequenceNo, which then
        /// increments, so numbering runs on across all mailboxes and calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddFolderTreeEntry(ref string[] separrated, String mboxid, String foldername)
        {
            try
            {
                String mappedName = "";
                bool hasMappedName = false;
                if (separrated.Length >= 5)
                {
                    // An all-zero REFID field selects the mapped-name path. Such a row is skipped
                    // when its level differs from a fixed value and no foldername was given. It is
                    // also skipped when MappedFolderNames has entries but slot 5 is already
                    // filled.
                    if (IsAllZeros(separrated[3].Trim()))
                    {
                        if ((separrated[1] != CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(7422)) && (String.IsNullOrEmpty(foldername)))
                        {
                            return;
                        }
                        if (MappedFolderNames.Count == 0)
                        {
                            hasMappedName = false;
                        }
                        else
                        {
                            if (String.IsNullOrEmpty(foldername))
                            {
                                // With only five fields, reading slot 5 throws, and the catch
                                // drops the row whenever this branch is reached.
                                if (!String.IsNullOrEmpty(separrated[5].ToString()))
                                {
                                    return;
                                }
                                // The mapped name is looked up by the ID field when there is no
                                // foldername, and by foldername otherwise. If the lookup throws,
                                // or yields null so that ToString throws, the catch drops the row.
                                mappedName = MappedFolderNames[separrated[2]].ToString();
                                hasMappedName = true;
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(separrated[5].ToString()))
                                {
                                    return;
                                }
                                mappedName = MappedFolderNames[foldername].ToString();
                                hasMappedName = true;
                            }
                        }
                    }
                }

                if (!String.IsNullOrEmpty(mappedName))
                {
                    // A fixed substring is removed from the mapped name; slot 5 gets the same
                    // treatment below when it is used as the folder name.
                    mappedName = mappedName.Replace(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11544), "");
                }

                if (separrated.Length == 5)
                {
                    if (!hasMappedName)
                    {
                        ExMailBoxFolderTreeClass entry = new ExMailBoxFolderTreeClass();
                        entry.SEQEX_AUTONO = FolderSequenceNo;
                        entry.STATUS = separrated[0];
                        entry.LEVEL = separrated[1];
                        entry.ID = (mboxid + separrated[2]);
                        entry.REFID = (mboxid + separrated[3]);
                        entry.PID = (mboxid + separrated[4]);
                        entry.FOLDER_NAME = "";
                        entry.CLSTYPE = "";
                        // MailBoxID is a fixed value when NoMailboxes is set, and otherwise the
                        // foldername argument, which on the 2013 path is the mailbox ID.
                        if (NoMailboxes)
                        {
                            entry.MailBoxID = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14612);
                        }
                        else
                        {
                            entry.MailBoxID = foldername;
                        }
                        AllMailboxFolderTreeList.Add(entry);
                    }
                    else
                    {
                        ExMailBoxFolderTreeClass entry = new ExMailBoxFolderTreeClass();
                        entry.SEQEX_AUTONO = FolderSequenceNo;
                        entry.STATUS = separrated[0];
                        entry.LEVEL = separrated[1];
                        entry.ID = (mboxid + separrated[2]);
                        entry.REFID = (mboxid + separrated[3]);
                        entry.PID = (mboxid + separrated[4]);
                        entry.FOLDER_NAME = mappedName;
                        entry.CLSTYPE = "";
                        if (NoMailboxes)
                        {
                            entry.MailBoxID = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14612);
                        }
                        else
                        {
                            entry.MailBoxID = foldername;
                        }
                        AllMailboxFolderTreeList.Add(entry);
                    }
                    FolderSequenceNo++;
                }
                else if (separrated.Length == 6)
                {
                    if (!hasMappedName)
                    {
                        if (!String.IsNullOrEmpty(separrated[5]))
                        {
                            // The array is passed by ref, so this cleaned name also replaces slot
                            // 5 in the caller's array.
                            separrated[5] = separrated[5].Replace(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11544), "");
                        }
                        ExMailBoxFolderTreeClass entry = new ExMailBoxFolderTreeClass();
                        entry.SEQEX_AUTONO = FolderSequenceNo;
                        entry.STATUS = separrated[0];
                        entry.LEVEL = separrated[1];
                        entry.ID = (mboxid + separrated[2]);
                        entry.REFID = (mboxid + separrated[3]);
                        entry.PID = (mboxid + separrated[4]);
                        entry.FOLDER_NAME = (separrated[5]);
                        entry.CLSTYPE = "";
                        if (NoMailboxes)
                        {
                            entry.MailBoxID = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14612);
                        }
                        else
                        {
                            entry.MailBoxID = foldername;
                        }
                        AllMailboxFolderTreeList.Add(entry);
                    }
                    else
                    {
                        ExMailBoxFolderTreeClass entry = new ExMailBoxFolderTreeClass();
                        entry.SEQEX_AUTONO = FolderSequenceNo;
                        entry.STATUS = separrated[0];
                        entry.LEVEL = separrated[1];
                        entry.ID = (mboxid + separrated[2]);
                        entry.REFID = (mboxid + separrated[3]);
                        entry.PID = (mboxid + separrated[4]);
                        entry.FOLDER_NAME = mappedName;
                        entry.CLSTYPE = "";
                        if (NoMailboxes)
                        {
                            entry.MailBoxID = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14612);
                        }
                        else
                        {
                            entry.MailBoxID = foldername;
                        }
                        AllMailboxFolderTreeList.Add(entry);
                    }
                    FolderSequenceNo++;
                }
                else if (separrated.Length == 7)
                {
                    if (!hasMappedName)
                    {
                        if (!String.IsNullOrEmpty(separrated[5]))
                        {
                            separrated[5] = separrated[5].Replace(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11544), "");
                        }
                        ExMailBoxFolderTreeClass entry = new ExMailBoxFolderTreeClass();
                        entry.SEQEX_AUTONO = FolderSequenceNo;
                        entry.STATUS = separrated[0];
                        entry.LEVEL = separrated[1];
                        entry.ID = (mboxid + separrated[2]);
                        // For seven-field rows, 2013 takes PID from slot 3, the same value as
                        // REFID, since its rearranged array leaves slot 4 empty. Other versions
                        // use slot 4.
                        if (ExVersion == 2013)
                        {
                            entry.PID = (mboxid + separrated[3]);
                        }
                        else
                        {
                            entry.PID = (mboxid + separrated[4]);
                        }
                        entry.REFID = (mboxid + separrated[3]);
                        entry.FOLDER_NAME = (separrated[5]);
                        entry.CLSTYPE = (separrated[6]);
                        if (NoMailboxes)
                        {
                            entry.MailBoxID = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14612);
                        }
                        else
                        {
                            entry.MailBoxID = foldername;
                        }
                        AllMailboxFolderTreeList.Add(entry);
                    }
                    else
                    {
                        ExMailBoxFolderTreeClass entry = new ExMailBoxFolderTreeClass();
                        entry.SEQEX_AUTONO = FolderSequenceNo;
                        entry.STATUS = separrated[0];
                        entry.LEVEL = separrated[1];
                        entry.ID = (mboxid + separrated[2]);
                        entry.REFID = (mboxid + separrated[3]);
                        entry.PID = (mboxid + separrated[ExVersion == 2013 ? 3 : 4]);
                        entry.FOLDER_NAME = mappedName;
                        entry.CLSTYPE = (separrated[6]);
                        if (NoMailboxes)
                        {
                            entry.MailBoxID = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14612);
                        }
                        else
                        {
                            entry.MailBoxID = foldername;
                        }
                        AllMailboxFolderTreeList.Add(entry);
                    }
                    FolderSequenceNo++;
                }
            }
            catch
            {
            }
        }
        #endregion
        #region Reading Mailbox Tables
        /// <summary>
        /// Builds column readers for a mailbox's folder table through BuildColumnReaders and scans
        /// it only when at least one reader was created. It runs only for ExVersion 2013, and the
        /// extra outputs res and rescolumns are discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadMailboxFolders(String tblname, String Mailboxprestring, String mailboxid)
        {
            try
            {
                string[] columnNames = new string[0];
                if (ExVersion == 2013)
                {
                    columnNames = FolderColumns;
                    List<Func<JET_SESID, JET_TABLEID, string>> selectColumns = new List<Func<JET_SESID, JET_TABLEID, string>>();
                    JET_SESID session = this.EdbSession.JetSesid;
                    Object res = null;
                    Hashtable rescolumns = new Hashtable();
                    BuildColumnReaders(session, DatabaseId, tblname, columnNames, ref selectColumns, ref res, ref rescolumns, false);
                    if (selectColumns.Count > 0)
                    {
                        ReadFolderTable(session, DatabaseId, tblname, Mailboxprestring, mailboxid, selectColumns);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds readers for the mailbox table named by Recordcount and scans it into
        /// AllMailBoxDetails, for ExVersion 2013 only. Unlike ReadMailboxFolders, it calls
        /// ReadMailboxTable even when no reader was created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadMailboxDetails(string Recordcount)
        {
            try
            {
                string[] columnNames = new string[0];
                if (ExVersion == 2013)
                {
                    columnNames = MailboxColumns;
                    List<Func<JET_SESID, JET_TABLEID, string>> selectColumns = new List<Func<JET_SESID, JET_TABLEID, string>>();
                    JET_SESID session = SessionId;
                    Object res = null;
                    Hashtable rescolumns = new Hashtable();
                    BuildColumnReaders(session, DatabaseId, Recordcount, columnNames, ref selectColumns, ref res, ref rescolumns, false);
                    ReadMailboxTable(session, DatabaseId, Recordcount, selectColumns);
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Scans the mailbox table and adds one ExMailBoxDetailsClass per non-empty row. In 2013
        /// the fields are 0 for the name, 1 for the ID and 2 for the short name; other versions
        /// swap the first two. As in ReadFolderTable, the first pass runs before the cursor reaches
        /// a row, and failures there are caught.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadMailboxTable(JET_SESID session, JET_DBID dbBridgeHead, string tblName, List<Func<JET_SESID, JET_TABLEID, string>> selectColumns)
        {

            string str_recordonlytblStr = string.Empty;
            string messageCls = "";
            string displayNm = "";
            string shortNm = "";

            str_recordonlytblStr = CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14628);

            try
            {
                using (Table table = new Table(session, dbBridgeHead, tblName, OpenTableGrbit.ReadOnly))
                {
                    Api.JetSetTableSequential(session, table, SetTableSequentialGrbit.None);
                    Api.MoveBeforeFirst(session, table);

                    do
                    {
                        try
                        {
                            string[] arrStr = new string[6];
                            // These are reset on every row so that values from the previous row
                            // never leak into an entry when a field is missing.
                            displayNm = shortNm = messageCls = "";
                            IEnumerable<string> columnValues = selectColumns.Select(column => { return column(session, table); });
                            string rowText = string.Empty;
                            try
                            {
                                rowText = EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.JoinStrings(columnValues, str_recordonlytblStr);
                            }
                            catch
                            { }

                            if (!String.IsNullOrEmpty(rowText))
                            {
                                ExMailBoxDetailsClass exMailBoxDetailsClass = new ExMailBoxDetailsClass();
                                // Split with a char array cuts at each character of the separator,
                                // not at the whole string.
                                arrStr = rowText.Split(str_recordonlytblStr.ToCharArray());

                                if (ExVersion == 2013)
                                {
                                    #region M13 Record
                                    // A missing field throws here after the earlier fields were
                                    // set, and the entry is still added. With a single field, the
                                    // name keeps its raw text, not yet cleaned by Replace, and
                                    // MailBoxID stays empty.
                                    try
                                    {
                                        displayNm = arrStr[0].ToString();
                                        shortNm = arrStr[1].ToString();
                                        displayNm = displayNm.Replace(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6404), "");
                                        messageCls = arrStr[2].ToString();
                                    }
                                    catch
                                    {
                                    }

                                    #endregion

                                    exMailBoxDetailsClass.MailBoxID = shortNm;
                                    exMailBoxDetailsClass.MailBoxName = displayNm;
                                    exMailBoxDetailsClass.MailBoxShortName = messageCls;
                                    AllMailBoxDetails.Add(exMailBoxDetailsClass);
                                }
                                else
                                {
                                    #region M12 Record
                                    try
                                    {
                                        try
                                        {
                                            displayNm = arrStr[1].ToString();
                                            displayNm = displayNm.Replace(CWXPNxHTHutq9WfIFy.AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6404), "");
                                            shortNm = arrStr[0].ToString();
                                            messageCls = arrStr[2].ToString();
                                        }
                                        catch
                                        {
                                        }

                                        #endregion

                                        exMailBoxDetailsClass.MailBoxID = shortNm;
                                        exMailBoxDetailsClass.MailBoxName = displayNm;
                                        exMailBoxDetailsClass.MailBoxShortName = messageCls;
                                        AllMailBoxDetails.Add(exMailBoxDetailsClass);
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                            }
                        }
                        catch
                        {

                        }

                    }
                    while (Api.TryMoveNext(session, table));
                    Api.JetResetTableSequential(session, table, ResetTableSequentialGrbit.None);
                }
            }
            catch (Exception ex)
            {
            }
        }


        #endregion

        #region Common Functions
        /// <summary>
        /// Convert UTF-8 Byte[] to String
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string BytesToUtf8String(byte[] value)
        {
            // Returns null for null input. Encoding.UTF8 replaces invalid byte sequences with
            // U+FFFD instead of throwing, and the catch returns an empty string for any other
            // failure.
            try
            {
                if (value == null)
                {
                    return null;
                }
                else
                {
                    string text = Encoding.UTF8.GetString(value);
                    return text;
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Convert Unicode Byte[] to String
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string BytesToUnicodeString(byte[] value)
        {
            // Decodes as UTF-16 little-endian, and null input gives null. With an odd byte count,
            // the trailing byte decodes to a replacement character.
            if (value == null)
            {
                return null;
            }
            return Encoding.Unicode.GetString(value);
        }
        #endregion
        #endregion

    }

    #endregion
}
