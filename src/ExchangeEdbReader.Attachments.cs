/*
 * Reads message and attachment records out of an ESENT database through the
 * Microsoft.Isam.Esent.Interop API and turns them into ExMailHeaderClass and ExMessageAttachment
 * objects. getMsgStatus walks the message table from a seek key, joins each record's column
 * readers into one delimited buffer, picks header fields out of it and appends an
 * ExMailHeaderClass to AllMessageHeaderList. GetTotalAttComponentInfo later splits a header's
 * szATTSTAT into attachment keys and calls GetSingleAttachmentInfo2 for each key, which reads the
 * file name and binary data from the header's attachment table and writes the bytes under
 * AttachmentFolderPath. All reads share the class's SessionId and DatabaseId, and many failures
 * are caught and swallowed so one bad record does not stop the rest.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Microsoft.Isam.Esent;
using Microsoft.Isam.Esent.Interop;

using CWXPNxHTHutq9WfIFy;
using EvYPGk25uNodpfSiAI;

namespace MiroVik
{
    public partial class ExchangeEdbReader
    {
        #region _SUB
        /// <summary>
        /// Splits sServ on every occurrence of the separator sX by walking IndexOf forward from
        /// startIndex. With noEmpty true, pieces that are empty or whitespace-only are dropped;
        /// with noEmpty false every piece is kept, empty ones included. Example with sX ",": "a,,b"
        /// gives [a, b] when noEmpty is true and [a, "", b] when it is false. If anything throws,
        /// such as on a null sServ, the list is cleared and returned empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> GetSplitToken(string sServ, string sX, bool noEmpty)
        {
            List<string> ArrayList = new List<string>();

            try
            {
                int startIndex = 0;
                int idx = sServ.IndexOf(sX);
                while (idx > -1)
                {
                    // A separator that starts exactly where the current piece begins means an
                    // empty piece, as with a leading comma or the second comma in ",,"; with
                    // noEmpty it is stepped over without adding anything.
                    if (idx == startIndex && noEmpty)
                    {
                        startIndex += sX.Length;
                        idx = sServ.IndexOf(sX, startIndex);
                        // No further separator after the skipped one, so the loop ends and the
                        // remaining tail is handled below.
                        if (idx == -1)
                        {
                            break;
                        }
                        continue;
                    }
                    string item = sServ.Substring(startIndex, idx - startIndex);
                    if (!noEmpty)
                    {
                        if (item.Trim().Length >= 0)
                        {
                            ArrayList.Add(item);
                        }
                    }
                    else
                    {
                        if (item.Trim().Length > 0)
                        {
                            ArrayList.Add(item);
                        }
                    }
                    // Moves past the separator, so for "a,b" startIndex becomes 2 and the next
                    // search starts at "b".
                    startIndex = idx + sX.Length;
                    idx = sServ.IndexOf(sX, startIndex);
                }
                // Adds the text after the last separator. startIndex equals sServ.Length when the
                // string ends with sX, giving an empty tail that is kept only when noEmpty is
                // false.
                if (startIndex <= sServ.Length)
                {
                    string sEnd = sServ.Substring(startIndex, sServ.Length - startIndex);
                    if (!noEmpty)
                    {
                        if (sEnd.Trim().Length >= 0)
                        {
                            ArrayList.Add(sEnd);
                        }
                    }
                    else
                    {
                        if (sEnd.Trim().Length > 0)
                        {
                            ArrayList.Add(sEnd);
                        }
                    }
                }
                return ArrayList;
            }
            catch
            {
                if (ArrayList.Count > 0)
                {
                    ArrayList.Clear();
                }
            }
            return ArrayList;
        }

        /// <summary>
        /// Fills inlocalDBRecord.Attachment from its szATTSTAT string, whose first comma-separated
        /// token is the attachment count and whose next tokens are attachment keys. Example:
        /// "2,1A2B,html_x" gives count 2; "1A2B" is padded to "1A2B000000000000" and looked up,
        /// while "html_x" is skipped. The list is assigned only after the whole loop; a non-numeric
        /// count or fewer tokens than the count throws, shows the message in a MessageBox and
        /// leaves Attachment as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetTotalAttComponentInfo(string SEEKKEYBUF, ExMailHeaderClass inlocalDBRecord)
        {
            string MAILATT = string.Empty;
            List<string> ARRAYLIST = new List<string>();
            List<ExMessageAttachment> AttachmentList = new List<ExMessageAttachment>();

            ARRAYLIST = GetSplitToken(inlocalDBRecord.szATTSTAT, ",", true);

            try
            {
                int AttachCountTmp = Convert.ToInt32(ARRAYLIST[0]);
                StringBuilder sb = new System.Text.StringBuilder("");

                for (int i = 1; i <= AttachCountTmp; i++)
                {
                    // Keys containing "html_" in any letter case are not read as attachments and
                    // are left out of the list.
                    if (ARRAYLIST[i].ToString().ToLower().Contains("html_"))
                    {
                        continue;
                    }

                    // PadRight only lengthens: keys shorter than 16 characters get trailing '0'
                    // characters, longer keys pass unchanged.
                    string CurAttKey = ARRAYLIST[i].ToString().PadRight(16, '0');

                    ExMessageAttachment AccountAtt = GetSingleAttachmentInfo2(inlocalDBRecord.AttachmentTableName, CurAttKey, inlocalDBRecord);

                    AttachmentList.Add(AccountAtt);
                }

                inlocalDBRecord.Attachment = AttachmentList;

                MAILATT = sb.ToString();
                if (!string.IsNullOrEmpty(MAILATT))
                {
                    MAILATT = MAILATT.TrimEnd(',');
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

            ARRAYLIST.Clear();
        }


        /// <summary>
        /// Builds one ExMessageAttachment for the key AttKey in table FolderTableName: first the
        /// file name from the AttachmentNameColumns readers, then the data from the
        /// AttachmentDataColumns readers, which is saved to disk and whose path is recorded. Each
        /// stage has its own catch, so a failed name lookup still lets the data be saved and a
        /// failed save still returns the name; an outer failure returns the object with whatever
        /// fields were already set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ExMessageAttachment GetSingleAttachmentInfo2(string FolderTableName, string AttKey, ExMailHeaderClass BodyData)
        {
            ExMessageAttachment SingleAttachmentInfo = new ExMessageAttachment();

            try
            {
                List<Func<JET_SESID, JET_TABLEID, string>> Attach_BufferList = new List<Func<JET_SESID, JET_TABLEID, string>>();
                JET_SESID Attach_Instance = SessionId;
                object val = null;
                Hashtable _Hashtable = new Hashtable();

                // Attach_BufferList, val and _Hashtable are passed by ref to BuildColumnReaders,
                // and the same variables are passed again for the data columns below.
                BuildColumnReaders(Attach_Instance, DatabaseId,
                   FolderTableName, AttachmentNameColumns,
                   ref Attach_BufferList, ref val, ref _Hashtable, false);

                try
                {
                    SingleAttachmentInfo.FileName = GetAttachFileName(Attach_Instance, DatabaseId, FolderTableName, AttKey, Attach_BufferList, BodyData);
                }
                catch
                {

                }


                try
                {
                    BuildColumnReaders(Attach_Instance, DatabaseId,
                       FolderTableName, AttachmentDataColumns,
                       ref Attach_BufferList, ref val, ref _Hashtable, false);

                    // val, as left by the second BuildColumnReaders call, is cast to JET_COLUMNID
                    // inside GetAttachBinaryInfo to pick the column whose bytes are returned.
                    byte[] FileData = GetAttachBinaryInfo(Attach_Instance, DatabaseId, FolderTableName, AttKey, Attach_BufferList, ref val);

                    // Only the last path segment of the stored name is kept, so the file lands
                    // directly in the target folder.
                    string filename = GetLeafName(SingleAttachmentInfo.FileName);
                    // Each message gets its own folder named from szNo, e.g. szNo 5 gives
                    // AttachmentFolderPath + "ATT_5\", so same-named attachments of different
                    // messages do not overwrite each other. AttachmentFolderPath is concatenated
                    // directly, so it needs its own trailing separator.
                    string TargetFolderPath = AttachmentFolderPath + "ATT_" + BodyData.szNo + "\\";
                    try
                    {
                        System.IO.Directory.CreateDirectory(TargetFolderPath);
                    }
                    catch
                    {
                        // If the per-message folder cannot be created, the file goes straight into
                        // AttachmentFolderPath instead.
                        TargetFolderPath = AttachmentFolderPath;
                    }
                    TargetFolderPath = TargetFolderPath + filename;

                    try
                    {
                        _SaveFile(TargetFolderPath, FileData, BodyData.CodePageValue);
                    }
                    catch
                    {

                    }
                    
                    // Set even when _SaveFile failed, so FilePath alone does not show that the
                    // file exists.
                    SingleAttachmentInfo.FilePath = TargetFolderPath;

                }
                catch
                {
                
                }

                
            }
            catch
            {

            }


            return SingleAttachmentInfo;
        }

        /// <summary>
        /// Returns the text after the last '\' or '/', e.g. "docs\a.txt" gives "a.txt" and
        /// "x/y.pdf" gives "y.pdf"; a name with neither separator, and a null or empty name, comes
        /// back unchanged.
        /// </summary>
        private static string GetLeafName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            int idx = name.LastIndexOfAny(new char[] { '\\', '/' });
            return idx >= 0 ? name.Substring(idx + 1) : name;
        }

        /// <summary>
        /// Writes inData to outFile, creating the file or truncating an existing one.
        /// BinaryWriter's encoding only affects how characters and strings are written; a byte
        /// array goes out unchanged, so CodeName does not alter the file content. An empty or null
        /// outFile writes nothing, and any exception closes whatever streams were opened and is
        /// swallowed, which can leave an empty or partial file behind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _SaveFile(string outFile, byte[] inData, string CodeName)
        {
            try
            {
                if (!string.IsNullOrEmpty(outFile))
                {
                    FileStream mainFileStream = null;
                    BinaryWriter mainFileBinary = null;

                    try
                    {
                        mainFileStream = File.Open(outFile,
                            FileMode.Create,
                            FileAccess.Write,
                            FileShare.Write);

                        if (mainFileStream != null)
                        {
                            Encoding FromEncoding = GetHeaderEncoding(CodeName);
                            mainFileBinary = new BinaryWriter(mainFileStream, FromEncoding);

                            if (mainFileBinary != null)
                            {
                                mainFileBinary.Write(inData, 0, inData.Length);
                                // Closing the writer also closes the underlying stream, so the
                                // Close and Dispose on the stream that follow are harmless
                                // repeats.
                                mainFileBinary.Close();
                            }

                            mainFileStream.Close();
                            mainFileStream.Dispose();
                        }
                    }
                    catch
                    {
                        if (mainFileBinary != null)
                        {
                            mainFileBinary.Close();
                        }
                        if (mainFileStream != null)
                        {
                            mainFileStream.Close();
                            mainFileStream.Dispose();
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Seeks the record whose key equals keyName on the index named by
        /// AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12892) and returns the raw bytes of the column whose id
        /// arrives in colValue. Any failure, such as no matching record (Api.JetSeek throws then)
        /// or colValue not holding a JET_COLUMNID, returns a new 32-byte buffer of zeros instead,
        /// so the caller gets a placeholder rather than an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetAttachBinaryInfo(JET_SESID instance, JET_DBID dbid, string tableName, string keyName, List<Func<JET_SESID, JET_TABLEID, string>> callbackList, ref Object colValue)
        {
            byte[] retBYTE;

            byte[] keyBuffer = GetBytes(keyName);

            try
            {
                using (Table table = new Table(instance, dbid, tableName, OpenTableGrbit.ReadOnly))
                {
                    Api.JetSetCurrentIndex(instance, table, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12892));
                    // MakeKeyGrbit.NewKey starts a fresh key, so the key is just keyBuffer, and
                    // SeekEQ then needs an exact match.
                    Api.MakeKey(instance, table, keyBuffer, MakeKeyGrbit.NewKey);
                    Api.JetSeek(instance, table, SeekGrbit.SeekEQ);

                    callbackList.Select(c => c(instance, table));

                    try 
                    {
                        JET_COLUMNID columnid = (JET_COLUMNID)colValue;

                        retBYTE = Api.RetrieveColumn(instance, table, columnid);
                    }
                    catch
                    {
                        retBYTE = new byte[32];
                    }
                }
            }
            catch
            {
                retBYTE = new byte[32];
            }
            return retBYTE;
        }

        /// <summary>
        /// Seeks the same way as GetAttachBinaryInfo and returns the values of every reader in
        /// callbackList, in list order, joined with commas; with a single reader this is just that
        /// column's text. Returns an empty string when the table cannot be opened, the key is not
        /// found or a reader throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetAttachFileName(JET_SESID instance, JET_DBID dbid, string tableName, string keyName, List<Func<JET_SESID, JET_TABLEID, string>> callbackList, ExMailHeaderClass HeaderData)
        {
            string attachment_sep = ",";
            string filename = "";

            byte[] keyBuffer = GetBytes(keyName);

            try
            {
                using (Table table = new Table(instance, dbid, tableName, OpenTableGrbit.ReadOnly))
                {
                    Api.JetSetCurrentIndex(instance, table, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12892));
                    Api.MakeKey(instance, table, keyBuffer, MakeKeyGrbit.NewKey);
                    Api.JetSeek(instance, table, SeekGrbit.SeekEQ);

                    // The query is lazy: the readers only run inside JoinStrings below, which is
                    // why the join has to stay inside the using block while the table is still
                    // open and positioned.
                    var queryResults = from columnValue in callbackList select columnValue(instance, table);

                    try
                    {
                        filename = queryResults.JoinStrings(attachment_sep);
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception err)
            {
                err.ToString();
            }

            return filename;
        }

        /// <summary>
        /// Maps a charset description to one of six fixed strings by testing substrings in order;
        /// the first matching branch wins, and anything unmatched gets the value of the final else.
        /// Contains is case-sensitive, which is why each branch tests more than one spelling, as
        /// with "giip" and "GIIP". A null CharsetInfo throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string InterPreteFolderProperty(string CharsetInfo)
        {
            if (CharsetInfo.Contains("giip") || CharsetInfo.Contains("GIIP"))
            {
                return AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11924);
            }
            else if (CharsetInfo.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12988)) || CharsetInfo.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13014)))
            {
                return AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11892);
            }
            else if (CharsetInfo.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13040)) || CharsetInfo.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13066)))
            {
                return AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11944);
            }
            else if (CharsetInfo.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13092)) || CharsetInfo.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13112)) || CharsetInfo.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13132)) || CharsetInfo.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13166)))
            {
                return AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11910);
            }
            else if (CharsetInfo.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13200)) || CharsetInfo.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13232)))
            {
                return AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13264);
            }
            else
            {
                return AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11880);
            }
        }

        /// <summary>
        /// Reads the run of message records starting at key idno and adds a header for each usable
        /// one to AllMessageHeaderList. The cursor is placed with SeekGE on the index named by
        /// AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13310) and moved with TryMoveNext until the table ends,
        /// StopReading is set or a record's INDEX_FKMAILBOX field no longer equals idno.
        /// MessageNumber restarts at 0 on every call and counts only headers actually added; it
        /// becomes szNo, which GetSingleAttachmentInfo2 later uses in the attachment folder name.
        /// Nothing is read when callbackList is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getMsgStatus(string inTableName, string idno, List<Func<JET_SESID, JET_TABLEID, string>> callbackList, string mailFilePath, Int64 i, string bodyTableName, string attachmentTableName, string mailBoxID, string mainDBPath, ref Hashtable folderTable, string FolderNames, string folderPath, string folderKey, ExMailBoxFolderTreeClass smmfinstance)
        {
            // All reader results are joined with this separator and split back on it, so
            // arrBuffer[k] is the k-th reader's value; this holds only while no column value
            // contains the separator itself.
            string s_BufferSeperator = "!kjihjkhfdkjfdkhd!";

            JET_SESID MessageInstance = SessionId;
            JET_DBID MessageDB = DatabaseId;

            MessageNumber = 0;
            bool IsOpenSequential = false;

            if (callbackList.Count > 0)
            {

                using (Table table = new Table(MessageInstance, MessageDB, inTableName, OpenTableGrbit.ReadOnly))
                {
                    // Marks the table for a sequential scan before the walk;
                    // JetResetTableSequential after the loop undoes it.
                    Api.JetSetTableSequential(MessageInstance, table, SetTableSequentialGrbit.None);
                    IsOpenSequential = true;

                    byte[] keyBuffer = GetBytes(idno);
                    Api.JetSetCurrentIndex(MessageInstance, table, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13310));
                    Api.MakeKey(MessageInstance, table, keyBuffer, MakeKeyGrbit.NewKey);
                    // SeekGE lands on the first record whose key is at or after idno; if there is
                    // none, Api.JetSeek throws, the exception leaves this method, and the using
                    // block still closes the table.
                    Api.JetSeek(MessageInstance, table, SeekGrbit.SeekGE);

                    // A do-while, so the record found by the seek is processed before the first
                    // TryMoveNext.
                    do
                    {
                        i++;

                        // Checked once per record, so setting StopReading elsewhere ends a long
                        // scan between records.
                        if (StopReading)
                        {
                            break;
                        }

                        try
                        {

                            var queryResults = from columnValue in callbackList select columnValue(MessageInstance, table);

                            string sBuffer = string.Empty;

                            try
                            {
                                sBuffer = queryResults.JoinStrings(s_BufferSeperator);
                            }
                            catch (Exception err2)
                            {
                                err2.ToString();
                            }

                            // The joined string is empty when JoinStrings throws or every reader
                            // gave empty text, and such a record is skipped.
                            if (!string.IsNullOrEmpty(sBuffer))
                            {
                                string[] arrBuffer = sBuffer.Split(new string[] { s_BufferSeperator }, StringSplitOptions.None);

                                int INDEX_FKMAILBOX = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13340));
                                // Records come in index order, so the walk stops at the first
                                // record whose field differs from idno; when that column's index
                                // is -1 the check is skipped and the walk runs to the end of the
                                // table.
                                if (INDEX_FKMAILBOX != -1 && arrBuffer[INDEX_FKMAILBOX] != idno)
                                {
                                    break;
                                }
                                // Column positions are looked up by name on every record. Only
                                // INDEX_FKMAILBOX is tested for -1; an unusable index for another
                                // column throws when arrBuffer is read, and the per-record catch
                                // then skips that record.
                                int INDEX_ATTSTAT = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13360));
                                int INDEX_FDATETIME = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13392));
                                int INDEX_FDATETIMEUNKNOWN = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13420));
                                int INDEX_FDATETIMESENT = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13446));
                                GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13340));
                                int INDEX_KMAIL_PRIORITY = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13466));
                                int INDEX_KMAIL_READ = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13490));
                                int INDEX_FTYPE = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13506));
                                int INDEX_SEEK_KEY = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13534));
                                int INDEX_BODY = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13572));
                                int INDEX_KMAIL_ACCOUNT = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12734));
                                GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13614));
                                int INDEX_KMAIL_SIZE = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13644));
                                int INDEX_ATTACHNAME = GetIndexBeforeSetBufferList(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13656));

                                string Cur_AttStat = string.Empty;
                                // When ATTSTAT differs from the value of
                                // AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13688), the status is rebuilt from
                                // the attachment-name column by GetAttachmentStatus; otherwise the
                                // stored value is kept. The result becomes szATTSTAT, which
                                // GetTotalAttComponentInfo later parses.
                                if (arrBuffer[INDEX_ATTSTAT] != AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13688))
                                {
                                    Cur_AttStat = GetAttachmentStatus(arrBuffer[INDEX_ATTACHNAME]);
                                }
                                else
                                {
                                    Cur_AttStat = arrBuffer[INDEX_ATTSTAT];
                                }

                                string _Cur_Type = arrBuffer[INDEX_FTYPE];
                                string _Cur_Body = arrBuffer[INDEX_BODY];
                                // The type column picks the body source: one type takes its text
                                // from the account column, every other type from the body column.
                                if (_Cur_Type.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13702)))
                                {
                                    _Cur_Body = arrBuffer[INDEX_KMAIL_ACCOUNT];
                                }
                                else if (_Cur_Type.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13722)))
                                {
                                    _Cur_Body = arrBuffer[INDEX_BODY];
                                }
                                else if (_Cur_Type.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13736)))
                                {
                                    _Cur_Body = arrBuffer[INDEX_BODY];
                                }
                                else
                                {
                                    _Cur_Body = arrBuffer[INDEX_BODY];
                                }
                                // The first replacement removes one marker string and the second
                                // turns another into CRLF; the split then drops empty entries, so
                                // _Cur_BodyPlain holds only non-empty lines.
                                _Cur_Body = _Cur_Body.Replace(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6404), "");
                                _Cur_Body = _Cur_Body.Replace(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(1968), "\r\n");

                                string[] _Cur_BodyPlain = _Cur_Body.Split(new string[] { AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(636) }, StringSplitOptions.RemoveEmptyEntries);

                                string Cur_From = "";
                                string Cur_Subject = "";
                                string Cur_To = "";
                                string Cur_Header1 = "";
                                string Cur_Header2 = "";
                                string Cur_Header3 = "";

                                // Sender and subject come from the account column: for one type
                                // both are pulled by ExtractFromOrSubject with two different keys,
                                // otherwise by ExtractFrom and ExtractSubject, each into a freshly
                                // emptied buffer.
                                if (_Cur_Type.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13764)))
                                {
                                    string PersonCur = arrBuffer[INDEX_KMAIL_ACCOUNT];
                                    ExtractFromOrSubject(ref Cur_From, PersonCur, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13782));
                                    ExtractFromOrSubject(ref Cur_Subject, PersonCur, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13794));
                                }
                                else
                                {
                                    string PersonCur = arrBuffer[INDEX_KMAIL_ACCOUNT];
                                    string PersonBuffer = "";
                                    ExtractFrom(ref PersonBuffer, PersonCur);
                                    Cur_From = PersonBuffer;
                                    PersonBuffer = "";
                                    ExtractSubject(ref PersonBuffer, PersonCur);
                                    Cur_Subject = PersonBuffer;
                                }

                                // For this type, a sender still empty after the account parsing
                                // falls back to FBbqG4tIjh applied to the body.
                                if (_Cur_Type.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13736)) && Cur_From == "")
                                {
                                    Cur_From = FBbqG4tIjh(_Cur_Body, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13812));
                                }

                                // When the body contains the marker, each line is scanned for
                                // header labels; each of the six fields is set only while still
                                // empty, so the first match wins and values already taken from the
                                // account column are never overwritten.
                                if (_Cur_Body.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13882)))
                                {
                                    foreach (string b in _Cur_BodyPlain)
                                    {
                                        if (b.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13912)) && Cur_From == "")
                                        {
                                            Cur_From = getSplitterInfoEx(b, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13912), "").Trim();
                                        }

                                        if (b.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13926)) && Cur_To == "")
                                        {
                                            Cur_To = getSplitterInfoEx(b, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13926), "").Trim();
                                        }

                                        if (b.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13936)) && Cur_Header1 == "")
                                        {
                                            Cur_Header1 = getSplitterInfoEx(b, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13936), "").Trim();
                                        }

                                        if (b.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13946)) && Cur_Header2 == "")
                                        {
                                            Cur_Header2 = getSplitterInfoEx(b, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13946), "").Trim();
                                        }

                                        if (b.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13958)) && Cur_Subject == "")
                                        {
                                            Cur_Subject = getSplitterInfoEx(b, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13958), "").Trim();
                                        }

                                        if (b.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13978)) && Cur_Header3 == "")
                                        {
                                            Cur_Header3 = getSplitterInfoEx(b, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13978), "").Trim();
                                        }
                                    }

                                }

                                // A record becomes a header only if it has a sender or a subject;
                                // otherwise it is dropped without using up a MessageNumber.
                                if (!string.IsNullOrEmpty(Cur_From) || !string.IsNullOrEmpty(Cur_Subject))
                                {
                                    ExMailHeaderClass MailHeader = new ExMailHeaderClass();
                                    MailHeader.szNo = MessageNumber;
                                    MailHeader.szATTSTAT = Cur_AttStat;
                                    MailHeader.szMAILSIZE = arrBuffer[INDEX_KMAIL_SIZE].ToString();
                                    MailHeader.szSEEKKEY = arrBuffer[INDEX_SEEK_KEY];
                                    MailHeader.szDOMAINMAIL = string.Empty;
                                    MailHeader.szTYPE = arrBuffer[INDEX_FTYPE];
                                    MailHeader.szREPLY = AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12056);
                                    MailHeader.szFrom = Cur_From;
                                    MailHeader.szFROMDISP = AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12056);
                                    MailHeader.szSubject = Cur_Subject;
                                    // IsOpenSequential is always true here, because it is set
                                    // right after the table is opened.
                                    MailHeader.szDTSENT = GetDateString(arrBuffer[INDEX_FDATETIMESENT], IsOpenSequential);
                                    MailHeader.szDTUNKNOWN = GetDateString(arrBuffer[INDEX_FDATETIMEUNKNOWN], IsOpenSequential);
                                    MailHeader.szDate = GetDateString(arrBuffer[INDEX_FDATETIME], IsOpenSequential);
                                    MailHeader.szTO = Cur_To;
                                    MailHeader.szCHARSET = CharSetInfo;
                                    MailHeader.szMailBoxID = mailBoxID;
                                    MailHeader.szSELFLDID = idno;
                                    MailHeader.szNODENAME = string.Empty;
                                    MailHeader.szPRIORITY = arrBuffer[INDEX_KMAIL_PRIORITY];
                                    MailHeader.szUNREAD = arrBuffer[INDEX_KMAIL_READ];

                                    // Incremented after szNo is assigned, so the first header of a
                                    // call gets 0, the second 1, and so on.
                                    MessageNumber++;

                                    if (MailHeader != null)
                                    {
                                        // The table names travel with the header so later reads
                                        // know which tables to seek, e.g. GetTotalAttComponentInfo
                                        // passes AttachmentTableName on to
                                        // GetSingleAttachmentInfo2.
                                        MailHeader.BodyTableName = bodyTableName;
                                        MailHeader.AttachmentTableName = attachmentTableName;

                                        AllMessageHeaderList.Add(MailHeader);
                                    }
                                }
                            }
                        }
                        catch
                        {

                        }
                    } while (Api.TryMoveNext(MessageInstance, table));

                    Api.JetResetTableSequential(MessageInstance, table, ResetTableSequentialGrbit.None);
                }
            }
        }

        #endregion
    }
}
