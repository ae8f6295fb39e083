/*
 * Reads an ESENT database through Microsoft.Isam.Esent.Interop and turns its contents into
 * in-memory lists and per-message details, with small file helpers alongside. GetTableFields fills
 * AllTableList with the table names stored in MailboxTable and then with each table's column
 * names. InitializeDatabase picks ExVersion from PageSize and a "System:" entry in TableNames, and
 * goes on to LoadMailBoxes only for the 2013 layout. For a folder, LoadMailsToDataTable and
 * StoreMailToDataTable resolve the body and attachment table names and hand them to
 * ReadFolderMessages, while ExtractMessageData sends one message to body or contact readers by its
 * record type. Almost every method swallows exceptions, so failures show up as empty or unchanged
 * results rather than errors.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using Microsoft.Isam.Esent.Interop;
using System.Management;
using Aspose.Email;
using System.Runtime.CompilerServices;
using System.Management.Automation;
using EvYPGk25uNodpfSiAI;
using CWXPNxHTHutq9WfIFy;

namespace MiroVik
{
    public partial class ExchangeEdbReader
    {
        #region ::' FUNCTIONS '::

        #region 'private Functions'
        
        /// <summary>
        /// Opens the database, then fills column names for the tables in AllTableList. When the
        /// list already has entries, only their column lists are refreshed and the method returns;
        /// when it is empty, the table names are first read from the rows of MailboxTable. Passing
        /// true for SkipColumnNameGet opens the database and does nothing else. Any exception,
        /// including one from OpenDatabase, is swallowed, so callers must check AllTableList rather
        /// than rely on an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetTableFields(JET_SESID session, JET_DBID DBID, bool SkipColumnNameGet)
        {
            string TableName;
            try
            {
                //Get all The Column Name.....................
                OpenDatabase(session, DBID);
                if (SkipColumnNameGet == false)
                {
                    if (AllTableList.Count > 0)
                    {
                        foreach (var Row in AllTableList)
                        {
                            TableName = Row.TableName;
                            List<ExMailBoxTableColumnList> columnNameList = new List<ExMailBoxTableColumnList>();
                            try
                            {
                                // A table whose columns cannot be read keeps its previous
                                // ColumnNameList, because the assignment below is skipped when
                                // GetTableColumns throws.
                                foreach (ColumnInfo col in Api.GetTableColumns(session, DBID, TableName))
                                {
                                    columnNameList.Add(new ExMailBoxTableColumnList() { ColumnName = col.Name });
                                }
                                Row.ColumnNameList = columnNameList;
                            }
                            catch (Exception ex)
                            {
                            }

                        }
                        return;
                    }
                    // isSys makes sure the synthetic "System:" entry is added at most once,
                    // however many rows start with that prefix.
                    bool isSys = false;
                    // Only the first MailboxTable column whose name matches the string from
                    // HUM54uAlwl(11630) is used; the break at the end of that branch stops the
                    // search.
                    foreach (ColumnInfo col in Api.GetTableColumns(session, DBID, "MailboxTable"))
                    {
                        var columnReaders = new List<Func<JET_SESID, JET_TABLEID, string>>();
                        var columnid = col.Columnid;
                        if (col.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11630))
                        {
                            // The column's code page decides the decoding: Unicode columns are
                            // read as UTF-16 and all others as ASCII.
                            var encoding = col.Cp == JET_CP.Unicode ? Encoding.Unicode : Encoding.ASCII;
                            columnReaders.Add((sesid, tableid) => Api.RetrieveColumnAsString(sesid, tableid, columnid, encoding));
                            try
                            {
                                // The table is opened read-only and scanned sequentially; the
                                // using block closes it even when the scan throws.
                                using (var table = new Table(session, DBID, "MailboxTable", OpenTableGrbit.ReadOnly))
                                {
                                    Api.JetSetTableSequential(session, table, SetTableSequentialGrbit.None);
                                    Api.MoveBeforeFirst(session, table);
                                    do
                                    {
                                        // A failing row is skipped by this inner catch, so the
                                        // rest of the scan continues.
                                        try
                                        {
                                            var query = columnReaders.Select(reader => reader(session, table));
                                            var rec = new ExMailBoxTableList();
                                            var name = BTXbbvcmiB49KPtren.JoinStrings(query, @"TableName");
                                            if (!string.IsNullOrEmpty(name))
                                            {
                                                var name1 = string.Empty;
                                                // Find the first colon
                                                int iFirst = name.IndexOf(":");
                                                // iFirst must be above zero: a name with no colon,
                                                // or one starting with a colon, leaves name1 empty
                                                // and never triggers the System entry.
                                                if (iFirst > 0)
                                                {
                                                    name1 = name.Substring(0, iFirst);
                                                }

                                                // Example: the first row named "System:xyz" gives
                                                // name1 "System", so a bare "System:" entry is added
                                                // just before it; later system rows add only
                                                // themselves. The comparison ignores case through
                                                // ToLower.
                                                if (!string.IsNullOrEmpty(name1) && name1.ToLower() == "system" && !isSys)
                                                {
                                                    isSys = true;
                                                    var name2 = "System:";
                                                    AllTableList.Add(new ExMailBoxTableList() { TableName = name2 });
                                                }
                                                rec.TableName = name;
                                                AllTableList.Add(rec);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }

                                    } while (Api.TryMoveNext(session, table));
                                    // Sequential mode is reset once the scan ends, before the
                                    // column lookups below run against the same session.
                                    Api.JetResetTableSequential(session, table, ResetTableSequentialGrbit.None);
                                    // This second pass covers every collected entry, including the
                                    // synthetic "System:" one; a table whose columns cannot be
                                    // read gets no ColumnNameList.
                                    foreach (var Rows in AllTableList)
                                    {
                                        TableName = Rows.TableName;
                                        List<ExMailBoxTableColumnList> columnNameList = new List<ExMailBoxTableColumnList>();
                                        StringBuilder columns = new StringBuilder();
                                        try
                                        {
                                            foreach (ColumnInfo col1 in Api.GetTableColumns(session, DBID, TableName))
                                            {
                                                columnNameList.Add(new ExMailBoxTableColumnList() { ColumnName = col1.Name });
                                            }
                                            Rows.ColumnNameList = columnNameList;
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Deletes the file only when the path is non-empty and the file exists; any I/O or
        /// permission error is ignored, so the file may still exist afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DeleteFile(string filePath)
        {
            try
            {
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch { }
        }

        /// <summary>
        /// Moves a file, replacing the destination. It also returns true when either path is empty
        /// or the source is missing and nothing moves; false comes only from an exception, such as
        /// File.Move throwing because DeleteFile could not remove the destination.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool MoveFile(string sourcePath, string destinationPath)
        {
            try
            {
                if (!string.IsNullOrEmpty(sourcePath) && !string.IsNullOrEmpty(destinationPath))
                {
                    if (File.Exists(destinationPath))
                    {
                        DeleteFile(destinationPath);
                    }
                    if (File.Exists(sourcePath))
                    {
                        File.Move(sourcePath, destinationPath);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the file's content by deleting it first and then writing the text; a failure in
        /// either step is ignored and gives the caller no signal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteTextFile(string filePath, string text)
        {
            try
            {
                DeleteFile(filePath);
                File.WriteAllText(filePath, text);
            }
            catch { }
        }

        /// <summary>
        /// Returns the whole file as a string, or an empty string when the file is missing or
        /// cannot be read, so callers cannot tell an empty file from a failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ReadTextFile(string filePath)
        {
            string text = "";
            try
            {
                if (File.Exists(filePath))
                {
                    text = File.ReadAllText(filePath);
                }
            }
            catch { }
            return text;
        }

        /// <summary>
        /// Returns the text before the last occurrence of the separator from HUM54uAlwl(11544). If
        /// the separator is absent or found only at index 0, or the text is null or empty, the
        /// result is empty; when the last separator sits at index 5, the first five characters come
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetTextBeforeLastSeparator(string text)
        {
            try
            {
                if (!string.IsNullOrEmpty(text))
                {
                    int sAt = text.LastIndexOf(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11544));
                    if (sAt > 0)
                    {
                        return text.Substring(0, sAt);
                    }
                }
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Converts a string of two-character codes into bytes by looking up each pair in a table
        /// keyed by the 256 byte values, formatted with the format string from HUM54uAlwl(11648).
        /// Pairs must match that formatting exactly. An unknown pair throws KeyNotFoundException
        /// and an odd-length input throws from Substring, and neither is caught here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] HexStringToBytes(string hexText, int length)
        {
            Dictionary<string, byte> hexTable = new Dictionary<string, byte>();
            for (int i = 0; i <= 255; i++)
            {
                hexTable.Add(i.ToString(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11648)), (byte)i);
            }
            List<byte> bytes = new List<byte>();
            for (int pos = 0; pos < hexText.Length; pos += 2)
            {
                bytes.Add(hexTable[hexText.Substring(pos, 2)]);
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Writes the first length decoded bytes at the start of the file, creating the file if
        /// needed, and reports the outcome through success. The file is opened with OpenOrCreate
        /// and is not truncated, so bytes beyond the written range stay as they were.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteBytesToFile(string filePath, string hexText, int repeatFirstByte, int length, ref bool success)
        {
            try
            {
                success = true;
                byte[] allBytes = HexStringToBytes(hexText, length);
                // Array.Copy throws when the decoded data is shorter than length; the catch then
                // sets success to false before anything is written.
                byte[] data = new byte[length];
                Array.Copy(allBytes, data, length);
                FileStream stream = File.Open(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                if (stream != null)
                {
                    BinaryWriter writer = new BinaryWriter(stream);
                    if (writer != null)
                    {
                        writer.Seek(0, SeekOrigin.Begin);
                        byte firstByte = 0;
                        for (int i = 0; i < data.Length; i++)
                        {
                            // With repeatFirstByte equal to 1, the first byte is remembered and
                            // written again after the data: length 3 with bytes 0A 0B 0C writes 0A
                            // 0B 0C 0A. With length 0, a single zero byte is written instead.
                            if (i == 0 && repeatFirstByte == 1)
                            {
                                firstByte = data[i];
                            }
                            writer.Write(data[i]);
                        }
                        if (repeatFirstByte == 1)
                        {
                            writer.Write(firstByte);
                        }
                        writer.Close();
                    }
                    stream.Close();
                    stream.Dispose();
                }
            }
            catch (Exception)
            {
                // success starts true and is cleared only here, so any failure while decoding,
                // opening or writing leaves it false.
                success = false;
            }
        }

        /// <summary>
        /// Decides the database version and loads the mailboxes only for the 2013 layout. It does
        /// nothing when IsDatabaseReady returns false. It stops after a message box for any other
        /// version, and after a progress message when AllMailBoxDetails is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeDatabase()
        {
            if (!IsDatabaseReady())
            {
                return;
            }
            NoMailboxes = false;
            ReadOrganizationDetails();
            // 2003 is the default; only a 32768-byte page size leads to 2010 or 2013.
            ExVersion = 2003;
            if (PageSize == 32768)
            {
                // A "System:" entry in TableNames whose value reads "System:" marks the 2013
                // layout; without it, the 32768-byte page means 2010.
                if (TableNames != null && TableNames["System:"] != null && TableNames["System:"].ToString() == "System:")
                {
                    IsExchange2013 = true;
                    IsExchange2010 = false;
                    ExVersion = 2013;
                }
                else
                {
                    IsExchange2010 = true;
                    IsExchange2013 = false;
                    ExVersion = 2010;
                }
            }
            if (!IsExchange2013)
            {
                MessageBox.Show(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11656));
                return;
            }
            ShowStatus(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11796));
            // NoMailboxes was cleared above, so it is true only when a 2013 database holds no
            // mailbox details.
            if (AllMailBoxDetails.Count == 0)
            {
                NoMailboxes = true;
                ShowProgress(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11814), ":", "");
                return;
            }
            LoadMailBoxes(Em0t5xYSZh);
        }

        /// <summary>
        /// Loads one folder's messages, but only when ExVersion is 2013; for other versions it does
        /// nothing. The table name found with the "ColumnId" prefix is passed on as the base for
        /// the body table lookup, and errors are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadMailsToDataTable(ExMailBoxFolderTreeClass tempFolder)
        {
            try
            {
                if (ExVersion == 2013)
                {
                    var Version = 2013;
                    //Get All Table Name
                    var tbName = GetTableNameStarting(Version, "ColumnId");
                    StoreMailToDataTable(Version, tbName, tempFolder);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Resolves the body and attachment table names for one folder and passes them to
        /// ReadFolderMessages. The top parent and hierarchy values are passed as empty strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StoreMailToDataTable(int nTableVersion, string sRandomTableName, ExMailBoxFolderTreeClass rFolderDetail)
        {
            try
            {
                var tableName = rFolderDetail.ID.ToString();
                string sTopParentFID = string.Empty;
                string sFolderHierachy = string.Empty;
                // If SEQEX_AUTONO cannot be converted to an int, the exception lands in the outer
                // catch and no messages are read for the folder.
                Convert.ToInt32(rFolderDetail.SEQEX_AUTONO);
                string sNID = rFolderDetail.ID.ToString();
                string sContainerClass = rFolderDetail.CLSTYPE.ToString().ToLower();
                // An empty container class falls back to the lowercased folder name.
                if (string.IsNullOrEmpty(sContainerClass))
                {
                    sContainerClass = rFolderDetail.FOLDER_NAME.ToString().ToLower();
                }
                // For versions other than 2013, identifiers longer than 16 characters lose their
                // first three characters, so a 19-character ID becomes 16 characters.
                if (nTableVersion != 2013)
                {
                    if (sNID.Length > 16)
                        sNID = sNID.Substring(3);
                    if (tableName.Length > 16)
                        tableName = tableName.Substring(3);
                }
                if (nTableVersion == 2013)
                {
                    // The lowercased mailbox ID is combined with each base table name to find that
                    // mailbox's body and attachment tables.
                    var mbNumFolderID = rFolderDetail.MailBoxID.ToString().ToLower();
                    //Getting Table Name To Read Data
                    var sBodyTableName = GetTableName(mbNumFolderID, nTableVersion, sRandomTableName);
                    var sAttachmentTableName = GetTableNameStarting(nTableVersion, "\x00013704");

                    ReadFolderMessages(sBodyTableName, sNID, nTableVersion.ToString(), 0, sBodyTableName, GetTableName(mbNumFolderID, nTableVersion, sAttachmentTableName), mbNumFolderID, sTopParentFID, sFolderHierachy, "", "", rFolderDetail);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fills messageHeader with the details of one message. It resets two working fields, looks
        /// up contact columns by the seek key, optionally checks attachments, and then picks body
        /// or contact processing from the record type. All errors are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExtractMessageData(string sSeekKey, string sBodyTableName, string sAttachmentTable, string sAttStat, string sMBNum, ExMailHeaderClass messageHeader)
        {
            try
            {
                //Get MessageID
                if (sSeekKey.Contains("-"))
                {
                    // A key with a hyphen is split on it and its second part parsed as a 64-bit
                    // number; a missing or non-numeric part leaves 0, because the parse failure is
                    // caught.
                    var seek = Regex.Split(sSeekKey, "-", RegexOptions.Singleline);
                    var sGetLowID = 0L;
                    try
                    {
                        sGetLowID = Convert.ToInt64(seek[1]);
                    }
                    catch { }
                    BitConverter.GetBytes(sGetLowID);
                }
                else
                {
                    Encoding.Unicode.GetBytes(sSeekKey);
                }
                WRutNIsvMg = "";
                bGIteQ6u0W = "";

                var tempArr = new Hashtable();
                var recordType = RemoveUnits(messageHeader.szTYPE);
                GetContactDetails(sSeekKey, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11846), messageHeader);
                // Attachments are checked unless sAttStat is "no" in any letter case, or is empty.
                if (sAttStat.ToLower().ToString() != "no")
                {
                    if (!string.IsNullOrEmpty(sAttStat))
                        CheckForMailAttachStatus(sSeekKey, messageHeader);
                }
                // Three record types get no further processing. Of the rest, one type reads the
                // body and another reads contact data; any other type stops after the lookups
                // above.
                if (recordType != AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11880) &&
                    recordType != AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11892) &&
                    recordType != AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11910))
                {
                    if (recordType == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11924))
                    {
                        GetEmailBodyDetails(sSeekKey, sBodyTableName, messageHeader.szDTSENT, messageHeader.szDate, ref tempArr, messageHeader);
                    }
                    else if (recordType == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11944))
                    {
                        GetContactDetails(sSeekKey, AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11964), messageHeader);
                        // ContactData is set only when the second lookup filled coulmnArrayList,
                        // so for other messages it keeps its earlier value.
                        if (messageHeader.coulmnArrayList != null)
                        {
                            ProcessContactDetails(messageHeader.coulmnArrayList, ref tempArr, messageHeader);
                            messageHeader.ContactData = tempArr;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Turns the text of a contact column into a list of values for FillContactDetails. The
        /// second column is used when there are at least two, otherwise the first; an empty list
        /// throws, and the catch then skips filling altogether.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessContactDetails(List<HashGeyTable> columnList, ref Hashtable contactTable, ExMailHeaderClass messageHeader)
        {
            string sValue = string.Empty;
            try
            {
                string sSubject = messageHeader.szSubject;
                if (columnList.Count >= 2)
                {
                    sValue = columnList[1].value;
                }
                else
                {
                    sValue = columnList[0].value;
                }
                // The StringBuilder is given twice the text length as capacity before the
                // HUM54uAlwl(6404) token is removed.
                sValue = ReplaceText(new StringBuilder(sValue, sValue.Length * 2), AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(6404), "");
                // The split drops empty entries, so lineNo counts only non-empty lines.
                string[] lineArray = sValue.Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries);
                List<string> lines = new List<string>(lineArray);
                List<string> values = new List<string>();
                int lineNo = 0;
                foreach (string line in lines.ToArray())
                {
                    lineNo++;
                    string sLine = line;
                    string sItem = string.Empty;
                    // Lines containing any of three marker strings are skipped, but they still
                    // count toward lineNo.
                    if (!sLine.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11984)) &&
                        !sLine.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(11994)) &&
                        !sLine.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12004)))
                    {
                        // A line is dropped here only when it contains both strings; either one
                        // alone is not enough.
                        if (!sLine.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(874)) || !sLine.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(900)))
                        {
                            // The first non-empty line is never used as a value.
                            if (lineNo != 1)
                            {
                                string[] items = sLine.Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string item in items)
                                {
                                    // Each candidate is stripped of trailing tokens and spaces,
                                    // then of trailing H and Q letters, then cut at the first Q
                                    // past index 3: "ABCDQxyz" becomes "ABCD". The first result
                                    // longer than two characters ends the loop; otherwise the last
                                    // item's result is kept.
                                    sItem = item;
                                    RemoveLastCharacter(ref sItem, RemovableTokens, "", "NET");
                                    sItem = sItem.Trim();
                                    sItem = sItem.TrimEnd(new char[] { 'H', 'Q' });
                                    int qAt = sItem.IndexOf('Q');
                                    if (qAt > 3)
                                    {
                                        sItem = sItem.Substring(0, qAt);
                                    }
                                    if (sItem.Length > 2)
                                    {
                                        break;
                                    }
                                }

                                bool isNumberItem = false;
                                // A value whose text before the separator is a number once dots
                                // are trimmed counts as a numbered line and is not collected: the
                                // prefix "3." trims to "3" and is dropped.
                                int sepAt = sItem.IndexOf(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(3372));
                                if (sepAt > 0)
                                {
                                    string sPrefix = sItem.Substring(0, sepAt);
                                    if (IsNumeric(sPrefix.Trim().Trim(new char[] { '.' })))
                                    {
                                        isNumberItem = true;
                                    }
                                }
                                if (!isNumberItem)
                                {
                                    values.Add(sItem);
                                }
                            }
                        }
                    }
                }
                // The values are passed in line order along with the subject, and the lists are
                // cleared after FillContactDetails returns.
                FillContactDetails(values, ref contactTable, sSubject, messageHeader);
                values.Clear();
                lines.Clear();
            }
            catch { }
        }

        /// <summary>
        /// Extracts a number-like value from sKeyPath into sKeyValue, which ends up empty when the
        /// value holds fewer than five digits. Errors are swallowed and leave sKeyValue as it was
        /// at that point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetMBoxSeekKeyForPST8(string sKeyPath, ref string sKeyValue)
        {
            try
            {
                // With brackets, the first piece from the split on "[" that has a digit after its
                // first character becomes the path; if no piece qualifies, the original path is
                // kept.
                if (sKeyPath.Contains("["))
                {
                    string[] seek = sKeyPath.Split(new[] { "[" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string sSeek in seek)
                    {
                        int sAt = sSeek.IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
                        if (sAt > 0)
                        {
                            sKeyPath = sSeek;
                            break;
                        }
                    }
                }
                // The entities are decoded before trailing tokens are stripped and encoded again
                // afterwards, and only paths longer than six characters go on.
                sKeyPath = sKeyPath.Replace("&lt;", "<");
                sKeyPath = sKeyPath.Replace("&gt;", ">");
                RemoveLastCharacter(ref sKeyPath, RemovableTokens, " ", "NET");
                if (sKeyPath.Length > 6)
                {
                    sKeyPath = sKeyPath.Replace("<", "&lt;");
                    sKeyPath = sKeyPath.Replace(">", "&gt;");

                    int sAt1 = sKeyPath.IndexOfAny(new char[] { '(', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
                    var exMessage = ((char)160).ToString();
                    // Values are collected only when sKeyValue arrives empty; a value passed in is
                    // just trimmed and digit-checked below.
                    if (sAt1 >= 0 && string.IsNullOrEmpty(sKeyValue))
                    {
                        sKeyPath = sKeyPath.Substring(sAt1);
                        // Characters are appended from the first '(' or digit until one falls
                        // outside the allowed set of digits, signs, the letters E and e,
                        // punctuation, space and non-breaking space. Example: "Tel: (01) 234-56x"
                        // collects "(01) 234-56" and stops at x.
                        foreach (var pChar in sKeyPath)
                        {
                            if (!char.IsDigit(pChar) == true && pChar.ToString() != "." && pChar.ToString() != "+" && pChar.ToString() != "-" && pChar.ToString() != "*" && pChar.ToString() != "/" && pChar.ToString() != "(" && pChar.ToString() != ")" && pChar.ToString() != "=" && pChar.ToString() != "E" && pChar.ToString() != "e" && pChar.ToString() != "," && pChar.ToString() != " " && pChar.ToString() != AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12098) && pChar.ToString() != AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(3372) && pChar.ToString() != ":" && pChar.ToString() != exMessage && pChar.ToString() != "&lt;" && pChar.ToString() != "&gt;")
                            {
                                break;
                            }
                            else
                            {
                                sKeyValue += pChar;
                                sAt1++;
                            }
                        }
                        sAt1++;
                    }

                    sKeyValue = sKeyValue.Trim();
                    string sCounValue = sKeyValue;
                    int sCntIn = 0;
                    if (!string.IsNullOrEmpty(sCounValue))
                    {
                        // Only ASCII digits 0 to 9 count: "(01) 234-56" has seven and is kept,
                        // while "12-34" has four and is cleared.
                        char[] cAr = sCounValue.ToCharArray();
                        foreach (char c in cAr)
                        {
                            int code = (int)c;
                            if ((code >= 48) && (code <= 57))
                            {
                                sCntIn++;
                            }
                        }
                    }
                    if (sCntIn < 5)
                        sKeyValue = "";
                }
            }
            catch { }
        }

        #endregion

        #endregion
    }
}
