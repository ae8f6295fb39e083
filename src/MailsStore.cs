/*
 * Moves mail, contacts, calendar items, tasks, notes, journal entries and distribution lists into
 * one of three destinations: an Aspose PST file, a folder in an Exchange Web Services mailbox, or
 * standalone MSG, vCard, ICS, MHTML or HTML-text files. A licence flag set by LicenseDllValidate
 * gates most public entry points, and base64Convert tries to apply an Aspose licence from embedded
 * encoded data. For PST work, CreatePST opens the store, initFolder or AddFolder picks the target
 * folder, the Add methods write into currentFolder, and ReleaseStore disposes the store. For
 * Exchange work, ConnectToLiveOffice365Account fills exservices, InitFolderPathID fills folderID,
 * and servertype decides whether the Add methods route items there. Most failures are caught and
 * dropped, and some are shown in message boxes.
 */
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Exchange.WebServices.Data;
using System.Windows.Forms;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;

namespace MiroVik
{
    /// <summary>
    /// Holds the state that every operation shares: the open PST, the PST folder that receives new
    /// items, the Exchange connection with its target folder, and the licence flag. An instance is
    /// not tied to one destination; on each call, servertype and office365orLiveconnection decide
    /// where an Add method sends its item.
    /// </summary>
    public class MailsStore
    {
        /// <summary>
        /// Set by CreatePST and disposed by ReleaseStore. initFolder and AddFolder read its
        /// RootFolder without a null check: initFolder catches the resulting exception, while
        /// AddFolder lets it reach the caller.
        /// </summary>
        PersonalStorage pstStore;
        public string LC64;
        public string BC64;
        public string LData;
        /// <summary>
        /// PST folder that AddMail, the item Add methods and the *AsMSG loaders write into.
        /// initFolder sets it, and callers can also set it because it is public. The Add methods
        /// skip writing while it is null; the *AsMSG loaders dereference it directly and their
        /// catch swallows the error.
        /// </summary>
        public FolderInfo currentFolder;
        /// <summary>
        /// Exchange folder stored by InitFolderPathID. Every Exchange upload wrapper sends to this
        /// folder's Id and does nothing while it is null.
        /// </summary>
        private Folder folderID;
        private string office365MailBoxName = "";
        private string office365ConnectionStatus = "";
        private string office365UserName = "";
        private string office365Password = "";
        private string office365ConnString = "";
        private string office365ErrorMessage = "";
        /// <summary>
        /// Backing field of the isLicense property. It starts false and is changed only by
        /// LicenseDllValidate. While it is false, the gated public operations return at once
        /// without raising an error.
        /// </summary>
        private bool isLicensed = false;
        private string office365FolderPath = "";
        private bool isConnectToLiveOffice365 = false;
        /// <summary>
        /// EWS connection used for every upload. ConnectToLiveOffice365Account replaces it with a
        /// fresh ExchangeService each time, then overwrites it with the service the dialog returns.
        /// </summary>
        private ExchangeService _service;
        /// <summary>
        /// Becomes true only after the connection dialog closes without cancelling. The Add and
        /// Import methods check it before any Exchange upload.
        /// </summary>
        private bool conncetToOffice365orLive = false;
        private string _SERVER = "";
        /// <summary>
        /// Product object passed to the connection dialog; the constructor clears its pd_title
        /// before anything else runs.
        /// </summary>
        private Product pd = new Product();
        /// <summary>
        /// Encoded licence token read by LicenseDllValidate. While it is empty, the licence flag is
        /// left as it is.
        /// </summary>
        private string _Dlllckey = "";
        private string _SaveType = "";
        /// <summary>
        /// Routing switch for the Add methods. Only the exact, case-sensitive strings "Gmail API"
        /// and "Microsoft exchange" send items toward Exchange; any other value, empty included,
        /// sends them to the PST.
        /// </summary>
        private string _servertype = "";

        public ExchangeService exservices { get => _service; set => _service = value; }
        public bool office365orLiveconnection { get => conncetToOffice365orLive; set => conncetToOffice365orLive = value; }
        public string SERVER { get => _SERVER; set => _SERVER = value; }
        private Product _pd { get => pd; set => pd = value; }
        public string dlllckey { get => _Dlllckey; set => _Dlllckey = value; }
        public string SaveType { get => _SaveType; set => _SaveType = value; }
        public string servertype { get => _servertype; set => _servertype = value; }
        private bool isLicense { get => isLicensed; set => isLicensed = value; }

        /// <summary>
        /// Clears the product title and calls Validate. base64Convert, which Validate calls, does
        /// its work only while the licence flag is true, and the flag still holds its initial false
        /// at this point.
        /// </summary>
        public MailsStore()
        {
            _pd.pd_title = "";
            Validate();
        }

        /// <summary>
        /// Decides the licence flag from dlllckey in two stages. decryptToken unpacks the Base64,
        /// length-prefixed, gzip-compressed token into a UTF-8 string, and decryptFromLicenceKey
        /// then AES-decrypts that string into UTF-16 text. The flag becomes true only if the text
        /// contains both "Office" and "365", with that exact case and anywhere in the text. Any
        /// other text sets it false, and any exception also sets it false.
        /// </summary>
        public void LicenseDllValidate()
        {
            try
            {
                // An empty key skips the whole check, so a flag set by an earlier call keeps its
                // value.
                if (_Dlllckey != "")
                {
                    string key = decryptToken(_Dlllckey);
                    string dt = decryptFromLicenceKey(key);
                    if (dt != null)
                    {
                        if (dt.Contains("Office") && dt.Contains("365"))
                        {
                            isLicense = true;
                        }
                        else
                        {
                            isLicense = false;
                        }
                    }
                }
            }
            catch
            {
                // Malformed Base64, a token shorter than its four-byte prefix, a gzip error, or an
                // AES padding error from a wrong key or damaged data all end here.
                isLicense = false;
            }
        }

        /// <summary>
        /// Exchange entry point for mail. It checks the licence flag, then uploads the EML file
        /// into the folder stored in folderID. It does nothing while folderID is null, and any
        /// exception is dropped.
        /// </summary>
        private void createEMailItemInFolder(ExchangeService exchService, string folderId, string emlPath)
        {
            // This is the only licence check on the Exchange mail path; both AddMail and
            // ImportOffice365Mail pass through it.
            if (!isLicense)
            {
                return;
            }
            try
            {
                if (folderID != null)
                {
                    CreateEMailItemInFolder(exchService, folderID.Id, emlPath);
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Uploads one EML file as an EWS EmailMessage. The raw file bytes become the item's MIME
        /// content, the message-flags property is set to read, and the item is saved into folderId.
        /// A failed save is shown in a message box; an unreadable file or any other error is
        /// dropped without notice.
        /// </summary>
        private void CreateEMailItemInFolder(ExchangeService exchService, FolderId folderId, string emlPath)
        {
            if (!isLicense)
            {
                return;
            }
            try
            {
                EmailMessage emailMessageItem = new EmailMessage(exchService);
                using (System.IO.FileStream streamitem = new System.IO.FileStream(emlPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // The buffer is sized from the stream length up front. The cast to int limits
                    // the file to int.MaxValue bytes, roughly 2 GB.
                    byte[] data = new byte[streamitem.Length];
                    int bytesRequired = (int)streamitem.Length;
                    int index = 0;
                    // Read may return fewer bytes than asked for, so the loop keeps reading at the
                    // advancing index until every byte has arrived; a zero return means end of
                    // file and stops early. Example: a 10,000-byte file returned as 4,096, 4,096
                    // and 1,808 bytes ends with index 10,000 and bytesRequired 0.
                    while (bytesRequired > 0)
                    {
                        int bytesRead = streamitem.Read(data, index, bytesRequired);
                        if (bytesRead == 0)
                            break;
                        index += bytesRead;
                        bytesRequired -= bytesRead;
                    }
                    // The bytes are passed unchanged; "UTF-8" is only the character-set label EWS
                    // attaches to the MIME content.
                    emailMessageItem.MimeContent = new MimeContent("UTF-8", data);
                }
                // MAPI property tag 0x0E07 is the message-flags property, and the value 1 is its
                // read flag. This matches SetMessageFlags(msgflagRead) on the PST path, so
                // uploaded mail also arrives marked as read.
                ExtendedPropertyDefinition mimePropDef = new ExtendedPropertyDefinition(0x0E07, MapiPropertyType.Integer);
                emailMessageItem.SetExtendedProperty(mimePropDef, 1);
                try
                {
                    // Save with a folder id creates the item in that folder without sending it.
                    emailMessageItem.Save(folderId);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                }
                emailMessageItem = null;
            }
            catch (Exception exception)
            {
            }
        }
        /// <summary>
        /// Builds a MAPI distribution list named after DC.Subject from name and email pairs and
        /// adds it to currentFolder in the PST. Each member is built in its own try, so one bad
        /// pair is reported in a message box and skipped while the rest are kept. A null list
        /// throws at Count and is reported by the outer catch; an empty list is still created and
        /// stored.
        /// </summary>
        public void AddDistributionContact(List<ContactGroupItem> ContactGoupItems, DistributionContact DC)
        {
            if (!isLicense)
            {
                return;
            }
            // Created before the try so the second block can build the list from whatever members
            // were collected, even after a failure part way through.
            Aspose.Email.Mapi.MapiDistributionListMemberCollection distributionListMemberCollection = new Aspose.Email.Mapi.MapiDistributionListMemberCollection();
            try
            {
                // With zero items nothing is added, and the list that follows has no members.
                if (ContactGoupItems.Count > 0)
                {
                    try
                    {
                        foreach (var item in ContactGoupItems)
                        {
                            try
                            {
                                Aspose.Email.Mapi.MapiDistributionListMember distributionListMember = new Aspose.Email.Mapi.MapiDistributionListMember(item.name, item.email);
                                distributionListMemberCollection.Add(distributionListMember);
                            }
                            catch (Exception exx)
                            {
                                // The message shows the error text followed directly by the name
                                // and the email, with no separator.
                                System.Windows.Forms.MessageBox.Show(exx.Message + item.name + item.email);
                            }
                        }
                    }
                    catch (Exception exx)
                    {
                        System.Windows.Forms.MessageBox.Show(exx.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            try
            {
                // Assigned after the members are gathered. If currentFolder is null the list is
                // built but stored nowhere; a null DC throws here and is reported in a message
                // box.
                Aspose.Email.Mapi.MapiDistributionList distributionList = new Aspose.Email.Mapi.MapiDistributionList(DC.Subject, distributionListMemberCollection);

                distributionList.Body = "";
                distributionList.Subject = DC.Subject;

                if (currentFolder != null)
                {
                    currentFolder.AddMapiMessageItem(distributionList);
                }
            }
            catch (Exception exx)
            {
                System.Windows.Forms.MessageBox.Show(exx.Message);
            }
        }
        /// <summary>
        /// Writes a distribution list to OutPutPath instead of the PST. Members and the subject are
        /// filled in one try, so a failure on any member skips the remaining members and the
        /// subject, yet the partial list is still saved. Save errors are dropped without notice.
        /// </summary>
        public void AddDistributionContactToMSG(string OutPutPath, string types, List<ContactGroupItem> ContactGoupItems, DistributionContact DC)
        {
            if (!isLicense)
            {
                return;
            }
            // Members are added through the Members collection of a list built without arguments,
            // not through a prepared collection as in AddDistributionContact.
            Aspose.Email.Mapi.MapiDistributionList aMessages = new Aspose.Email.Mapi.MapiDistributionList();
            try
            {
                if (ContactGoupItems.Count > 0)
                {
                    foreach (var item in ContactGoupItems)
                    {
                        Aspose.Email.Mapi.MapiDistributionListMember distributionListMember = new Aspose.Email.Mapi.MapiDistributionListMember(item.name, item.email);
                        aMessages.Members.Add(distributionListMember);
                    }
                }
                aMessages.Subject = DC.Subject;
            }
            catch
            {
            }
            try
            {
                // Every value of types reaches the same Save(path) call, so the type string does
                // not change the written output.
                if (types == "MSG")
                {
                    aMessages.Save(OutPutPath);
                }
                else
                {
                    aMessages.Save(OutPutPath);
                }
            }
            catch (Exception exx)
            {
            }
        }

        /// <summary>
        /// Reverses an AES encryption. The Base64 input is decoded, a 32-byte key and a 16-byte IV
        /// are derived with PBKDF2 (Rfc2898DeriveBytes with the library's default iteration count
        /// and hash) from a fixed password and a fixed salt, and the decrypted bytes are read as
        /// UTF-16 little-endian text. Bad Base64 throws FormatException and a wrong key or damaged
        /// data throws CryptographicException; both callers catch them.
        /// </summary>
        private static string decryptFromLicenceKey(string m_strDecrypt)
        {

            string key = "<licence-key-password>";
            // Turns spaces back into '+', so Base64 whose plus signs were turned into spaces, as
            // URL or form decoding does, still decodes. Example: "ab c=" becomes "ab+c=".
            m_strDecrypt = m_strDecrypt.Replace(" ", "+");
            byte[] inputByteArray = Convert.FromBase64String(m_strDecrypt);

            using (Aes encryptor = Aes.Create())
            {
                // Key and IV come from one derived byte stream: the first 32 bytes become the key
                // and the next 16 the IV. Swapping these two calls would change both values and
                // break decryption of data produced the other way.
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(key, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    // Closing the CryptoStream before reading ms flushes the final block and
                    // strips its padding into ms; reading ms first would lose the last block.
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        cs.Close();
                    }
                    // Encoding.Unicode decodes two bytes per character, so the plaintext must have
                    // been encoded the same way to come out readable.
                    m_strDecrypt = System.Text.Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return m_strDecrypt;
        }

        /// <summary>
        /// Unpacks a token laid out as Base64 of a four-byte length followed by gzip data. The
        /// length is read with BitConverter in the machine's byte order and sizes the output
        /// buffer; the rest is decompressed into that buffer and decoded as UTF-8. Example: decoded
        /// bytes 05 00 00 00 followed by the gzip form of "hello" give length 5 on a little-endian
        /// machine and return "hello".
        /// </summary>
        private static string decryptToken(string m_strDecrypt)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(m_strDecrypt);
            using (MemoryStream msMuff = new MemoryStream())
            {
                // Input shorter than four bytes makes ToInt32 throw, and a negative length makes
                // the array allocation throw; callers catch both.
                Int32 iBytesArrayLen = BitConverter.ToInt32(base64EncodedBytes, 0);
                // Copies everything after the four-byte prefix; a 20-byte decoded token puts 16
                // gzip bytes into the stream.
                msMuff.Write(base64EncodedBytes, 4, base64EncodedBytes.Length - 4);
                byte[] bytesArrayMsg = new byte[iBytesArrayLen];
                // Rewinds after the write so GZipStream starts at the first compressed byte; left
                // at the end, the decompressor would see an empty stream.
                msMuff.Position = 0;
                using (GZipStream gzip = new GZipStream(msMuff, CompressionMode.Decompress))
                {
                    gzip.Read(bytesArrayMsg, 0, bytesArrayMsg.Length);
                }
                return Encoding.UTF8.GetString(bytesArrayMsg);
            }
        }

        /// <summary>
        /// Applies the Aspose.Email licence. The embedded encoded licence text is first
        /// AES-decrypted by decryptFromLicenceKey and then unpacked by decryptToken, the reverse of
        /// the order LicenseDllValidate uses, and the resulting text is handed to
        /// License.SetLicense as a stream. It returns at once while the licence flag is false, and
        /// every failure is swallowed.
        /// </summary>
        private void base64Convert()
        {
            if (!isLicense)
            {
                return;
            }
            try
            {
                try
                {
                    string LData = "<licence-data>";
                    System.IO.FileInfo fInfo = new System.IO.FileInfo(Application.StartupPath + @"\vsCommonLibrary.dll");
                    string keystring = fInfo.LastWriteTimeUtc.Year.ToString() + fInfo.LastWriteTimeUtc.Month.ToString() + fInfo.LastWriteTimeUtc.Day.ToString()
                    + fInfo.LastWriteTimeUtc.Hour.ToString() + fInfo.LastWriteTimeUtc.Minute.ToString() + fInfo.LastWriteTimeUtc.Second.ToString();
                    keystring = keystring.Replace("-", "");
                    keystring = keystring.Replace(" ", "");
                    keystring = keystring.Replace("/", "");

                    // If either decode step below throws, SetLicense is never reached and the
                    // nested catch ends the method.
                    Aspose.Email.License license = new Aspose.Email.License();
                    LData = decryptFromLicenceKey(LData);
                    string s = decryptToken(LData);

                    // The licence text goes back to UTF-8 bytes because SetLicense is fed a stream
                    // rather than a string.
                    var bytes = System.Text.Encoding.UTF8.GetBytes(s);
                    var stream = new System.IO.MemoryStream(bytes);
                    stream.Seek(0, SeekOrigin.Begin);
                    license.SetLicense(stream);
                    stream.Close();
                }
                catch
                {
                }
            }
            catch (Exception x)
            {
            }

        }
        /// <summary>
        /// Public entry point to base64Convert. Any exception is swallowed, so callers cannot tell
        /// whether the Aspose licence was applied.
        /// </summary>
        public void Validate()
        {
            try
            {
                base64Convert();
            }
            catch (Exception x)
            {
            }
        }

        /// <summary>
        /// Opens the PST at Path, creating a Unicode-format file when none exists, and keeps it in
        /// pstStore for the folder and Add methods. A non-empty PSTStoreName renames the store and
        /// then creates the standard folders. These share one try, so the first creation that
        /// throws skips those after it, and the error is dropped.
        /// </summary>
        public void CreatePST(string Path, string PSTStoreName)
        {
            if (!isLicense)
            {
                return;
            }
            if (!File.Exists(Path))
            {
                pstStore = PersonalStorage.Create(Path, FileFormatVersion.Unicode);

            }
            else
            {
                pstStore = PersonalStorage.FromFile(Path, true); // open pst file
            }
            // An empty PSTStoreName keeps the store's current display name and creates none of the
            // standard folders.
            if (PSTStoreName != "")
            {
                pstStore.Store.ChangeDisplayName(PSTStoreName);
                try
                {
                    // These display names matter later. AddFolder, when given an empty type,
                    // infers a folder class from "JrlStP", "Calendar", "Notes", "Inbox", "Tasks"
                    // and "Contacts", and both folder walkers match segments by display name.
                    // Renaming one here changes which path segments find it.
                    pstStore.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                    pstStore.CreatePredefinedFolder("Notes", StandardIpmFolder.Notes);
                    pstStore.CreatePredefinedFolder("Tasks", StandardIpmFolder.Tasks);
                    pstStore.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox);
                    pstStore.CreatePredefinedFolder("JrlStP", StandardIpmFolder.Journals);
                    pstStore.CreatePredefinedFolder("Calendar", StandardIpmFolder.Appointments);
                    pstStore.CreatePredefinedFolder("DrftFldl", StandardIpmFolder.DraftEmail);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Disposes the PST held in pstStore; with no open store, the NullReferenceException is
        /// swallowed. pstStore keeps its reference afterwards, so CreatePST has to run again before
        /// further PST work.
        /// </summary>
        public void ReleaseStore()
        {
            if (!isLicense)
            {
                return;
            }
            try
            {
                pstStore.Dispose();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Adds one EML file. For the two Exchange server types it uploads the file, but only once
        /// a connection exists. Otherwise it parses the file and builds a MAPI message for
        /// currentFolder. Header with flags, each attachment, and the body are filled in separate
        /// try blocks, so a failure in one part leaves the others in place and the message is still
        /// added.
        /// </summary>
        public void AddMail(string emlPath)
        {
            if (!isLicense)
            {
                return;
            }
            // The exact strings select Exchange, and "Gmail API" is treated as an Exchange target
            // just like "Microsoft exchange".
            if (servertype == "Gmail API" || servertype == "Microsoft exchange")
            {
                // Without a connection the mail is dropped here and is not written to the PST
                // either.
                if (office365orLiveconnection)
                {
                    createEMailItemInFolder(exchService: exservices, folderId: "inbox", emlPath: emlPath);
                }
            }
            else
            {

                // With currentFolder null the file is not even parsed.
                if (currentFolder != null)
                {
                    // Mime.Parse and the final AddMessage sit outside any try, so a file that
                    // cannot be parsed, or a failing add, reaches the caller.
                    Mime phisicalmimeMail = Mime.Parse(emlPath);  //instanse obj from emlpath

                    MimeEntity[] et = phisicalmimeMail.MimeEntities;
                    // Created whether or not any entity exists, so AddMessage always receives a
                    // message.
                    Aspose.Email.Mapi.MapiMessage aMessages = new Aspose.Email.Mapi.MapiMessage();
                    // With no entities the message stays empty, without headers, attachments or
                    // body, but it is still added.
                    if (et != null)
                    {
                        try
                        {
                            GetMessageHeader(phisicalmimeMail, aMessages);
                            // Mail lands marked as read. Because the flag follows the header call
                            // in the same try, an exception from GetMessageHeader leaves the
                            // message unread.
                            aMessages.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.msgflagRead);
                        }
                        catch { }
                        // Only attachments with a Content-Disposition file name are copied. Each
                        // add first uses Data; if that throws it retries with DataEncoded, and a
                        // second failure drops only that attachment.
                        int IAttachs = phisicalmimeMail.Attachments.Length;
                        for (int m = 0; m < IAttachs; m++)
                        {
                            if (phisicalmimeMail.Attachments[m].ContentDisposition_FileName != null)
                            {
                                try
                                {
                                    aMessages.Attachments.Add(phisicalmimeMail.Attachments[m].ContentDisposition_FileName, phisicalmimeMail.Attachments[m].Data);
                                }
                                catch
                                {
                                    try
                                    {
                                        aMessages.Attachments.Add(phisicalmimeMail.Attachments[m].ContentDisposition_FileName, phisicalmimeMail.Attachments[m].DataEncoded);
                                    }
                                    catch
                                    {

                                    }

                                }
                            }
                        }
                        try
                        {
                            // Body choice in order: the HTML body if present; otherwise the text
                            // body, stored as RTF when it contains "/p" anywhere (for example
                            // "<p>Hi</p>") and as plain text otherwise; otherwise the data of
                            // every entity in turn. Each of those calls replaces the last, so with
                            // three data-bearing entities the third one's text is kept, as RTF.
                            if (phisicalmimeMail.BodyHtml != null)
                            {

                                aMessages.SetBodyContent(phisicalmimeMail.BodyHtml, Aspose.Email.Mapi.BodyContentType.HTML);
                            }
                            else if (phisicalmimeMail.BodyText != null)
                            {
                                if (phisicalmimeMail.BodyText.Contains("/p"))
                                {
                                    aMessages.SetBodyContent(phisicalmimeMail.BodyText, Aspose.Email.Mapi.BodyContentType.RTF);
                                }
                                else
                                {
                                    aMessages.SetBodyContent(phisicalmimeMail.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
                                }
                            }
                            else
                            {
                                int mr = phisicalmimeMail.MimeEntities.Length;
                                if (mr > 0)
                                {
                                    for (int v = 0; v < mr; v++)
                                    {
                                        MimeEntity message2 = phisicalmimeMail.MimeEntities[v];
                                        if (message2.Data != null)
                                        {
                                            byte[] data = message2.Data;
                                            aMessages.SetBodyContent(BytesToStringConverted(data), Aspose.Email.Mapi.BodyContentType.RTF);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    currentFolder.AddMessage(aMessages);
                }
            }

        }

        /// <summary>
        /// Decodes bytes with StreamReader, which honours a UTF-8, UTF-16 or UTF-32 byte order mark
        /// and otherwise reads UTF-8. Example: bytes EF BB BF 41 give "A".
        /// </summary>
        private static string BytesToStringConverted(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                using (var streamReader = new StreamReader(stream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Copies sender, recipients, subject and dates from a parsed MIME message into msg. Every
        /// entity is scanned, not only the main one. Each From address overwrites the sender, so
        /// the last one found wins. Cc, Bcc and To addresses are appended, so an address present in
        /// two entities is added twice. The last non-null subject wins.
        /// </summary>
        public void GetMessageHeader(Mime tempmime, Aspose.Email.Mapi.MapiMessage msg)
        {
            if (!isLicense)
            {
                return;
            }
            // Null entities mean no headers and no dates are set at all.
            MimeEntity[] et = tempmime.MimeEntities;
            if (et != null)
            {
                int mr = et.Length;
                for (int i = 0; i < mr; i++)
                {
                    if (et[i].From != null)
                    {
                        try
                        {
                            AddressList FromAddress = et[i].From;
                            for (int j = 0; j < FromAddress.Count; j++)
                            {
                                if (FromAddress[j] != null)
                                {
                                    try
                                    {
                                        // A list entry that is not a MailboxAddress makes this
                                        // cast throw. The inner catch skips only that entry and
                                        // the loop continues.
                                        MailboxAddress tmpAddr = (MailboxAddress)FromAddress[j];
                                        if (tmpAddr != null)
                                        {
                                            // An empty display name or address is filled from the
                                            // other, so a sender given only as an address shows
                                            // that address as its name as well. If both are empty,
                                            // both stay empty.
                                            if (tmpAddr.DisplayName == "")
                                            {
                                                tmpAddr.DisplayName = tmpAddr.EmailAddress;
                                            }
                                            if (tmpAddr.EmailAddress == "")
                                            {
                                                tmpAddr.EmailAddress = tmpAddr.DisplayName;
                                            }
                                            // Both sender fields are overwritten for each From
                                            // entry; with two senders listed, the message shows
                                            // the second.
                                            msg.SenderName = tmpAddr.DisplayName;
                                            msg.SenderEmailAddress = tmpAddr.EmailAddress;
                                        }
                                    }
                                    catch (Exception exx)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                    if (et[i].Cc != null)
                    {
                        try
                        {
                            AddressList CCAddress = et[i].Cc;
                            for (int j = 0; j < CCAddress.Count; j++)
                            {
                                if (CCAddress[j] != null)
                                {
                                    try
                                    {
                                        MailboxAddress tmpAddr = (MailboxAddress)CCAddress[j];
                                        if (tmpAddr != null)
                                        {
                                            if (tmpAddr.DisplayName == "")
                                            {
                                                tmpAddr.DisplayName = tmpAddr.EmailAddress;
                                            }
                                            if (tmpAddr.EmailAddress == "")
                                            {
                                                tmpAddr.EmailAddress = tmpAddr.DisplayName;
                                            }
                                            // The recipient type decides which MAPI list the entry
                                            // joins. Cc, Bcc and To use the same fallback between
                                            // name and address as the sender.
                                            msg.Recipients.Add(tmpAddr.EmailAddress, tmpAddr.DisplayName, Aspose.Email.Mapi.MapiRecipientType.MAPI_CC);

                                        }
                                    }
                                    catch (Exception exx)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                    if (et[i].Bcc != null)
                    {
                        try
                        {
                            AddressList BCCAddress = et[i].Bcc;
                            for (int j = 0; j < BCCAddress.Count; j++)
                            {
                                if (BCCAddress[j] != null)
                                {
                                    try
                                    {
                                        MailboxAddress tmpAddr = (MailboxAddress)BCCAddress[j];
                                        if (tmpAddr != null)
                                        {
                                            if (tmpAddr.DisplayName == "")
                                            {
                                                tmpAddr.DisplayName = tmpAddr.EmailAddress;
                                            }
                                            if (tmpAddr.EmailAddress == "")
                                            {
                                                tmpAddr.EmailAddress = tmpAddr.DisplayName;
                                            }
                                            msg.Recipients.Add(tmpAddr.EmailAddress, tmpAddr.DisplayName, Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC);

                                        }
                                    }
                                    catch (Exception exx)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                    // To is handled after Cc and Bcc, so within each entity the recipients appear
                    // in msg in the order Cc, Bcc, To.
                    if (et[i].To != null)
                    {
                        try
                        {
                            AddressList ToAddress = et[i].To;
                            for (int j = 0; j < ToAddress.Count; j++)
                            {
                                if (ToAddress[j] != null)
                                {
                                    try
                                    {
                                        MailboxAddress tmpAddr = (MailboxAddress)ToAddress[j];
                                        if (tmpAddr != null)
                                        {
                                            if (tmpAddr.DisplayName == "")
                                            {
                                                tmpAddr.DisplayName = tmpAddr.EmailAddress;
                                            }
                                            if (tmpAddr.EmailAddress == "")
                                            {
                                                tmpAddr.EmailAddress = tmpAddr.DisplayName;
                                            }
                                            msg.Recipients.Add(tmpAddr.EmailAddress, tmpAddr.DisplayName, Aspose.Email.Mapi.MapiRecipientType.MAPI_TO);

                                        }
                                    }
                                    catch (Exception exx)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                    if (et[i].Subject != null)
                    {
                        // A later entity's subject replaces an earlier one; entities with a null
                        // subject leave it alone.
                        msg.Subject = et[i].Subject;
                    }

                }
                // Delivery and submit times get the same value from the main entity. An exception
                // here propagates to the caller, and every call in this class makes that call
                // inside a try.
                msg.DeliveryTime = tempmime.MainEntity.Date;
                msg.ClientSubmitTime = tempmime.MainEntity.Date;
            }
        }

        /// <summary>
        /// Escapes only the angle brackets, so a mailbox string such as "Box &lt;inbox&gt;" becomes
        /// "Box &amp;lt;inbox&amp;gt;" and is not read as a tag. The two replacements can run in
        /// either order because neither inserts the other character.
        /// </summary>
        private static string HTMLSpecialChars(string s)
        {
            s = s.Replace(">", "&gt;");
            s = s.Replace("<", "&lt;");
            return s;
        }

        /// <summary>
        /// Renders the header fields as HTML into hdr. For each entity it writes a labelled
        /// EmailHdrDiv for the From, CC, BCC and TO lists, in that order, with escaped mailbox
        /// strings joined by commas and a "&lt;/br&gt;" after each list, then the subject. A single
        /// DATE block from the main entity follows. Because every entity is visited, headers
        /// present on several entities are rendered several times.
        /// </summary>
        public void GetMessageHTMLHeader(Mime tempmime, StringBuilder hdr)
        {
            if (!isLicense)
            {
                return;
            }
            MimeEntity[] et = tempmime.MimeEntities;
            if (et != null)
            {
                int mr = et.Length;
                for (int i = 0; i < mr; i++)
                {
                    if (et[i].From != null)
                    {
                        try
                        {
                            // The label div closes before the addresses, so the addresses follow
                            // it as bare text up to the "</br>".
                            hdr.Append("<div class=\"EmailHdrDiv\"><span>FROM : </span></div>");
                            AddressList FromAddress = et[i].From;
                            for (int j = 0; j < FromAddress.Count; j++)
                            {
                                if (FromAddress[j] != null)
                                {
                                    try
                                    {
                                        MailboxAddress tmpAddr = (MailboxAddress)FromAddress[j];
                                        if (tmpAddr != null)
                                        {
                                            // The whole mailbox text, name and address together,
                                            // is escaped before it is appended.
                                            hdr.Append(HTMLSpecialChars(tmpAddr.MailboxString.ToString()));
                                        }
                                    }
                                    catch (Exception exx)
                                    {
                                    }
                                }
                                // The comma is placed by position, not by success: with three
                                // entries where the middle one fails its cast, the output is
                                // "first,,third".
                                if (j < FromAddress.Count - 1)
                                {
                                    hdr.Append(",");
                                }
                            }
                            hdr.Append("</br>");
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                    if (et[i].Cc != null)
                    {
                        try
                        {
                            hdr.Append("<div class=\"EmailHdrDiv\"><span>CC : </span></div>");
                            AddressList CCAddress = et[i].Cc;
                            for (int j = 0; j < CCAddress.Count; j++)
                            {
                                if (CCAddress[j] != null)
                                {
                                    try
                                    {
                                        MailboxAddress tmpAddr = (MailboxAddress)CCAddress[j];
                                        if (tmpAddr != null)
                                        {
                                            hdr.Append(HTMLSpecialChars(tmpAddr.MailboxString.ToString()));
                                        }
                                    }
                                    catch (Exception exx)
                                    {
                                    }
                                }
                                if (j < CCAddress.Count - 1)
                                {
                                    hdr.Append(",");
                                }
                            }
                            hdr.Append("</br>");
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                    if (et[i].Bcc != null)
                    {
                        try
                        {
                            hdr.Append("<div class=\"EmailHdrDiv\"><span>BCC : </span></div>");
                            AddressList BCCAddress = et[i].Bcc;
                            for (int j = 0; j < BCCAddress.Count; j++)
                            {
                                if (BCCAddress[j] != null)
                                {
                                    try
                                    {
                                        MailboxAddress tmpAddr = (MailboxAddress)BCCAddress[j];
                                        if (tmpAddr != null)
                                        {
                                            hdr.Append(HTMLSpecialChars(tmpAddr.MailboxString.ToString()));

                                        }
                                    }
                                    catch (Exception exx)
                                    {
                                    }
                                }
                                if (j < BCCAddress.Count - 1)
                                {
                                    hdr.Append(",");
                                }
                            }
                            hdr.Append("</br>");
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                    if (et[i].To != null)
                    {
                        try
                        {
                            hdr.Append("<div class=\"EmailHdrDiv\"><span>TO : </span></div>");
                            AddressList ToAddress = et[i].To;
                            for (int j = 0; j < ToAddress.Count; j++)
                            {
                                if (ToAddress[j] != null)
                                {
                                    try
                                    {
                                        MailboxAddress tmpAddr = (MailboxAddress)ToAddress[j];
                                        if (tmpAddr != null)
                                        {
                                            hdr.Append(HTMLSpecialChars(tmpAddr.MailboxString.ToString()));

                                        }
                                    }
                                    catch (Exception exx)
                                    {
                                    }
                                }
                                if (j < ToAddress.Count - 1)
                                {
                                    hdr.Append(",");
                                }
                            }
                            hdr.Append("</br>");
                        }
                        catch (Exception exx) { }
                    }
                    if (et[i].Subject != null)
                    {
                        // Unlike the address labels, this div stays open until the escaped subject
                        // has been appended, so the subject sits inside it.
                        hdr.Append("<div class=\"EmailHdrDiv\"><span>SUBJECT : </span>");
                        hdr.Append(HTMLSpecialChars(et[i].Subject));
                        hdr.Append("</div>");
                    }
                }
                // Written once after all entities, and only when the entity array is not null.
                hdr.Append("<div class=\"EmailHdrDiv\"><span>DATE : </span>");
                hdr.Append(tempmime.MainEntity.Date.ToString());
                hdr.Append("</div>");
            }
        }

        /// <summary>
        /// Copies an existing MSG file unchanged into currentFolder. A missing file is skipped; a
        /// load error or a null currentFolder is swallowed. The other *AsMSG loaders work the same
        /// way and none of them checks what kind of item the file holds.
        /// </summary>
        public void AddContactAsMSG(string MsgPath)
        {
            if (!isLicense)
            {
                return;
            }
            try
            {
                if (File.Exists(MsgPath))
                {
                    // The message is added exactly as loaded; no field is changed.
                    var aMessages = Aspose.Email.Mapi.MapiMessage.FromFile(MsgPath);
                    currentFolder.AddMessage(aMessages);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Same behaviour as AddContactAsMSG; the file is not checked for being an appointment.
        /// </summary>
        public void AddAppointmentAsMSG(string MsgPath)
        {
            if (!isLicense)
            {
                return;
            }
            try
            {
                if (File.Exists(MsgPath))
                {
                    var aMessages = Aspose.Email.Mapi.MapiMessage.FromFile(MsgPath);
                    currentFolder.AddMessage(aMessages);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Builds a MapiCalendar from the text fields of an IPMAppointment and sends it to Exchange
        /// (for the two Exchange server types, once connected) or to currentFolder in the PST.
        /// Dates are parsed with DateTime.Parse under the current culture. A missing or unparseable
        /// date leaves that property unset.
        /// </summary>
        public void AddAppointment(IPMAppointment szAppointment)
        {
            if (!isLicense)
            {
                return;
            }
            Aspose.Email.Mapi.MapiCalendar appointment = new Aspose.Email.Mapi.MapiCalendar();

            // fill values for required properties of apppointment object
            try
            {

                // The null and empty checks avoid calling Parse for absent dates, and the inner
                // try catches text that Parse rejects, such as "soon", without affecting the end
                // date.
                if (szAppointment.StartDate != null && szAppointment.StartDate != "")
                {
                    try
                    {
                        appointment.StartDate = DateTime.Parse(szAppointment.StartDate);
                    }
                    catch (Exception exx)
                    {
                    }
                }
                if (szAppointment.EndDate != null && szAppointment.EndDate != "")
                {
                    try
                    {
                        appointment.EndDate = DateTime.Parse(szAppointment.EndDate);
                    }
                    catch (Exception exx)
                    {
                    }
                }
                // Location and Subject are copied as given, even when null or empty.
                appointment.Location = szAppointment.Location;
                //fill body of appointment
                appointment.Subject = szAppointment.Subject;
                // An empty MessageClass keeps whatever class the calendar already has; any other
                // value, null included, replaces it.
                if (szAppointment.MessageClass != "")
                {
                    appointment.MessageClass = szAppointment.MessageClass;
                }
                try
                {
                    // The first non-empty of Body, HTMLBody and RTFBody is used. Example: Body ""
                    // and HTMLBody "<b>x</b>" store HTML; all three empty fall through to the last
                    // branch, which stores the empty Body. A null Body is not equal to "" and is
                    // taken by the first branch.
                    if (szAppointment.Body != "")
                    {
                        appointment.Body = szAppointment.Body;
                    }
                    else if (szAppointment.HTMLBody != "")
                    {
                        appointment.SetBodyContent(szAppointment.HTMLBody, Aspose.Email.Mapi.BodyContentType.HTML);
                    }
                    else if (szAppointment.RTFBody != "")
                    {
                        appointment.SetBodyContent(szAppointment.RTFBody, Aspose.Email.Mapi.BodyContentType.RTF);
                    }
                    else
                    {
                        appointment.Body = szAppointment.Body;
                    }
                }
                catch
                {

                }

                //add attachments ,if any in appointment object
                if (szAppointment.Attachments.Count() > 0)
                {
                    // Attachments come from disk paths. Paths that do not exist are skipped, a
                    // read error drops only that file, and each attachment is named by the path's
                    // file name, so two paths ending in the same name give two attachments with
                    // that name.
                    foreach (string atchmntFilePath in szAppointment.Attachments)
                    {
                        if (File.Exists(atchmntFilePath))
                        {
                            try
                            {
                                byte[] data = File.ReadAllBytes(atchmntFilePath);  /* Read all bytes off the attachment file*/
                                string atchmntFileName = Path.GetFileName(atchmntFilePath); /* Extract file name from attachment file path*/
                                appointment.Attachments.Add(atchmntFileName, @data);
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // Exchange uploads go through createCalendarItemInFolder to folderID. With an Exchange
            // server type but no connection, the item is neither uploaded nor stored in the PST.
            if (servertype == "Gmail API" || servertype == "Microsoft exchange")
            {
                if (office365orLiveconnection)
                {
                    createCalendarItemInFolder(exchService: exservices, folderId: "calendar", appointment: appointment);
                }
            }
            else
            {
                try
                {
                    // On the PST path the item is dropped without notice when no folder has been
                    // selected.
                    if (currentFolder != null)
                    {
                        currentFolder.AddMapiMessageItem(appointment);
                    }
                }
                catch (Exception exx)
                {

                }
            }
        }

        /// <summary>
        /// Builds a MapiJournal entry with subject, body, empty descriptions, start and end times
        /// and file attachments, and adds it to currentFolder. Unlike the other item Add methods it
        /// has no Exchange upload: for the two Exchange server types it does nothing at all,
        /// connected or not.
        /// </summary>
        public void AddActivity(IPMActivity szActivity)
        {
            if (!isLicense)
            {
                return;
            }
            Aspose.Email.Mapi.MapiJournal journal = new Aspose.Email.Mapi.MapiJournal();

            // fill values for required properties of apppointment object
            try
            {

                // Subject and body are copied as given, without the HTML and RTF fallbacks that
                // appointments, tasks and notes use.
                journal.Subject = szActivity.Subject;
                journal.Body = szActivity.Body;
                // Both descriptions are set to empty text rather than left unset.
                journal.Description = "";
                journal.BriefDescription = "";
                if (szActivity.StartDate != null && szActivity.StartDate != "")
                {
                    try
                    {
                        journal.StartTime = DateTime.Parse(szActivity.StartDate);
                    }
                    catch (Exception exx)
                    {
                    }
                }
                if (szActivity.EndDate != null && szActivity.EndDate != "")
                {
                    try
                    {
                        journal.EndTime = DateTime.Parse(szActivity.EndDate);
                    }
                    catch (Exception exx)
                    {
                    }
                }

                //add attachments ,if any in journal object
                if (szActivity.Attachments.Count() > 0)
                {
                    foreach (string atchmntFilePath in szActivity.Attachments)
                    {
                        if (File.Exists(atchmntFilePath))
                        {
                            try
                            {
                                byte[] data = File.ReadAllBytes(atchmntFilePath);  /* Read all bytes off the attachment file*/
                                string atchmntFileName = Path.GetFileName(atchmntFilePath); /* Extract file name from attachment file path*/
                                journal.Attachments.Add(atchmntFileName, @data);
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
            catch
            {
            }
            if (servertype == "Gmail API" || servertype == "Microsoft exchange")
            {
                if (office365orLiveconnection)
                {
                    // This return is in the Exchange branch, so a connected Exchange session never
                    // receives journal entries; an unconnected one also ends here without storing
                    // anything.
                    return;
                }
            }
            else
            {
                try
                {
                    if (currentFolder != null)
                    {
                        currentFolder.AddMapiMessageItem(journal);
                    }
                }
                catch (Exception exx)
                {

                }
            }
        }
        /// <summary>
        /// Same behaviour as AddContactAsMSG.
        /// </summary>
        public void AddActivityAsMSG(string MsgPath)
        {
            if (!isLicense)
            {
                return;
            }
            Aspose.Email.Mapi.MapiMessage aMessages = null;
            try
            {
                if (File.Exists(MsgPath))
                {
                    aMessages = Aspose.Email.Mapi.MapiMessage.FromFile(MsgPath);
                    currentFolder.AddMessage(aMessages);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Builds a MapiTask and routes it to Exchange or the PST in the same way as
        /// AddAppointment. Besides text, dates and attachments it copies percent complete,
        /// estimated and actual effort, and the owner. It stamps LastUpdate with the local time and
        /// sets History to Assigned for every task.
        /// </summary>
        public void AddTask(IPMTask szTask)
        {
            if (!isLicense)
            {
                return;
            }
            Aspose.Email.Mapi.MapiTask task = new Aspose.Email.Mapi.MapiTask();
            try
            {


                task.Subject = szTask.Subject;
                try
                {
                    if (szTask.Body != "")
                    {
                        task.Body = szTask.Body;
                    }
                    else if (szTask.HTMLBody != "")
                    {
                        task.SetBodyContent(szTask.HTMLBody, Aspose.Email.Mapi.BodyContentType.HTML);
                    }
                    else if (szTask.RTFBody != "")
                    {
                        task.SetBodyContent(szTask.RTFBody, Aspose.Email.Mapi.BodyContentType.RTF);
                    }
                    else
                    {
                        task.Body = szTask.Body;
                    }
                }
                catch
                {

                }
                // These assignments follow the body try but share the outer try, so a throw here
                // skips the dates and attachments after it; the task is still routed.
                task.PercentComplete = szTask.PercentComplete;
                task.EstimatedEffort = szTask.EstimatedEffort;
                task.ActualEffort = szTask.ActualEffort;
                task.History = Aspose.Email.Mapi.MapiTaskHistory.Assigned;
                // DateTime.Now is local time, so LastUpdate records when the import ran.
                task.LastUpdate = DateTime.Now;
                // The owner name goes into the task's Users set.
                task.Users.Owner = szTask.Owner;
                if (szTask.StartDate != null && szTask.StartDate != "")
                {
                    try
                    {
                        task.StartDate = DateTime.Parse(szTask.StartDate);
                    }
                    catch (Exception exx)
                    {
                    }
                }
                if (szTask.DueDate != null && szTask.DueDate != "")
                {
                    try
                    {
                        task.DueDate = DateTime.Parse(szTask.DueDate);
                    }
                    catch (Exception exx)
                    {
                    }
                }

                //add attachments ,if any in appointment object
                if (szTask.Attachments.Count() > 0)
                {
                    foreach (string atchmntFilePath in szTask.Attachments)
                    {
                        if (File.Exists(atchmntFilePath))
                        {
                            try
                            {
                                byte[] data = File.ReadAllBytes(atchmntFilePath);  /* Read all bytes off the attachment file*/
                                string atchmntFileName = Path.GetFileName(atchmntFilePath); /* Extract file name from attachment file path*/
                                task.Attachments.Add(atchmntFileName, @data);
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
            catch
            {
            }
            if (servertype == "Gmail API" || servertype == "Microsoft exchange")
            {
                if (office365orLiveconnection)
                {
                    // The task goes to whatever folder InitFolderPathID last stored.
                    createTaskItemInFolder(exchService: exservices, folderId: "task", task: task);
                }
            }
            else
            {
                try
                {
                    if (currentFolder != null)
                    {
                        currentFolder.AddMapiMessageItem(task);
                    }
                }
                catch (Exception exx)
                {

                }
            }
        }
        /// <summary>
        /// Same behaviour as AddContactAsMSG.
        /// </summary>
        public void AddTaskAsMSG(string MsgPath)
        {
            if (!isLicense)
            {
                return;
            }
            try
            {
                if (File.Exists(MsgPath))
                {
                    var aMessages = Aspose.Email.Mapi.MapiMessage.FromFile(MsgPath);
                    currentFolder.AddMessage(aMessages);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Builds a MapiNote with the subject and the first non-empty of Body, HTMLBody and
        /// RTFBody. For Exchange it becomes an IPM.StickyNote mail item whose plain-text body comes
        /// from the note's Body; otherwise it is added to currentFolder.
        /// </summary>
        public void AddNotes(IPMNotes szNotes)
        {
            if (!isLicense)
            {
                return;
            }
            Aspose.Email.Mapi.MapiNote Note = new Aspose.Email.Mapi.MapiNote();
            try
            {


                Note.Subject = szNotes.Subject;
                try
                {
                    if (szNotes.Body != "")
                    {
                        Note.Body = szNotes.Body;
                    }
                    else if (szNotes.HTMLBody != "")
                    {
                        Note.SetBodyContent(szNotes.HTMLBody, Aspose.Email.Mapi.BodyContentType.HTML);
                    }
                    else if (szNotes.RTFBody != "")
                    {
                        Note.SetBodyContent(szNotes.RTFBody, Aspose.Email.Mapi.BodyContentType.RTF);
                    }
                    else
                    {
                        Note.Body = szNotes.Body;
                    }
                }
                catch
                {

                }
            }
            catch
            {
            }
            if (servertype == "Gmail API" || servertype == "Microsoft exchange")
            {
                if (office365orLiveconnection)
                {
                    // Goes to folderID through createStickyNoteInFolder, the same target as every
                    // other upload.
                    createStickyNoteInFolder(exchService: exservices, folderId: "IPM.StickyNote", note: Note);
                }
            }
            else
            {
                try
                {
                    if (currentFolder != null)
                    {
                        currentFolder.AddMapiMessageItem(Note);
                    }
                }
                catch (Exception exx)
                {

                }
            }
        }
        /// <summary>
        /// Same behaviour as AddContactAsMSG.
        /// </summary>
        public void AddNoteAsMSG(string MsgPath)
        {
            if (!isLicense)
            {
                return;
            }
            try
            {
                if (File.Exists(MsgPath))
                {
                    var aMessages = Aspose.Email.Mapi.MapiMessage.FromFile(MsgPath);
                    currentFolder.AddMessage(aMessages);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Maps an IPMContact onto a MapiContact field by field: names, company and title, home
        /// pages, three postal addresses, three e-mail entries, phones and faxes, and notes.
        /// Birthday, anniversary and photo come next, then the contact is routed to Exchange or the
        /// PST like the other Add methods. The three stages have separate try blocks, so a failure
        /// inside the field mapping skips the rest of that mapping while events, photo and routing
        /// still run.
        /// </summary>
        public void AddContact(IPMContact contact)
        {
            if (!isLicense)
            {
                return;
            }
            Aspose.Email.Mapi.MapiContact aMapiContact = new Aspose.Email.Mapi.MapiContact();

            try
            {
                // NameInfo and ProfessionalInfo are replaced with new property sets built from the
                // three names and from company and title. Initials, nickname and the office fields
                // are written into these same objects further down.
                aMapiContact.NameInfo = new Aspose.Email.Mapi.MapiContactNamePropertySet(contact.FirstName, contact.MiddleName, contact.LastName);
                aMapiContact.NameInfo.DisplayName = contact.DisplayName;

                aMapiContact.ProfessionalInfo = new Aspose.Email.Mapi.MapiContactProfessionalPropertySet(contact.CompanyName, contact.Title);

                aMapiContact.PersonalInfo.PersonalHomePage = contact.PersonalHomePage;
                aMapiContact.PersonalInfo.BusinessHomePage = contact.BusinessHomePage;

                aMapiContact.PersonalInfo.SpouseName = contact.SpouseName;


                aMapiContact.PhysicalAddresses.HomeAddress.Address = contact.HomeAddress_Address;
                aMapiContact.PhysicalAddresses.HomeAddress.City = contact.HomeAddress_City;
                aMapiContact.PhysicalAddresses.HomeAddress.Country = contact.HomeAddress_Country;
                aMapiContact.PhysicalAddresses.HomeAddress.CountryCode = contact.HomeAddress_CountryCode;
                aMapiContact.PhysicalAddresses.HomeAddress.PostalCode = contact.HomeAddress_PostalCode;
                aMapiContact.PhysicalAddresses.HomeAddress.PostOfficeBox = contact.HomeAddress_PostOfficeBox;
                aMapiContact.PhysicalAddresses.HomeAddress.StateOrProvince = contact.HomeAddress_StateOrProvince;
                aMapiContact.PhysicalAddresses.HomeAddress.Street = contact.HomeAddress_Street;

                aMapiContact.PhysicalAddresses.WorkAddress.Address = contact.WorkAddress_Address;
                aMapiContact.PhysicalAddresses.WorkAddress.City = contact.WorkAddress_City;
                aMapiContact.PhysicalAddresses.WorkAddress.Country = contact.WorkAddress_Country;
                aMapiContact.PhysicalAddresses.WorkAddress.CountryCode = contact.WorkAddress_CountryCode;
                aMapiContact.PhysicalAddresses.WorkAddress.PostalCode = contact.WorkAddress_PostalCode;
                aMapiContact.PhysicalAddresses.WorkAddress.PostOfficeBox = contact.WorkAddress_PostOfficeBox;
                aMapiContact.PhysicalAddresses.WorkAddress.StateOrProvince = contact.WorkAddress_StateOrProvince;
                aMapiContact.PhysicalAddresses.WorkAddress.Street = contact.WorkAddress_Street;

                aMapiContact.PhysicalAddresses.OtherAddress.Address = contact.OtherAddress_Address;
                aMapiContact.PhysicalAddresses.OtherAddress.City = contact.OtherAddress_City;
                aMapiContact.PhysicalAddresses.OtherAddress.Country = contact.OtherAddress_Country;
                aMapiContact.PhysicalAddresses.OtherAddress.CountryCode = contact.OtherAddress_CountryCode;
                aMapiContact.PhysicalAddresses.OtherAddress.PostalCode = contact.OtherAddress_PostalCode;
                aMapiContact.PhysicalAddresses.OtherAddress.PostOfficeBox = contact.OtherAddress_PostOfficeBox;
                aMapiContact.PhysicalAddresses.OtherAddress.StateOrProvince = contact.OtherAddress_StateOrProvince;
                aMapiContact.PhysicalAddresses.OtherAddress.Street = contact.OtherAddress_Street;

                aMapiContact.ElectronicAddresses.Email1.DisplayName = contact.Email1_DisplayName;
                aMapiContact.ElectronicAddresses.Email1.EmailAddress = contact.Email1_EmailAddress;

                aMapiContact.ElectronicAddresses.Email2.DisplayName = contact.Email2_DisplayName;
                aMapiContact.ElectronicAddresses.Email2.EmailAddress = contact.Email2_EmailAddress;

                aMapiContact.ElectronicAddresses.Email3.DisplayName = contact.Email3_DisplayName;
                aMapiContact.ElectronicAddresses.Email3.EmailAddress = contact.Email3_EmailAddress;

                aMapiContact.Telephones.AssistantTelephoneNumber = contact.AssistantTelephoneNumber;
                aMapiContact.Telephones.Business2TelephoneNumber = contact.Business2TelephoneNumber;
                aMapiContact.Telephones.BusinessTelephoneNumber = contact.BusinessTelephoneNumber;
                aMapiContact.Telephones.CallbackTelephoneNumber = contact.CallbackTelephoneNumber;
                aMapiContact.ElectronicAddresses.HomeFax.FaxNumber = contact.HomeFax_FaxNumber;
                aMapiContact.ElectronicAddresses.BusinessFax.FaxNumber = contact.BusinessFax_FaxNumber;
                aMapiContact.Telephones.CarTelephoneNumber = contact.CarTelephoneNumber;
                aMapiContact.Telephones.CompanyMainTelephoneNumber = contact.CompanyMainTelephoneNumber;
                aMapiContact.Telephones.Home2TelephoneNumber = contact.Home2TelephoneNumber;
                aMapiContact.Telephones.HomeTelephoneNumber = contact.HomeTelephoneNumber;
                aMapiContact.Telephones.IsdnNumber = contact.IsdnNumber;
                aMapiContact.Telephones.MobileTelephoneNumber = contact.MobileTelephoneNumber;
                aMapiContact.Telephones.OtherTelephoneNumber = contact.OtherTelephoneNumber;
                aMapiContact.Telephones.PagerTelephoneNumber = contact.PagerTelephoneNumber;
                aMapiContact.Telephones.PrimaryTelephoneNumber = contact.PrimaryTelephoneNumber;
                aMapiContact.Telephones.RadioTelephoneNumber = contact.RadioTelephoneNumber;
                aMapiContact.Telephones.TelexNumber = contact.TelexNumber;
                aMapiContact.Telephones.TtyTddPhoneNumber = contact.TtyTddPhoneNumber;

                // An empty Body leaves the contact's body unset; a null Body is not equal to ""
                // and is assigned.
                if (contact.Body != "")
                {
                    aMapiContact.Body = contact.Body;
                }
                aMapiContact.NameInfo.Initials = contact.Initials;
                aMapiContact.NameInfo.Nickname = contact.Nickname;
                aMapiContact.ProfessionalInfo.OfficeLocation = contact.OfficeLocation;
                aMapiContact.ProfessionalInfo.DepartmentName = contact.DepartmentName;
                aMapiContact.ProfessionalInfo.Profession = contact.Profession;
            }
            catch (Exception eb)
            {

            }

            // Events is always replaced, so a contact with neither date still gets an empty event
            // set.
            Aspose.Email.Mapi.MapiContactEventPropertySet mapiContactProperties = new Aspose.Email.Mapi.MapiContactEventPropertySet();
            try
            {
                // Birthday is a string here. Null or empty skips parsing, and text that Parse
                // rejects leaves that date unset without affecting the anniversary.
                if (contact.Birthday != null && contact.Birthday.ToString() != "")
                {
                    try
                    {
                        mapiContactProperties.Birthday = DateTime.Parse(contact.Birthday);
                    }
                    catch (Exception exx)
                    {
                    }
                }
                if (contact.WeddingAnniversary != null && contact.WeddingAnniversary.ToString() != "")
                {
                    try
                    {
                        mapiContactProperties.WeddingAnniversary = DateTime.Parse(contact.WeddingAnniversary);
                    }
                    catch (Exception exx)
                    {
                    }
                }
            }
            catch (Exception exx)
            {
            }
            aMapiContact.Events = mapiContactProperties;

            try
            {
                // File.Exists returns false for a null or missing path, so such contacts get no
                // photo. Any photo is tagged as JPEG.
                if (File.Exists(contact.PhotoPath))
                {
                    byte[] imageBytes = File.ReadAllBytes(contact.PhotoPath);
                    Aspose.Email.Mapi.MapiContactPhoto photo = new Aspose.Email.Mapi.MapiContactPhoto(imageBytes, Aspose.Email.Mapi.MapiContactPhotoImageFormat.Jpg);
                    aMapiContact.Photo = photo;
                }
            }
            catch (Exception exx)
            {
            }

            if (servertype == "Gmail API" || servertype == "Microsoft exchange")
            {
                if (office365orLiveconnection)
                {
                    createContactItemInFolder(exchService: exservices, folderId: "contact", contact: aMapiContact);

                }
            }
            else
            {
                try
                {
                    if (currentFolder != null)
                    {
                        currentFolder.AddMapiMessageItem(aMapiContact);
                    }
                }
                catch (Exception exx)
                {
                }
            }
        }

        /// <summary>
        /// Builds the same MapiJournal as AddActivity and writes it to OutPutPath only when types
        /// is "MSG". Any other type, including "OFT", writes nothing, and save errors are dropped.
        /// </summary>
        public void AddActivityToMSG(IPMActivity szActivity, string OutPutPath, string types)
        {
            if (!isLicense)
            {
                return;
            }
            Aspose.Email.Mapi.MapiJournal journal = new Aspose.Email.Mapi.MapiJournal();

            // fill values for required properties of apppointment object
            try
            {

                // Fields are filled exactly as in AddActivity, including the empty descriptions.
                journal.Subject = szActivity.Subject;
                journal.Body = szActivity.Body;
                journal.Description = "";
                journal.BriefDescription = "";
                if (szActivity.StartDate != null && szActivity.StartDate != "")
                {
                    try
                    {
                        journal.StartTime = DateTime.Parse(szActivity.StartDate);
                    }
                    catch (Exception exx)
                    {
                    }
                }
                if (szActivity.EndDate != null && szActivity.EndDate != "")
                {
                    try
                    {
                        journal.EndTime = DateTime.Parse(szActivity.EndDate);
                    }
                    catch (Exception exx)
                    {
                    }
                }

                //add attachments ,if any in journal object
                if (szActivity.Attachments.Count() > 0)
                {
                    foreach (string atchmntFilePath in szActivity.Attachments)
                    {
                        if (File.Exists(atchmntFilePath))
                        {
                            try
                            {
                                byte[] data = File.ReadAllBytes(atchmntFilePath);  /* Read all bytes off the attachment file*/
                                string atchmntFileName = Path.GetFileName(atchmntFilePath); /* Extract file name from attachment file path*/
                                journal.Attachments.Add(atchmntFileName, @data);
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                // Only "MSG" saves; other values leave the built journal unwritten.
                if (types == "MSG")
                {
                    journal.Save(OutPutPath);
                }
            }
            catch (Exception exx)
            {
            }


        }
        /// <summary>
        /// Writes a task to OutPutPath. For "OFT" it writes an HTML fragment as UTF-8 text rather
        /// than a MAPI file. For "MSG" it builds a MapiTask the way AddTask does and saves it as
        /// MSG. Any other type builds the task but writes nothing.
        /// </summary>
        public void AddTaskToMsg(IPMTask szTask, string OutPutPath, string types)
        {
            if (!isLicense)
            {
                return;
            }
            // The "OFT" output is plain UTF-8 HTML text: labelled TaskObjectDiv lines for the
            // non-empty fields, then the description.
            if (types == "OFT")
            {
                StringBuilder stringbuilder = new StringBuilder();
                try
                {
                    string bodystring = "";
                    if (!string.IsNullOrEmpty(szTask.Subject))
                    {
                        stringbuilder.Append(string.Format("<div class=\"TaskObjectDiv\">Task Subject: {0}</div>",
                                    szTask.Subject));
                    }
                    if (!string.IsNullOrEmpty(szTask.StartDate))
                    {
                        stringbuilder.Append(string.Format("<div class=\"TaskObjectDiv\">Start Date: {0}</div>",
                                   szTask.StartDate));
                    }
                    if (!string.IsNullOrEmpty(szTask.DueDate))
                    {
                        stringbuilder.Append(string.Format("<div class=\"TaskObjectDiv\">Due Date: {0}</div>",
                                    szTask.DueDate));
                    }
                    if (!string.IsNullOrEmpty(szTask.ActualEffort.ToString()))
                    {
                        stringbuilder.Append(string.Format("<div class=\"TaskObjectDiv\">Actual Effort: {0}</div>",
                                    szTask.ActualEffort.ToString()));
                    }
                    // indicate beginning of email body message
                    if (!string.IsNullOrEmpty(szTask.Body))
                    {
                        bodystring = szTask.Body;

                        // CRLF pairs become "</br>" so the text keeps its line breaks when the
                        // fragment is shown as HTML. A lone "\n" is left as it is.
                        bodystring = bodystring.Replace("\r\n", "</br>");
                    }
                    // Example: Subject "Call" and Body "a\r\nb" with no dates give the "Task
                    // Subject: Call" div, the "Actual Effort" div (present whenever ActualEffort
                    // has non-empty text), then "</br>TASK DESCRIPTION : a</br>b".
                    bodystring = stringbuilder.ToString() + "</br>" + "TASK DESCRIPTION : " + bodystring;
                    try
                    {
                        // FileMode.Create replaces an existing file, and FileShare.None keeps
                        // other openers out until Close.
                        System.IO.FileStream outputWriter = new System.IO.FileStream(OutPutPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                        byte[] msgByteBuffer = System.Text.Encoding.UTF8.GetBytes(bodystring);
                        outputWriter.Write(msgByteBuffer, 0, msgByteBuffer.Length);
                        outputWriter.Close();
                    }
                    catch
                    {
                    }
                }
                catch
                {

                }
            }
            else
            {

                Aspose.Email.Mapi.MapiTask task;

                task = new Aspose.Email.Mapi.MapiTask();

                try
                {


                    task.Subject = szTask.Subject;
                    try
                    {
                        if (szTask.Body != "")
                        {
                            task.Body = szTask.Body;
                        }
                        else if (szTask.HTMLBody != "")
                        {
                            task.SetBodyContent(szTask.HTMLBody, Aspose.Email.Mapi.BodyContentType.HTML);
                        }
                        else if (szTask.RTFBody != "")
                        {
                            task.SetBodyContent(szTask.RTFBody, Aspose.Email.Mapi.BodyContentType.RTF);
                        }
                        else
                        {
                            task.Body = szTask.Body;
                        }
                    }
                    catch
                    {

                    }
                    task.PercentComplete = szTask.PercentComplete;
                    task.EstimatedEffort = szTask.EstimatedEffort;
                    task.ActualEffort = szTask.ActualEffort;
                    task.History = Aspose.Email.Mapi.MapiTaskHistory.Assigned;
                    task.LastUpdate = DateTime.Now;
                    task.Users.Owner = szTask.Owner;
                    if (szTask.StartDate != null && szTask.StartDate != "")
                    {
                        try
                        {
                            task.StartDate = DateTime.Parse(szTask.StartDate);
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                    if (szTask.DueDate != null && szTask.DueDate != "")
                    {
                        try
                        {
                            task.DueDate = DateTime.Parse(szTask.DueDate);
                        }
                        catch (Exception exx)
                        {
                        }
                    }

                    //add attachments ,if any in task object
                    if (szTask.Attachments.Count() > 0)
                    {
                        foreach (string atchmntFilePath in szTask.Attachments)
                        {
                            if (File.Exists(atchmntFilePath))
                            {
                                try
                                {
                                    byte[] data = File.ReadAllBytes(atchmntFilePath);  /* Read all bytes off the attachment file*/
                                    string atchmntFileName = Path.GetFileName(atchmntFilePath); /* Extract file name from attachment file path*/
                                    task.Attachments.Add(atchmntFileName, @data);
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // Types other than "MSG" fall through without saving.
                    if (types == "MSG")
                    {

                        task.Save(OutPutPath , Aspose.Email.Mapi.TaskSaveFormat.Msg);
                    }
                }
                catch (Exception exx)
                {

                }

            }

        }

        /// <summary>
        /// Writes a note to OutPutPath. "OFT" gives the same kind of UTF-8 HTML fragment as
        /// AddTaskToMsg, with only the subject before the description. "MSG" saves a MapiNote as
        /// MSG, and any other type writes nothing.
        /// </summary>
        public void AddNotesToMSG(IPMNotes szNotes, string OutPutPath, string types)
        {
            if (!isLicense)
            {
                return;
            }
            if (types == "OFT")
            {
                StringBuilder stringbuilder = new StringBuilder();
                try
                {
                    string bodystring = "";
                    if (!string.IsNullOrEmpty(szNotes.Subject))
                    {
                        stringbuilder.Append(string.Format("<div class=\"TaskObjectDiv\">Note Subject: {0}</div>",
                                    szNotes.Subject));
                    }
                    // indicate beginning of email body message
                    if (!string.IsNullOrEmpty(szNotes.Body))
                    {
                        bodystring = szNotes.Body;

                        bodystring = bodystring.Replace("\r\n", "</br>");
                    }
                    // Example: Subject "Plan" and Body "x" give the "Note Subject: Plan" div
                    // followed by "</br>NOTE DESCRIPTION : x"; with both empty the file holds only
                    // "</br>NOTE DESCRIPTION : ".
                    bodystring = stringbuilder.ToString() + "</br>" + "NOTE DESCRIPTION : " + bodystring;
                    try
                    {
                        System.IO.FileStream outputWriter = new System.IO.FileStream(OutPutPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                        byte[] msgByteBuffer = System.Text.Encoding.UTF8.GetBytes(bodystring);
                        outputWriter.Write(msgByteBuffer, 0, msgByteBuffer.Length);
                        outputWriter.Close();
                    }
                    catch
                    {
                    }
                }
                catch
                {

                }
            }
            else
            {
                Aspose.Email.Mapi.MapiNote aMapiNote;

                aMapiNote = new Aspose.Email.Mapi.MapiNote();

                try
                {
                    aMapiNote.Subject = szNotes.Subject;
                    try
                    {
                        if (szNotes.Body != "")
                        {
                            aMapiNote.Body = szNotes.Body;
                        }
                        else if (szNotes.HTMLBody != "")
                        {
                            aMapiNote.SetBodyContent(szNotes.HTMLBody, Aspose.Email.Mapi.BodyContentType.HTML);
                        }
                        else if (szNotes.RTFBody != "")
                        {
                            aMapiNote.SetBodyContent(szNotes.RTFBody, Aspose.Email.Mapi.BodyContentType.RTF);
                        }
                        else
                        {
                            aMapiNote.Body = szNotes.Body;
                        }
                    }
                    catch
                    {

                    }
                }
                catch
                {
                }
                try
                {
                    if (types == "MSG")
                    {
                        aMapiNote.Save(OutPutPath ,Aspose.Email.Mapi.NoteSaveFormat.Msg);
                    }
                }
                catch (Exception exx)
                {

                }
            }

        }


        /// <summary>
        /// Writes an appointment to OutPutPath. "OFT" gives a UTF-8 HTML fragment with start, end,
        /// location and subject divs followed by "Meeting Body : " and the body. "MSG" saves a
        /// MapiCalendar as MSG, and every other type, including empty, saves it as an ICS calendar
        /// file.
        /// </summary>
        public void AddAppointmentToMSG(IPMAppointment szAppointment, string OutPutPath, string types)
        {
            if (!isLicense)
            {
                return;
            }
            if (types == "OFT")
            {

                StringBuilder stringbuilder = new StringBuilder();
                try
                {
                    string bodystring = "";
                    if (!string.IsNullOrEmpty(szAppointment.StartDate))
                    {
                        stringbuilder.Append(string.Format("<div class=\"AppointmentObjectDiv\">Meeting Start Time: {0}</div>" ,szAppointment.StartDate));                                   
                    }
                    if (!string.IsNullOrEmpty(szAppointment.EndDate))
                    {
                        stringbuilder.Append(string.Format("<div class=\"AppointmentObjectDiv\">Meeting End Time: {0}</div>" ,szAppointment.EndDate));                                
                    }
                    if (!string.IsNullOrEmpty(szAppointment.Location))
                    {
                        stringbuilder.Append(string.Format("<div class=\"AppointmentObjectDiv\">Meeting Location: {0}</div>" ,szAppointment.Location));              
                    }
                    if (!string.IsNullOrEmpty(szAppointment.Subject))
                    {
                        stringbuilder.Append(string.Format("<div class=\"AppointmentObjectDiv\">Meeting Subject: {0}</div>" ,szAppointment.Subject));                           
                    }
                    if (!string.IsNullOrEmpty(szAppointment.Body))
                    {
                        bodystring = szAppointment.Body;

                        bodystring = bodystring.Replace("\r\n", "</br>");
                    }
                    // Example: only Location "Room 4" and Body "x" give the "Meeting Location:
                    // Room 4" div, then "</br>Meeting Body : x".
                    bodystring = stringbuilder.ToString() + "</br>" + "Meeting Body : " + bodystring;
                    // save message to storage
                    try
                    {
                        System.IO.FileStream outputWriter = new System.IO.FileStream(OutPutPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                        byte[] msgByteBuffer = System.Text.Encoding.UTF8.GetBytes(bodystring);
                        outputWriter.Write(msgByteBuffer, 0, msgByteBuffer.Length);
                        outputWriter.Close();
                    }
                    catch
                    {

                    }
                }
                catch
                {

                }
            }
            else
            {
                Aspose.Email.Mapi.MapiCalendar appointment;

                appointment = new Aspose.Email.Mapi.MapiCalendar();


                // fill values for required properties of apppointment object
                try
                {
                    if (szAppointment.StartDate != null && szAppointment.StartDate != "")
                    {
                        try
                        {
                            appointment.StartDate = DateTime.Parse(szAppointment.StartDate);
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                    if (szAppointment.EndDate != null && szAppointment.EndDate != "")
                    {
                        try
                        {
                            appointment.EndDate = DateTime.Parse(szAppointment.EndDate);
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                    appointment.Location = szAppointment.Location;

                    //fill body of appointment
                    appointment.Subject = szAppointment.Subject;
                    try
                    {
                        if (szAppointment.Body != "")
                        {
                            appointment.Body = szAppointment.Body;
                        }
                        else if (szAppointment.HTMLBody != "")
                        {
                            appointment.SetBodyContent(szAppointment.HTMLBody, Aspose.Email.Mapi.BodyContentType.HTML);
                        }
                        else if (szAppointment.RTFBody != "")
                        {
                            appointment.SetBodyContent(szAppointment.RTFBody, Aspose.Email.Mapi.BodyContentType.RTF);
                        }
                        else
                        {
                            appointment.Body = szAppointment.Body;
                        }
                    }
                    catch
                    {

                    }
                    //add attachments ,if any in appointment object
                    if (szAppointment.Attachments.Count() > 0)
                    {
                        foreach (string atchmntFilePath in szAppointment.Attachments)
                        {
                            if (File.Exists(atchmntFilePath))
                            {
                                try
                                {
                                    byte[] data = File.ReadAllBytes(atchmntFilePath);  /* Read all bytes off the attachment file*/
                                    string atchmntFileName = Path.GetFileName(atchmntFilePath); /* Extract file name from attachment file path*/
                                    appointment.Attachments.Add(atchmntFileName, @data);
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    if (types == "MSG")
                    {
                        appointment.Save(OutPutPath, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                    }
                    else
                    {
                        appointment.Save(OutPutPath, Aspose.Email.Calendar.AppointmentSaveFormat.Ics);
                    }
                }
                catch (Exception exx)
                {

                }
            }

        }

        /// <summary>
        /// Writes a contact to OutPutPath. "OFT" gives a UTF-8 HTML fragment with one
        /// ContactObjectDiv per non-empty field. "MSG" saves a MapiContact as MSG, and every other
        /// type saves it as a vCard.
        /// </summary>
        public void AddContactToMSG(IPMContact contact, string OutPutPath, string types)
        {
            if (!isLicense)
            {
                return;
            }
            Aspose.Email.Mapi.MapiContact message;

            // Created before the branch but filled and saved only on the non-OFT path.
            message = new Aspose.Email.Mapi.MapiContact();


            if (types == "OFT")
            {
                StringBuilder stringbuilder = new StringBuilder();
                try
                {
                    string bodystring = "";
                    if (!string.IsNullOrEmpty(contact.DisplayName))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">DisplayName: {0}</div>",
                                    contact.DisplayName));
                    }
                    // FullName is written even when all names are empty, joined with single
                    // spaces: first "A", middle "" and last "C" give "A  C" with two spaces, and
                    // three empty names give just two spaces.
                    stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">FullName: {0}</div>",
                                contact.FirstName + " " + contact.MiddleName + " " + contact.LastName));
                    if (!string.IsNullOrEmpty(contact.CompanyName))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">CompanyName: {0}</div>",
                                   contact.CompanyName));
                    }
                    if (!string.IsNullOrEmpty(contact.Title))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">JobTitle: {0}</div>",
                                    contact.Title));
                    }
                    // The personal home page is labelled "Website"; every other label repeats the
                    // field name.
                    if (!string.IsNullOrEmpty(contact.PersonalHomePage))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Website: {0}</div>",
                                    contact.PersonalHomePage));
                    }
                    if (!string.IsNullOrEmpty(contact.BusinessHomePage))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">BusinessHomePage: {0}</div>",
                                    contact.BusinessHomePage));
                    }
                    if (!string.IsNullOrEmpty(contact.SpouseName))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">SpouseName: {0}</div>",
                                    contact.SpouseName));
                    }
                    if (!string.IsNullOrEmpty(contact.HomeAddress_Address))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">HomeAddress_Address: {0}</div>",
                                    contact.HomeAddress_Address));
                    }
                    if (!string.IsNullOrEmpty(contact.HomeAddress_City))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">HomeAddress_City: {0}</div>",
                                    contact.HomeAddress_City));
                    }
                    if (!string.IsNullOrEmpty(contact.HomeAddress_Country))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">HomeAddress_Country: {0}</div>",
                                    contact.HomeAddress_Country));
                    }
                    if (!string.IsNullOrEmpty(contact.HomeAddress_CountryCode))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">HomeAddress_CountryCode: {0}</div>",
                                    contact.HomeAddress_CountryCode));
                    }
                    if (!string.IsNullOrEmpty(contact.HomeAddress_PostalCode))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">HomeAddress_PostalCode: {0}</div>",
                                    contact.HomeAddress_PostalCode));
                    }
                    if (!string.IsNullOrEmpty(contact.HomeAddress_PostOfficeBox))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">HomeAddress_PostOfficeBox: {0}</div>",
                                    contact.HomeAddress_PostOfficeBox));
                    }
                    if (!string.IsNullOrEmpty(contact.HomeAddress_StateOrProvince))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">HomeAddress_StateOrProvince: {0}</div>",
                                    contact.HomeAddress_StateOrProvince));
                    }
                    if (!string.IsNullOrEmpty(contact.HomeAddress_Street))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">HomeAddress_Street: {0}</div>",
                                    contact.HomeAddress_Street));
                    }
                    if (!string.IsNullOrEmpty(contact.WorkAddress_Address))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">WorkAddress_Address: {0}</div>",
                                    contact.WorkAddress_Address));
                    }
                    if (!string.IsNullOrEmpty(contact.WorkAddress_City))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">WorkAddress_City: {0}</div>",
                                    contact.WorkAddress_City));
                    }
                    if (!string.IsNullOrEmpty(contact.WorkAddress_Country))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">WorkAddress_Country: {0}</div>",
                                    contact.WorkAddress_Country));
                    }
                    if (!string.IsNullOrEmpty(contact.WorkAddress_CountryCode))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">WorkAddress_CountryCode: {0}</div>",
                                    contact.WorkAddress_CountryCode));
                    }
                    if (!string.IsNullOrEmpty(contact.WorkAddress_PostalCode))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">WorkAddress_PostalCode: {0}</div>",
                                    contact.WorkAddress_PostalCode));
                    }
                    if (!string.IsNullOrEmpty(contact.WorkAddress_PostOfficeBox))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">WorkAddress_PostOfficeBox: {0}</div>",
                                    contact.WorkAddress_PostOfficeBox));
                    }
                    if (!string.IsNullOrEmpty(contact.WorkAddress_StateOrProvince))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">WorkAddress_StateOrProvince: {0}</div>",
                                    contact.WorkAddress_StateOrProvince));
                    }
                    if (!string.IsNullOrEmpty(contact.WorkAddress_Street))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">WorkAddress_Street: {0}</div>",
                                   contact.WorkAddress_Street));
                    }
                    if (!string.IsNullOrEmpty(contact.OtherAddress_Address))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">OtherAddress_Address: {0}</div>",
                                    contact.OtherAddress_Address));
                    }
                    if (!string.IsNullOrEmpty(contact.OtherAddress_City))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">OtherAddress_City: {0}</div>",
                                    contact.OtherAddress_City));
                    }
                    if (!string.IsNullOrEmpty(contact.OtherAddress_Country))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">OtherAddress_Country: {0}</div>",
                                    contact.OtherAddress_Country));
                    }
                    if (!string.IsNullOrEmpty(contact.OtherAddress_CountryCode))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">OtherAddress_CountryCode: {0}</div>",
                                    contact.OtherAddress_CountryCode));
                    }
                    if (!string.IsNullOrEmpty(contact.OtherAddress_PostalCode))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">OtherAddress_PostalCode: {0}</div>",
                                    contact.OtherAddress_PostalCode));
                    }
                    if (!string.IsNullOrEmpty(contact.OtherAddress_PostOfficeBox))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">OtherAddress_PostOfficeBox: {0}</div>",
                                    contact.OtherAddress_PostOfficeBox));
                    }
                    if (!string.IsNullOrEmpty(contact.OtherAddress_StateOrProvince))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">OtherAddress_StateOrProvince: {0}</div>",
                                    contact.OtherAddress_StateOrProvince));
                    }
                    if (!string.IsNullOrEmpty(contact.OtherAddress_Street))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">OtherAddress_Street: {0}</div>",
                                    contact.OtherAddress_Street));
                    }
                    if (!string.IsNullOrEmpty(contact.Email1_DisplayName))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Email1_DisplayName: {0}</div>",
                                    contact.Email1_DisplayName));
                    }
                    if (!string.IsNullOrEmpty(contact.Email1_EmailAddress))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Email1_EmailAddress: {0}</div>",
                                    contact.Email1_EmailAddress));
                    }
                    if (!string.IsNullOrEmpty(contact.Email2_DisplayName))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Email2_DisplayName: {0}</div>",
                                    contact.Email2_DisplayName));
                    }
                    if (!string.IsNullOrEmpty(contact.Email2_EmailAddress))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Email2_EmailAddress: {0}</div>",
                                    contact.Email2_EmailAddress));
                    }
                    if (!string.IsNullOrEmpty(contact.Email3_DisplayName))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Email3_DisplayName: {0}</div>",
                                    contact.Email3_DisplayName));
                    }
                    if (!string.IsNullOrEmpty(contact.Email3_EmailAddress))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Email3_EmailAddress: {0}</div>",
                                    contact.Email3_EmailAddress));
                    }
                    if (!string.IsNullOrEmpty(contact.AssistantTelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">AssistantTelephoneNumber: {0}</div>",
                                    contact.AssistantTelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.Business2TelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Business2TelephoneNumber: {0}</div>",
                                    contact.Business2TelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.BusinessTelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">BusinessTelephoneNumber: {0}</div>",
                                    contact.BusinessTelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.CallbackTelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">CallbackTelephoneNumber: {0}</div>",
                                    contact.CallbackTelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.HomeFax_FaxNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">HomeFax_FaxNumber: {0}</div>",
                                    contact.HomeFax_FaxNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.BusinessFax_FaxNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">BusinessFax_FaxNumber: {0}</div>",
                                    contact.BusinessFax_FaxNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.CarTelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">CarTelephoneNumber: {0}</div>",
                                    contact.CarTelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.CompanyMainTelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">CompanyMainTelephoneNumber: {0}</div>",
                                    contact.CompanyMainTelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.Home2TelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Home2TelephoneNumber: {0}</div>",
                                    contact.Home2TelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.HomeTelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">HomeTelephoneNumber: {0}</div>",
                                    contact.HomeTelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.IsdnNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">IsdnNumber: {0}</div>",
                                    contact.IsdnNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.MobileTelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">MobileTelephoneNumber: {0}</div>",
                                    contact.MobileTelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.OtherTelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">OtherTelephoneNumber: {0}</div>",
                                    contact.OtherTelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.PagerTelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">PagerTelephoneNumber: {0}</div>",
                                    contact.PagerTelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.PrimaryTelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">PrimaryTelephoneNumber: {0}</div>",
                                    contact.PrimaryTelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.RadioTelephoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">RadioTelephoneNumber: {0}</div>",
                                    contact.RadioTelephoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.TelexNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">TelexNumber: {0}</div>",
                                    contact.TelexNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.TtyTddPhoneNumber))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">TtyTddPhoneNumber: {0}</div>",
                                    contact.TtyTddPhoneNumber));
                    }
                    if (!string.IsNullOrEmpty(contact.Initials))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Initials: {0}</div>",
                                    contact.Initials));
                    }
                    if (!string.IsNullOrEmpty(contact.Nickname))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Nickname: {0}</div>",
                                    contact.Nickname));
                    }
                    if (!string.IsNullOrEmpty(contact.OfficeLocation))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">OfficeLocation: {0}</div>",
                                    contact.OfficeLocation));
                    }
                    if (!string.IsNullOrEmpty(contact.DepartmentName))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">DepartmentName: {0}</div>",
                                    contact.DepartmentName));
                    }
                    if (!string.IsNullOrEmpty(contact.Profession))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Profession: {0}</div>",
                                    contact.Profession));
                    }
                    if (!string.IsNullOrEmpty(contact.Birthday))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">Birthday: {0}</div>",
                                    contact.Birthday));
                    }
                    if (!string.IsNullOrEmpty(contact.WeddingAnniversary))
                    {
                        stringbuilder.Append(string.Format("<div class=\"ContactObjectDiv\">WeddingAnniversary: {0}</div>",
                                    contact.WeddingAnniversary));
                    }
                    // indicate beginning of email body message
                    if (!string.IsNullOrEmpty(contact.Body))
                    {
                        bodystring = contact.Body;

                        bodystring = bodystring.Replace("\r\n", "</br>");
                    }
                    // Example: DisplayName "Box" and Body "hi" give the DisplayName div, the
                    // FullName div, then "</br>CONTACT DESCRIPTION : hi".
                    bodystring = stringbuilder.ToString() + "</br>" + "CONTACT DESCRIPTION : " + bodystring;
                    // save message to storage
                    try
                    {
                        System.IO.FileStream outputWriter = new System.IO.FileStream(OutPutPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                        byte[] msgByteBuffer = System.Text.Encoding.UTF8.GetBytes(bodystring);
                        outputWriter.Write(msgByteBuffer, 0, msgByteBuffer.Length);
                        outputWriter.Close();
                    }
                    catch
                    {
                    }
                }
                catch
                {

                }
            }
            else
            {



                try
                {
                    // The same field mapping as AddContact, applied to this local contact; the
                    // first failing assignment skips the rest of the mapping.
                    message.NameInfo = new Aspose.Email.Mapi.MapiContactNamePropertySet(contact.FirstName, contact.MiddleName, contact.LastName);
                    message.NameInfo.DisplayName = contact.DisplayName;

                    message.ProfessionalInfo = new Aspose.Email.Mapi.MapiContactProfessionalPropertySet(contact.CompanyName, contact.Title);

                    message.PersonalInfo.PersonalHomePage = contact.PersonalHomePage;
                    message.PersonalInfo.BusinessHomePage = contact.BusinessHomePage;

                    message.PersonalInfo.SpouseName = contact.SpouseName;


                    message.PhysicalAddresses.HomeAddress.Address = contact.HomeAddress_Address;
                    message.PhysicalAddresses.HomeAddress.City = contact.HomeAddress_City;
                    message.PhysicalAddresses.HomeAddress.Country = contact.HomeAddress_Country;
                    message.PhysicalAddresses.HomeAddress.CountryCode = contact.HomeAddress_CountryCode;
                    message.PhysicalAddresses.HomeAddress.PostalCode = contact.HomeAddress_PostalCode;
                    message.PhysicalAddresses.HomeAddress.PostOfficeBox = contact.HomeAddress_PostOfficeBox;
                    message.PhysicalAddresses.HomeAddress.StateOrProvince = contact.HomeAddress_StateOrProvince;
                    message.PhysicalAddresses.HomeAddress.Street = contact.HomeAddress_Street;

                    message.PhysicalAddresses.WorkAddress.Address = contact.WorkAddress_Address;
                    message.PhysicalAddresses.WorkAddress.City = contact.WorkAddress_City;
                    message.PhysicalAddresses.WorkAddress.Country = contact.WorkAddress_Country;
                    message.PhysicalAddresses.WorkAddress.CountryCode = contact.WorkAddress_CountryCode;
                    message.PhysicalAddresses.WorkAddress.PostalCode = contact.WorkAddress_PostalCode;
                    message.PhysicalAddresses.WorkAddress.PostOfficeBox = contact.WorkAddress_PostOfficeBox;
                    message.PhysicalAddresses.WorkAddress.StateOrProvince = contact.WorkAddress_StateOrProvince;
                    message.PhysicalAddresses.WorkAddress.Street = contact.WorkAddress_Street;

                    message.PhysicalAddresses.OtherAddress.Address = contact.OtherAddress_Address;
                    message.PhysicalAddresses.OtherAddress.City = contact.OtherAddress_City;
                    message.PhysicalAddresses.OtherAddress.Country = contact.OtherAddress_Country;
                    message.PhysicalAddresses.OtherAddress.CountryCode = contact.OtherAddress_CountryCode;
                    message.PhysicalAddresses.OtherAddress.PostalCode = contact.OtherAddress_PostalCode;
                    message.PhysicalAddresses.OtherAddress.PostOfficeBox = contact.OtherAddress_PostOfficeBox;
                    message.PhysicalAddresses.OtherAddress.StateOrProvince = contact.OtherAddress_StateOrProvince;
                    message.PhysicalAddresses.OtherAddress.Street = contact.OtherAddress_Street;

                    message.ElectronicAddresses.Email1.DisplayName = contact.Email1_DisplayName;
                    message.ElectronicAddresses.Email1.EmailAddress = contact.Email1_EmailAddress;

                    message.ElectronicAddresses.Email2.DisplayName = contact.Email2_DisplayName;
                    message.ElectronicAddresses.Email2.EmailAddress = contact.Email2_EmailAddress;

                    message.ElectronicAddresses.Email3.DisplayName = contact.Email3_DisplayName;
                    message.ElectronicAddresses.Email3.EmailAddress = contact.Email3_EmailAddress;

                    message.Telephones.AssistantTelephoneNumber = contact.AssistantTelephoneNumber;
                    message.Telephones.Business2TelephoneNumber = contact.Business2TelephoneNumber;
                    message.Telephones.BusinessTelephoneNumber = contact.BusinessTelephoneNumber;
                    message.Telephones.CallbackTelephoneNumber = contact.CallbackTelephoneNumber;
                    message.ElectronicAddresses.HomeFax.FaxNumber = contact.HomeFax_FaxNumber;
                    message.ElectronicAddresses.BusinessFax.FaxNumber = contact.BusinessFax_FaxNumber;
                    message.Telephones.CarTelephoneNumber = contact.CarTelephoneNumber;
                    message.Telephones.CompanyMainTelephoneNumber = contact.CompanyMainTelephoneNumber;
                    message.Telephones.Home2TelephoneNumber = contact.Home2TelephoneNumber;
                    message.Telephones.HomeTelephoneNumber = contact.HomeTelephoneNumber;
                    message.Telephones.IsdnNumber = contact.IsdnNumber;
                    message.Telephones.MobileTelephoneNumber = contact.MobileTelephoneNumber;
                    message.Telephones.OtherTelephoneNumber = contact.OtherTelephoneNumber;
                    message.Telephones.PagerTelephoneNumber = contact.PagerTelephoneNumber;
                    message.Telephones.PrimaryTelephoneNumber = contact.PrimaryTelephoneNumber;
                    message.Telephones.RadioTelephoneNumber = contact.RadioTelephoneNumber;
                    message.Telephones.TelexNumber = contact.TelexNumber;
                    message.Telephones.TtyTddPhoneNumber = contact.TtyTddPhoneNumber;

                    if (contact.Body != "")
                    {
                        message.Body = contact.Body;
                    }

                    message.NameInfo.Initials = contact.Initials;
                    message.NameInfo.Nickname = contact.Nickname;
                    message.ProfessionalInfo.OfficeLocation = contact.OfficeLocation;
                    message.ProfessionalInfo.DepartmentName = contact.DepartmentName;
                    message.ProfessionalInfo.Profession = contact.Profession;
                }
                catch
                {

                }


                Aspose.Email.Mapi.MapiContactEventPropertySet mapiContactProperties = new Aspose.Email.Mapi.MapiContactEventPropertySet();
                try
                {
                    // Unlike AddContact there is no null test here. A null Birthday throws at
                    // ToString, the outer catch takes it, and the anniversary is skipped too.
                    // Empty strings skip parsing as before.
                    if (contact.Birthday.ToString() != "")
                    {
                        try
                        {
                            mapiContactProperties.Birthday = DateTime.Parse(contact.Birthday);
                        }
                        catch
                        { }
                    }
                    if (contact.WeddingAnniversary.ToString() != "")
                    {
                        try
                        {
                            mapiContactProperties.WeddingAnniversary = DateTime.Parse(contact.WeddingAnniversary);
                        }

                        catch
                        { }
                    }

                }
                catch
                { }
                // Assigned even when both dates failed, so the saved contact always carries an
                // event set.
                message.Events = mapiContactProperties;

                try
                {
                    if (File.Exists(contact.PhotoPath))
                    {
                        byte[] imageBytes = File.ReadAllBytes(contact.PhotoPath);
                        Aspose.Email.Mapi.MapiContactPhoto photo = new Aspose.Email.Mapi.MapiContactPhoto(imageBytes, Aspose.Email.Mapi.MapiContactPhotoImageFormat.Jpg);
                        message.Photo = photo;
                    }
                }
                catch
                {

                }
                try
                {
                    if (types == "MSG")
                    {
                        message.Save(OutPutPath, Aspose.Email.Mapi.ContactSaveFormat.Msg);
                    }
                    else
                    {
                        message.Save(OutPutPath, Aspose.Email.Mapi.ContactSaveFormat.VCard);
                    }
                }
                catch
                {

                }
            }

        }
        /// <summary>
        /// Stores the given Exchange folder path in office365FolderPath and returns it unchanged.
        /// </summary>
        public string SetCurrentOffice365Folder(string FolderPath)
        {
            office365FolderPath = FolderPath;
            return office365FolderPath;

        }

        /// <summary>
        /// Walks or creates a PST folder path below the root and makes the last folder
        /// currentFolder. The path is split on Path.DirectorySeparatorChar, which is '\' on
        /// Windows. Each segment is matched against the display names of the current folder's
        /// direct subfolders, and a missing one is added with no folder class. Example:
        /// "Inbox\Work" on a store that has Inbox but no Work finds Inbox, creates Work inside it
        /// and returns Work's full path.
        /// </summary>
        public string initFolder(string FolderPath)
        {
            try
            {
                string[] arrstr = FolderPath.Split(Path.DirectorySeparatorChar);
                // This local hides the currentFolder field during the walk. The field is assigned
                // only at the end of the try, and the return below, being outside the try, reads
                // the field.
                FolderInfo currentFolder = pstStore.RootFolder;
                foreach (var item in arrstr)
                {
                    if (pstStore != null)
                    {
                        // A failure at one segment leaves the walk where it was, so the next
                        // segment is looked up or created one level higher than the path says.
                        try
                        {
                            var subfolder = currentFolder.EnumerateFolders();
                            bool isSubfolder = false;
                            foreach (var sr in subfolder)
                            {
                                // The loop does not stop at the first match, so when several
                                // subfolders share a name the last one enumerated wins.
                                if (sr.DisplayName == item)
                                {
                                    isSubfolder = true;
                                    currentFolder = sr;
                                }
                            }
                            if (!isSubfolder)
                            {
                                // No folder class is given here; AddFolder is the variant that
                                // sets one.
                                currentFolder = currentFolder.AddSubFolder(item);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                this.currentFolder = currentFolder;
            }
            catch
            {

            }

            // If the root could not be reached and the field is still null, this call throws to
            // the caller.
            return currentFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Creates the missing folders of a PST path, giving new ones a folder class, and returns
        /// the root folder's full path; unlike initFolder it leaves currentFolder unchanged. Known
        /// aliases are normalised first. Any other type text is passed to AddSubFolder exactly as
        /// given.
        /// </summary>
        public string AddFolder(string folderPath, string FolderType)
        {
            string[] arrstr = folderPath.Split(Path.DirectorySeparatorChar);
            #region "Check Folder Type"
            // Examples of the normalisation: "IPF.StickyNote" becomes "IPF.Note", "Calendar"
            // becomes "IPF.Appointment", "IPM.Activity" becomes "IPF.Journal", "Contacts" becomes
            // "IPF.Contact" and "Tasks" becomes "IPF.Task".
            if (FolderType == "IPF.Note" || FolderType == "IPF.StickyNote")
            {
                FolderType = "IPF.Note";
            }
            else if (FolderType == "IPF.Appointment" || FolderType == "Calendar")
            {
                FolderType = "IPF.Appointment";
            }
            else if (FolderType == "IPM.Activity" || FolderType == "IPF.Journal")
            {
                FolderType = "IPF.Journal";
            }
            else if (FolderType == "IPM.Contact" || FolderType == "Contacts")
            {
                FolderType = "IPF.Contact";
            }
            else if (FolderType == "IPM.Task" || FolderType == "Tasks")
            {
                FolderType = "IPF.Task";
            }
            #endregion
            // RootFolder is read outside any try, so a missing PST throws to the caller.
            FolderInfo currentFolder = pstStore.RootFolder;
            foreach (var item in arrstr)
            {
                if (pstStore != null)
                {
                    try
                    {
                        var subfolder = currentFolder.EnumerateFolders();
                        bool isSubfolder = false;
                        foreach (var sr in subfolder)
                        {
                            if (sr.DisplayName == item)
                            {
                                isSubfolder = true;
                                currentFolder = sr;
                            }
                        }
                        if (!isSubfolder)
                        {
                            // With no type given, the class is inferred from the first missing
                            // segment's name. Because FolderType is then no longer empty, that
                            // class also applies to every later missing segment. Example:
                            // "Inbox\Sub" with type "" on a store without Inbox creates both Inbox
                            // and Sub as IPF.Note. A name outside the list keeps the type empty
                            // for that segment. "Notes" gives IPF.StickyNote here, although the
                            // alias step above maps that class to IPF.Note.
                            if (FolderType == "")
                            {
                                if (item == "JrlStP")
                                {
                                    FolderType = "IPF.Journal";
                                }
                                else if (item == "Calendar")
                                {
                                    FolderType = "IPF.Appointment";
                                }
                                else if (item == "Notes")
                                {
                                    FolderType = "IPF.StickyNote";
                                }
                                else if (item == "Inbox")
                                {
                                    FolderType = "IPF.Note";
                                }
                                else if (item == "Tasks")
                                {
                                    FolderType = "IPF.Task";
                                }
                                else if (item == "Contacts")
                                {
                                    FolderType = "IPF.Contact";
                                }
                            }
                            // The new folder becomes the parent for the next segment.
                            currentFolder = currentFolder.AddSubFolder(item, FolderType);
                        }
                    }
                    catch
                    {
                    }
                }

            }
            // Returns the root's path, not the created folder's; initFolder is the call that
            // returns the final folder's path and sets currentFolder.
            return pstStore.RootFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Converts an EML file to a standalone MSG using the same header, flag, attachment and
        /// body steps as the PST path of AddMail. A missing source writes nothing, and every
        /// failure, parse and save errors included, is swallowed.
        /// </summary>
        public void EMLtoMSGConverter(string sourcePath, string DestinationPath)
        {
            if (!isLicense)
            {
                return;
            }
            try
            {
                if (File.Exists(sourcePath))
                {
                    Mime phisicalmimeMail = Mime.Parse(sourcePath);  //instanse obj from emlpath

                    MimeEntity[] et = phisicalmimeMail.MimeEntities;
                    Aspose.Email.Mapi.MapiMessage aMessages = new Aspose.Email.Mapi.MapiMessage();
                    if (et != null)
                    {
                        try
                        {
                            GetMessageHeader(phisicalmimeMail, aMessages);
                            aMessages.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.msgflagRead);
                        }
                        catch { }
                        int IAttachs = phisicalmimeMail.Attachments.Length;
                        for (int m = 0; m < IAttachs; m++)
                        {
                            if (phisicalmimeMail.Attachments[m].ContentDisposition_FileName != null)
                            {
                                try
                                {
                                    aMessages.Attachments.Add(phisicalmimeMail.Attachments[m].ContentDisposition_FileName, phisicalmimeMail.Attachments[m].Data);
                                }
                                catch
                                {
                                    try
                                    {
                                        aMessages.Attachments.Add(phisicalmimeMail.Attachments[m].ContentDisposition_FileName, phisicalmimeMail.Attachments[m].DataEncoded);
                                    }
                                    catch
                                    {

                                    }

                                }
                            }
                        }
                        try
                        {
                            if (phisicalmimeMail.BodyHtml != null)
                            {

                                aMessages.SetBodyContent(phisicalmimeMail.BodyHtml, Aspose.Email.Mapi.BodyContentType.HTML);
                            }
                            else if (phisicalmimeMail.BodyText != null)
                            {
                                if (phisicalmimeMail.BodyText.Contains("/p"))
                                {
                                    aMessages.SetBodyContent(phisicalmimeMail.BodyText, Aspose.Email.Mapi.BodyContentType.RTF);
                                }
                                else
                                {
                                    aMessages.SetBodyContent(phisicalmimeMail.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
                                }
                            }
                            else
                            {
                                int mr = phisicalmimeMail.MimeEntities.Length;
                                if (mr > 0)
                                {
                                    for (int v = 0; v < mr; v++)
                                    {
                                        MimeEntity message2 = phisicalmimeMail.MimeEntities[v];
                                        if (message2.Data != null)
                                        {
                                            byte[] data = message2.Data;
                                            aMessages.SetBodyContent(BytesToStringConverted(data), Aspose.Email.Mapi.BodyContentType.RTF);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    aMessages.Save(DestinationPath);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes an EML file as UTF-8 HTML text: a header block from GetMessageHTMLHeader, an
        /// attachment line for each attachment, then the body. An HTML body gets the header block
        /// inserted just after its &lt;head&gt; tag by ReplaceHead. A text or entity body has its
        /// CRLF pairs turned into "&lt;/br&gt;" and is appended after the header block and a
        /// "&lt;/br&gt;".
        /// </summary>
        public void EMLtoHTMLConverter(string sourcePath, string DestinationPath)
        {
            if (!isLicense)
            {
                return;
            }
            try
            {
                bool isTrue = false;
                if (File.Exists(sourcePath))
                {
                    Mime phisicalmimeMail = Mime.Parse(sourcePath);  //instanse obj from emlpath

                    MimeEntity[] et = phisicalmimeMail.MimeEntities;
                    Aspose.Email.Mapi.MapiMessage aMessages = new Aspose.Email.Mapi.MapiMessage();
                    StringBuilder body = new StringBuilder();
                    int index = sourcePath.LastIndexOf(@"\");
                    string dirPath = sourcePath.Substring(0, index);
                    string body_eml_html = "";
                    if (et != null)
                    {
                        try
                        {
                            // The header HTML is collected in body, the same builder that receives
                            // the attachment lines.
                            GetMessageHTMLHeader(phisicalmimeMail, body);
                            aMessages.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.msgflagRead);
                        }
                        catch { }
                        int IAttachs = phisicalmimeMail.Attachments.Length;
                        for (int m = 0; m < IAttachs; m++)
                        {
                            // Each attachment adds an "Attachment : " label; its file name and a
                            // comma follow only when a Content-Disposition file name exists.
                            body.Append("<div class=\"AttachmentDiv\"><span>Attachment : </span>");
                            if (phisicalmimeMail.Attachments[m].ContentDisposition_FileName != null)
                            {
                                try
                                {
                                    body.Append(phisicalmimeMail.Attachments[m].ContentDisposition_FileName);
                                    body.Append(",");
                                }
                                catch (Exception exx)
                                {
                                }
                            }
                        }
                        try
                        {
                            if (phisicalmimeMail.BodyHtml != null)
                            {
                                body_eml_html = phisicalmimeMail.BodyHtml;
                                // isTrue records that the body is full HTML, which later chooses
                                // between ReplaceHead and plain concatenation.
                                isTrue = true;
                            }
                            else if (phisicalmimeMail.BodyText != null)
                            {
                                // Both outcomes of the "/p" test treat the text the same way here;
                                // the RTF distinction used by the MSG path does not apply to HTML
                                // output.
                                if (phisicalmimeMail.BodyText.Contains("/p"))
                                {
                                    body_eml_html = phisicalmimeMail.BodyText;
                                    body_eml_html = body_eml_html.Replace("\r\n", "</br>");
                                }
                                else
                                {
                                    body_eml_html = phisicalmimeMail.BodyText;
                                    body_eml_html = body_eml_html.Replace("\r\n", "</br>");
                                }
                            }
                            else
                            {
                                int mr = phisicalmimeMail.MimeEntities.Length;
                                if (mr > 0)
                                {
                                    // As in AddMail, each data-bearing entity overwrites the
                                    // previous one, so the last one's text is used.
                                    for (int v = 0; v < mr; v++)
                                    {
                                        MimeEntity message2 = phisicalmimeMail.MimeEntities[v];
                                        if (message2.Data != null)
                                        {
                                            byte[] data = message2.Data;
                                            body_eml_html = BytesToStringConverted(data);
                                            body_eml_html = body_eml_html.Replace("\r\n", "</br>");
                                        }
                                    }
                                }
                            }
                            // Blanks the title inside a head block: "<head><title>Re:
                            // x</title></head>" becomes "<head><title></title></head>". Without
                            // RegexOptions.Singleline, ".*?" stops at line ends, so a title
                            // spanning lines is left alone. The \s* parts allow only whitespace
                            // between the tags.
                            Regex rx = new Regex(@"<head>\s*<title>(.*?)</title>\s*</head>", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                            body_eml_html = rx.Replace(body_eml_html, "<head><title></title></head>");
                            // After the replacement the pattern still matches any head block it
                            // rewrote, so "<html>" is put before the header only when the body had
                            // no such block. A text body, for example, produces output that starts
                            // with "<html>" and then the header.
                            if (!rx.IsMatch(body_eml_html))
                            {
                                body.Insert(0, "<html>");
                            }

                        }
                        catch
                        {                     
                        }
                    }
                    if (!isTrue)
                    {
                        body_eml_html = body.ToString() + "</br>" + body_eml_html;
                    }
                    else
                    {
                        body_eml_html = ReplaceHead(body_eml_html, body.ToString());
                    }
                    // FileMode.Create overwrites an existing destination file.
                    System.IO.FileStream outputWriter = new System.IO.FileStream(DestinationPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                    byte[] msgByteBuffer = System.Text.Encoding.UTF8.GetBytes(body_eml_html);
                    outputWriter.Write(msgByteBuffer, 0, msgByteBuffer.Length);
                    outputWriter.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Puts str2 right after the "&lt;head&gt;" tag of html, or before the whole of html when
        /// there is none. The match is exact and case-sensitive, so "&lt;HEAD&gt;" counts as
        /// missing. Because string.Replace is used, every "&lt;head&gt;" occurrence receives str2,
        /// not only the first. Example: html "&lt;html&gt;&lt;head&gt;&lt;/head&gt;" and str2 "H"
        /// give "&lt;html&gt;&lt;head&gt;H&lt;/head&gt;".
        /// </summary>
        public string ReplaceHead(string html, string str2)
        {
            var head = "<head>";
            Regex regexs = new Regex(head);
            MatchCollection matchs = regexs.Matches(html);
            if (matchs.Count == 0)
            {
                return str2 + html;
            }
            string t1, t2;

            Match ma = matchs[0];
            t1 = ma.Value;
            t2 = t1 + str2;
            html = html.Replace(t1, t2);

            return (html);
        }

        /// <summary>
        /// Same conversion as EMLtoMSGConverter, but the message is saved as MHTML with
        /// SaveOptions.DefaultMhtml.
        /// </summary>
        public void EMLtoMHTMLConverter(string sourcePath, string DestinationPath)
        {
            if (!isLicense)
            {
                return;
            }
            try
            {
                if (File.Exists(sourcePath))
                {
                    Mime phisicalmimeMail = Mime.Parse(sourcePath);  //instanse obj from emlpath

                    MimeEntity[] et = phisicalmimeMail.MimeEntities;
                    Aspose.Email.Mapi.MapiMessage aMessages = new Aspose.Email.Mapi.MapiMessage();
                    if (et != null)
                    {
                        try
                        {
                            GetMessageHeader(phisicalmimeMail, aMessages);
                            aMessages.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.msgflagRead);
                        }
                        catch { }
                        int IAttachs = phisicalmimeMail.Attachments.Length;
                        for (int m = 0; m < IAttachs; m++)
                        {
                            if (phisicalmimeMail.Attachments[m].ContentDisposition_FileName != null)
                            {
                                try
                                {
                                    aMessages.Attachments.Add(phisicalmimeMail.Attachments[m].ContentDisposition_FileName, phisicalmimeMail.Attachments[m].Data);
                                }
                                catch
                                {
                                    try
                                    {
                                        aMessages.Attachments.Add(phisicalmimeMail.Attachments[m].ContentDisposition_FileName, phisicalmimeMail.Attachments[m].DataEncoded);
                                    }
                                    catch
                                    {

                                    }

                                }
                            }
                        }
                        try
                        {
                            if (phisicalmimeMail.BodyHtml != null)
                            {

                                aMessages.SetBodyContent(phisicalmimeMail.BodyHtml, Aspose.Email.Mapi.BodyContentType.HTML);
                            }
                            else if (phisicalmimeMail.BodyText != null)
                            {
                                if (phisicalmimeMail.BodyText.Contains("/p"))
                                {
                                    aMessages.SetBodyContent(phisicalmimeMail.BodyText, Aspose.Email.Mapi.BodyContentType.RTF);
                                }
                                else
                                {
                                    aMessages.SetBodyContent(phisicalmimeMail.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText);
                                }
                            }
                            else
                            {
                                int mr = phisicalmimeMail.MimeEntities.Length;
                                if (mr > 0)
                                {
                                    for (int v = 0; v < mr; v++)
                                    {
                                        MimeEntity message2 = phisicalmimeMail.MimeEntities[v];
                                        if (message2.Data != null)
                                        {
                                            byte[] data = message2.Data;
                                            aMessages.SetBodyContent(BytesToStringConverted(data), Aspose.Email.Mapi.BodyContentType.RTF);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    aMessages.Save(DestinationPath, Aspose.Email.SaveOptions.DefaultMhtml);
                }
            }
            catch
            {
            }
        }

        #region OFfice365 Connection methods
        /// <summary>
        /// Uploads a contact to the folder in folderID and does nothing while it is null.
        /// AddContact checks the licence flag before calling it; ImportOffice365Contact does not.
        /// </summary>
        private void createContactItemInFolder(ExchangeService exchService, string folderId, Aspose.Email.Mapi.MapiContact contact)
        {
            try
            {
                if (folderID != null)
                {
                    CreateNewContactItemInFolder(exchService, folderID.Id, contact);
                }
            }
            catch (Exception exx)
            {
            }
        }
        /// <summary>
        /// Resets the Exchange state and shows the ConnectToLiveOffice365 dialog modally. The
        /// result is true only if the dialog closed without CancelProcess, in which case exservices
        /// holds the dialog's Return_exservices. "Gmail API" opens the dialog with SERVER "Live"
        /// and any other value with SERVER "premise"; the two branches differ in nothing else.
        /// </summary>
        public bool ConnectToLiveOffice365Account(string severtype, string MailBoxName)
        {
            try
            {
                if (severtype == "Gmail API")
                {
                    // Resetting first means a cancelled or failed attempt leaves a fresh,
                    // unconnected service and the flag false rather than the previous connection.
                    exservices = new ExchangeService();
                    office365orLiveconnection = false;
                    ConnectToLiveOffice365 frm = new ConnectToLiveOffice365();
                    frm.MailBoxName = MailBoxName;
                    frm.StartPosition = FormStartPosition.CenterParent;
                    frm.SERVER = "Live";
                    // The dialog receives this instance's product object, whose title the
                    // constructor cleared.
                    frm.pd = _pd;
                    // FormClosed fires before ShowDialog returns, so by the time the flag is
                    // returned below, this handler has already settled it.
                    frm.FormClosed += delegate (object o, FormClosedEventArgs arg)
                    {
                        if (frm != null)
                        {
                            if (!frm.CancelProcess)
                            {
                                try
                                {
                                    exservices = frm.Return_exservices;
                                    office365orLiveconnection = true;
                                }
                                catch
                                {

                                }

                                frm = null;
                            }

                        }

                    };
                    // ShowDialog blocks until the user closes the dialog.
                    frm.ShowDialog();
                }
                else
                {
                    exservices = new ExchangeService();
                    office365orLiveconnection = false;
                    ConnectToLiveOffice365 frm = new ConnectToLiveOffice365();
                    frm.MailBoxName = MailBoxName;
                    frm.StartPosition = FormStartPosition.CenterParent;
                    frm.SERVER = "premise";
                    frm.pd = _pd;
                    frm.FormClosed += delegate (object o, FormClosedEventArgs arg)
                    {
                        if (frm != null)
                        {
                            if (!frm.CancelProcess)
                            {
                                try
                                {
                                    exservices = frm.Return_exservices;
                                    office365orLiveconnection = true;
                                }
                                catch
                                {

                                }

                                frm = null;
                            }

                        }

                    };
                    frm.ShowDialog();
                }
            }
            catch
            {

            }
            return office365orLiveconnection;
        }

        /// <summary>
        /// Walks an Exchange folder path from the mailbox's message-folder root, creating missing
        /// segments with a folder class, and returns the deepest folder reached. The type is
        /// normalised first, and any unrecognised value, empty included, becomes "IPF.Note". Empty
        /// path segments are skipped, so leading, trailing or doubled separators do not add
        /// folders.
        /// </summary>
        private Folder CreateNewFolderIfNecessary(string folderpath, string folderType)
        {
            try
            {
                string[] arrstr = folderpath.Split(Path.DirectorySeparatorChar);
                #region "Check Folder Type"
                // Examples of the normalisation: "IPF.StickyNote" and "IPM.Note" both give
                // "IPF.Note", "Calendar" gives "IPF.Appointment" and "IPM.Activity" gives
                // "IPF.Journal".
                if (folderType == "IPF.Note" || folderType == "IPF.StickyNote")
                {
                    folderType = "IPF.Note";
                }
                else if (folderType == "IPF.Appointment" || folderType == "Calendar")
                {
                    folderType = "IPF.Appointment";
                }
                else if (folderType == "IPM.Activity" || folderType == "IPF.Journal")
                {
                    folderType = "IPF.Journal";
                }
                else if (folderType == "IPM.Contact" || folderType == "Contacts")
                {
                    folderType = "IPF.Contact";
                }
                else if (folderType == "IPM.Task" || folderType == "Tasks")
                {
                    folderType = "IPF.Task";
                }
                else
                {
                    folderType = "IPF.Note";
                }
                #endregion
                // MsgFolderRoot is the root above Inbox and the other user-visible folders, so the
                // first path segment is looked up among those.
                Folder root = Folder.Bind(exservices, WellKnownFolderName.MsgFolderRoot);
                foreach (var item in arrstr)
                {
                    // Empty segments and a missing service both skip the segment without creating
                    // anything.
                    if (item != "" && exservices != null)
                    {
                        try
                        {
                            // FindFolders with this view lists only the direct children of root,
                            // up to int.MaxValue entries, so each segment is looked up one level
                            // below the previous one. The last child with a matching display name
                            // wins.
                            FindFoldersResults folders = exservices.FindFolders(root.Id, new FolderView(Int32.MaxValue));
                            bool isSubfolder = false;
                            foreach (Folder f in folders)
                            {
                                if (f.DisplayName == item)
                                {
                                    isSubfolder = true;
                                    root = f;
                                }
                            }
                            if (!isSubfolder)
                            {
                                if (folderType == "")
                                {
                                    if (item == "Inbox")
                                    {
                                        folderType = "IPF.Note";
                                    }
                                    else if (item == "Calendar")
                                    {
                                        folderType = "IPF.Appointment";
                                    }
                                    else if (item == "JrlStP")
                                    {
                                        folderType = "IPF.Journal";
                                    }
                                    else if (item == "Contacts")
                                    {
                                        folderType = "IPF.Contact";
                                    }
                                    else if (item == "Tasks")
                                    {
                                        folderType = "IPF.Task";
                                    }
                                    else if (item == "Notes")
                                    {
                                        folderType = "IPF.Note";
                                    }
                                    else
                                    {
                                        folderType = "IPF.Note";
                                    }
                                }
                                // A new folder is saved under root and becomes root, so later
                                // segments are created inside it. Example: "Inbox\Projects" with
                                // Inbox present finds Inbox and creates Projects below it.
                                Folder Subfolder = new Folder(exservices);
                                Subfolder.DisplayName = item;
                                Subfolder.FolderClass = folderType;
                                Subfolder.Save(root.Id);
                                root = Subfolder;
                            }
                        }
                        catch (Exception exx)
                        {
                            // A failed segment is reported and the walk continues from the last
                            // folder reached, so later segments nest one level higher than the
                            // path says.
                            MessageBox.Show(exx.Message);
                        }
                    }
                }
                return root;
            }
            catch (Exception exx)
            {
                // A failure binding the root lands here; the caller gets null after the message
                // box.
                MessageBox.Show(exx.Message);
                return null;
            }
        }
        /// <summary>
        /// Resolves or creates the Exchange folder path and stores the result in folderID, which
        /// every Exchange upload wrapper uses as its target. CreateNewFolderIfNecessary reports its
        /// own errors and returns null rather than throwing; folderID then becomes null and later
        /// uploads are skipped. The Inbox fallback runs only for an exception that escapes it.
        /// </summary>
        public Folder InitFolderPathID(string folderpath, string folderType)
        {
            Folder NewFolder = null;
            try
            {
                NewFolder = CreateNewFolderIfNecessary(folderpath, folderType);
                folderID = NewFolder;
                return NewFolder;
            }
            catch (Exception exx)
            {
                // Binds the mailbox's Inbox and makes it the upload target instead.
                NewFolder = Folder.Bind(exservices, WellKnownFolderName.Inbox);
                folderID = NewFolder;
                return NewFolder;
            }
        }
        /// <summary>
        /// Converts a MapiContact into an EWS Contact and saves it in folderId. Each group of
        /// fields has its own try: names, then company, home pages and addresses, then e-mail
        /// entries, then phones with initials, nickname and body. A failure therefore ends only its
        /// own group, and empty values are skipped.
        /// </summary>
        private static void CreateNewContactItemInFolder(ExchangeService exchangeService, FolderId folderId, Aspose.Email.Mapi.MapiContact contact)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Contact message = new Microsoft.Exchange.WebServices.Data.Contact(exchangeService);
                PhysicalAddressEntry outputPhysicalAddressWorkEntry = new PhysicalAddressEntry();
                PhysicalAddressEntry outputPhysicalAddressHomeEntry = new PhysicalAddressEntry();
                PhysicalAddressEntry outputPhysicalAddressOtherEntry = new PhysicalAddressEntry();
                EmailAddress emailAddress1 = new EmailAddress();
                EmailAddress emailAddress2 = new EmailAddress();
                EmailAddress emailAddress3 = new EmailAddress();
                // The display name is set in its own try, so a failure here does not stop the name
                // fields that follow.
                string szDisplayName = contact.NameInfo.DisplayName;
                if (!string.IsNullOrEmpty(szDisplayName))
                {
                    try
                    {
                        message.DisplayName = szDisplayName;
                    }
                    catch
                    {
                    }
                }
                try
                {
                    message.GivenName = contact.NameInfo.GivenName;
                    message.MiddleName = contact.NameInfo.MiddleName;
                    message.Surname = contact.NameInfo.Surname;
                    message.FileAsMapping = FileAsMapping.SurnameCommaGivenName;
                }
                catch
                {
                }
                try
                {
                    string szCompanyName = contact.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(szCompanyName))
                    {
                        message.CompanyName = szCompanyName;
                    }
                    var szDepartmentName = contact.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(szDepartmentName))
                    {
                        message.Department = szDepartmentName;
                    }
                    var szManagerName = contact.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(szManagerName))
                    {
                        message.Manager = szManagerName;
                    }
                    var szOfficeLocation = contact.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(szOfficeLocation))
                    {
                        message.OfficeLocation = szOfficeLocation;
                    }
                    var szProfession = contact.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(szProfession))
                    {
                        message.Profession = szProfession;
                    }
                    var szTitle = contact.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(szTitle))
                    {
                        message.JobTitle = szTitle;
                    }
                    var szAssistant = contact.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(szAssistant))
                    {
                        message.AssistantName = szAssistant;
                    }
                    var szBusinessHomePage = contact.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(szBusinessHomePage))
                    {
                        message.BusinessHomePage = szBusinessHomePage;
                    }
                    var szSpouseName = contact.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(szSpouseName))
                    {
                        message.SpouseName = szSpouseName;
                    }
                    // Both Address and Street feed the EWS Street; when both are set, Street,
                    // written second, wins.
                    var szHomeAddressStreet = contact.PhysicalAddresses.HomeAddress.Address;
                    if (!string.IsNullOrEmpty(szHomeAddressStreet))
                    {
                        outputPhysicalAddressHomeEntry.Street = szHomeAddressStreet;
                    }
                    var szHomeAddressCity = contact.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(szHomeAddressCity))
                    {
                        outputPhysicalAddressHomeEntry.City = szHomeAddressCity;
                    }
                    var szHomeAddressCountry = contact.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(szHomeAddressCountry))
                    {
                        outputPhysicalAddressHomeEntry.CountryOrRegion = szHomeAddressCountry;
                    }
                    // CountryCode is appended straight after the country with no separator:
                    // country "Canada" and code "CA" give "CanadaCA", and a code alone gives just
                    // the code. The work and other addresses do not use CountryCode.
                    var szHomeAddressCountryCode = contact.PhysicalAddresses.HomeAddress.CountryCode;
                    if (!string.IsNullOrEmpty(szHomeAddressCountryCode))
                    {
                        outputPhysicalAddressHomeEntry.CountryOrRegion = outputPhysicalAddressHomeEntry.CountryOrRegion + szHomeAddressCountryCode;
                    }
                    var szHomeAddressPostalCode = contact.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(szHomeAddressPostalCode))
                    {
                        outputPhysicalAddressHomeEntry.PostalCode = szHomeAddressPostalCode;
                    }
                    var szHomeAddressStateOrProvince = contact.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(szHomeAddressStateOrProvince))
                    {
                        outputPhysicalAddressHomeEntry.State = szHomeAddressStateOrProvince;
                    }
                    var szHomeAddressStreet2 = contact.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(szHomeAddressStreet2))
                    {
                        outputPhysicalAddressHomeEntry.Street = szHomeAddressStreet2;
                    }
                    var szWorkAddressStreet = contact.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(szWorkAddressStreet))
                    {
                        outputPhysicalAddressWorkEntry.Street = szWorkAddressStreet;
                    }
                    var szWorkAddressCity = contact.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(szWorkAddressCity))
                    {
                        outputPhysicalAddressWorkEntry.City = szWorkAddressCity;
                    }
                    var szWorkAddressCountry = contact.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(szWorkAddressCountry))
                    {
                        outputPhysicalAddressWorkEntry.CountryOrRegion = szWorkAddressCountry;
                    }
                    var szWorkAddressPostalCode = contact.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(szWorkAddressPostalCode))
                    {
                        outputPhysicalAddressWorkEntry.PostalCode = szWorkAddressPostalCode;
                    }
                    var szWorkAddressStateOrProvince = contact.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(szWorkAddressStateOrProvince))
                    {
                        outputPhysicalAddressWorkEntry.State = szWorkAddressStateOrProvince;
                    }
                    var szWorkAddressStreet2 = contact.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(szWorkAddressStreet2))
                    {
                        outputPhysicalAddressWorkEntry.Street = szWorkAddressStreet2;
                    }
                    var szOtherAddressStreet = contact.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(szOtherAddressStreet))
                    {
                        outputPhysicalAddressOtherEntry.Street = szOtherAddressStreet;
                    }
                    var szOtherAddressCity = contact.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(szOtherAddressCity))
                    {
                        outputPhysicalAddressOtherEntry.City = szOtherAddressCity;
                    }
                    var szOtherAddressCountry = contact.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(szOtherAddressCountry))
                    {
                        outputPhysicalAddressOtherEntry.CountryOrRegion = szOtherAddressCountry;
                    }
                    var szOtherAddressPostalCode = contact.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(szOtherAddressPostalCode))
                    {
                        outputPhysicalAddressOtherEntry.PostalCode = szOtherAddressPostalCode;
                    }
                    var szOtherAddressStateOrProvince = contact.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(szOtherAddressStateOrProvince))
                    {
                        outputPhysicalAddressOtherEntry.State = szOtherAddressStateOrProvince;
                    }
                    var szOtherAddressStreet2 = contact.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(szOtherAddressStreet2))
                    {
                        outputPhysicalAddressOtherEntry.Street = szOtherAddressStreet2;
                    }
                    // All three address entries are assigned, whether or not any of their fields
                    // was filled.
                    message.PhysicalAddresses[PhysicalAddressKey.Home] = outputPhysicalAddressHomeEntry;
                    message.PhysicalAddresses[PhysicalAddressKey.Business] = outputPhysicalAddressWorkEntry;
                    message.PhysicalAddresses[PhysicalAddressKey.Other] = outputPhysicalAddressOtherEntry;
                }
                catch
                {
                }
                try
                {
                    // An e-mail entry is attached only if it has a name or an address, tracked by
                    // these flags, so unused slots stay unset.
                    bool m_bEmailAddress1 = false;
                    var szElectronicAddressesEmail1DisplayName = contact.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(szElectronicAddressesEmail1DisplayName))
                    {
                        emailAddress1.Name = szElectronicAddressesEmail1DisplayName;
                        m_bEmailAddress1 = true;
                    }
                    var szElectronicAddressesEmail1EmailAddress = contact.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(szElectronicAddressesEmail1EmailAddress))
                    {
                        emailAddress1.Address = szElectronicAddressesEmail1EmailAddress;
                        m_bEmailAddress1 = true;
                    }

                    bool m_bEmailAddress2 = false;
                    var szElectronicAddressesEmail2DisplayName = contact.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(szElectronicAddressesEmail2DisplayName))
                    {
                        emailAddress2.Name = szElectronicAddressesEmail2DisplayName;
                        m_bEmailAddress2 = true;
                    }
                    var szElectronicAddressesEmail2EmailAddress = contact.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(szElectronicAddressesEmail2EmailAddress))
                    {
                        emailAddress2.Address = szElectronicAddressesEmail2EmailAddress;
                        m_bEmailAddress2 = true;
                    }
                    bool m_bEmailAddress3 = false;
                    var szElectronicAddressesEmail3DisplayName = contact.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(szElectronicAddressesEmail3DisplayName))
                    {
                        emailAddress3.Name = szElectronicAddressesEmail3DisplayName;
                        m_bEmailAddress3 = true;
                    }
                    var szElectronicAddressesEmail3EmailAddress = contact.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(szElectronicAddressesEmail3EmailAddress))
                    {
                        emailAddress3.Address = szElectronicAddressesEmail3EmailAddress;
                        m_bEmailAddress3 = true;
                    }
                    // Slots are keyed independently, so a contact with only Email3 filled sets
                    // EmailAddress3 and leaves the first two empty.
                    if (m_bEmailAddress1)
                    {
                        message.EmailAddresses[EmailAddressKey.EmailAddress1] = emailAddress1;
                    }
                    if (m_bEmailAddress2)
                    {
                        message.EmailAddresses[EmailAddressKey.EmailAddress2] = emailAddress2;
                    }
                    if (m_bEmailAddress3)
                    {
                        message.EmailAddresses[EmailAddressKey.EmailAddress3] = emailAddress3;
                    }
                }
                catch
                {
                }
                // Each phone key is written only for a non-empty number; faxes come from the
                // contact's electronic addresses but land in the same phone collection.
                try
                {
                    var szAssistantTelephoneNumber = contact.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(szAssistantTelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.AssistantPhone] = szAssistantTelephoneNumber;
                    }
                    var szBusiness2TelephoneNumber = contact.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(szBusiness2TelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = szBusiness2TelephoneNumber;
                    }
                    var szBusinessTelephoneNumber = contact.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(szBusinessTelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.BusinessPhone] = szBusinessTelephoneNumber;
                    }
                    var szCallbackTelephoneNumber = contact.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(szCallbackTelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.Callback] = szCallbackTelephoneNumber;
                    }
                    var szHomeFax = contact.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(szHomeFax))
                    {
                        message.PhoneNumbers[PhoneNumberKey.HomeFax] = szHomeFax;
                    }
                    var szBusinessFax = contact.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(szBusinessFax))
                    {
                        message.PhoneNumbers[PhoneNumberKey.BusinessFax] = szBusinessFax;
                    }
                    var szCarTelephoneNumber = contact.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(szCarTelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.CarPhone] = szCarTelephoneNumber;
                    }
                    var szCompanyMainTelephoneNumber = contact.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(szCompanyMainTelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = szCompanyMainTelephoneNumber;
                    }
                    var szHome2TelephoneNumber = contact.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(szHome2TelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.HomePhone2] = szHome2TelephoneNumber;
                    }
                    var szHomeTelephoneNumber = contact.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(szHomeTelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.HomePhone] = szHomeTelephoneNumber;
                    }
                    var szIsdnNumber = contact.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(szIsdnNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.Isdn] = szIsdnNumber;
                    }
                    var szMobileTelephoneNumber = contact.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(szMobileTelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.MobilePhone] = szMobileTelephoneNumber;
                    }
                    var szOtherTelephoneNumber = contact.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(szOtherTelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.OtherTelephone] = szOtherTelephoneNumber;
                    }
                    var szPagerTelephoneNumber = contact.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(szPagerTelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.Pager] = szPagerTelephoneNumber;
                    }
                    var szPrimaryTelephoneNumber = contact.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(szPrimaryTelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = szPrimaryTelephoneNumber;
                    }
                    var szRadioTelephoneNumber = contact.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(szRadioTelephoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.RadioPhone] = szRadioTelephoneNumber;
                    }
                    var szTelexNumber = contact.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(szTelexNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.Telex] = szTelexNumber;
                    }
                    var szTtyTddPhoneNumber = contact.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(szTtyTddPhoneNumber))
                    {
                        message.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = szTtyTddPhoneNumber;
                    }
                    var szInitials = contact.NameInfo.Initials;
                    if (!string.IsNullOrEmpty(szInitials))
                    {
                        message.Initials = szInitials;
                    }
                    var szNickname = contact.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(szNickname))
                    {
                        message.NickName = szNickname;
                    }
                    var szBody = contact.Body;
                    if (!string.IsNullOrEmpty(szBody))
                    {
                        message.Body = szBody;
                    }
                }
                catch
                {
                }
                try
                {
                    // Creates the contact in folderId; the error text of a failed save is shown in
                    // a message box.
                    message.Save(folderId);
                }
                catch (Exception exx)
                {
                    MessageBox.Show(exx.Message);
                }
            }
            catch (Exception exx)
            {
                MessageBox.Show(exx.Message);
            }
        }
        /// <summary>
        /// Converts a MapiCalendar into an EWS Appointment (body, file attachments, start, subject,
        /// location and end) and saves it into folderId. These fields share one try, so a failure
        /// on the body skips the dates and subject; each attachment has its own try. A failed save
        /// is shown in a message box, and other errors are dropped.
        /// </summary>
        private static void CreateCalendarItemInFolder(ExchangeService exchangeService, FolderId folderId, Aspose.Email.Mapi.MapiCalendar appointment)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Appointment item = new Microsoft.Exchange.WebServices.Data.Appointment(exchangeService);
                try
                {
                    item.Body = appointment.Body;
                    if (appointment.Attachments.Count > 0)
                    {
                        foreach (var attachment in appointment.Attachments)
                        {
                            try
                            {
                                // Each MAPI attachment is copied by file name and binary content;
                                // one that fails is skipped without notice.
                                item.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }
                    item.Start = appointment.StartDate;
                    item.Subject = appointment.Subject;
                    item.Location = appointment.Location;
                    item.End = appointment.EndDate;
                }
                catch
                {
                }
                try
                {
                    item.Save(folderId);
                }
                catch (Exception exx)
                {
                    MessageBox.Show(exx.Message);
                }
            }
            catch (Exception exx)
            {
            }
        }
        /// <summary>
        /// Stores a note in Exchange as an EmailMessage whose ItemClass is "IPM.StickyNote", with
        /// the note's Body as plain text and its Subject. A failed save is shown in a message box.
        /// </summary>
        private static void CreateStickyNoteItemInFolder(ExchangeService exchangeService, FolderId folderId, Aspose.Email.Mapi.MapiNote note)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.EmailMessage item = new Microsoft.Exchange.WebServices.Data.EmailMessage(exchangeService);
                try
                {
                    item.Body = new MessageBody(BodyType.Text, note.Body);
                    // The item class is what marks this mail item as a sticky note rather than
                    // ordinary mail.
                    item.ItemClass = @"IPM.StickyNote";
                    item.Subject = note.Subject;
                }
                catch
                {
                }
                try
                {
                    item.Save(folderId);
                }
                catch (Exception exx)
                {
                    MessageBox.Show(exx.Message);
                }
            }
            catch (Exception exx)
            {
            }
        }
        /// <summary>
        /// Converts a MapiMessage to its MAPI item form and casts it to MapiTask. A message that is
        /// not a task fails the cast, and the outer catch drops it without a message. The copying
        /// that follows matches the MapiTask overload below.
        /// </summary>
        private static void CreateTaskItemInFolder(ExchangeService exchangeService, FolderId folderId, Aspose.Email.Mapi.MapiMessage message)
        {

            try
            {
                Microsoft.Exchange.WebServices.Data.Task item = new Microsoft.Exchange.WebServices.Data.Task(exchangeService);
                Aspose.Email.Mapi.MapiTask task = (Aspose.Email.Mapi.MapiTask)message.ToMapiMessageItem();
                try
                {
                    item.Body = task.Body;
                    if (task.Attachments.Count > 0)
                    {
                        foreach (var attachment in task.Attachments)
                        {
                            try
                            {
                                item.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Start and due dates are copied as the MapiTask holds them.
                    item.StartDate = task.StartDate;
                    item.Subject = task.Subject;
                    item.DueDate = task.DueDate;
                }
                catch
                {
                }
                try
                {
                    item.Save(folderId);
                }
                catch (Exception exx)
                {
                    MessageBox.Show(exx.Message);
                }
            }
            catch (Exception exx)
            {
            }
        }
        /// <summary>
        /// Copies body, file attachments, start date, subject and due date of a MapiTask into an
        /// EWS Task and saves it into folderId. Percent complete, effort and owner are not copied.
        /// A failed save is shown in a message box.
        /// </summary>
        private static void CreateTaskItemInFolder(ExchangeService exchService, FolderId folderId, Aspose.Email.Mapi.MapiTask task)
        {

            try
            {
                Microsoft.Exchange.WebServices.Data.Task item = new Microsoft.Exchange.WebServices.Data.Task(exchService);
                try
                {
                    item.Body = task.Body;
                    if (task.Attachments.Count > 0)
                    {
                        foreach (var attachment in task.Attachments)
                        {
                            try
                            {
                                item.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }
                    item.StartDate = task.StartDate;
                    item.Subject = task.Subject;
                    item.DueDate = task.DueDate;
                }
                catch
                {

                }

                try
                {
                    item.Save(folderId);
                }
                catch (Exception exx)
                {
                    MessageBox.Show(exx.Message);
                }
            }
            catch (Exception exx)
            {

            }
        }
        /// <summary>
        /// Sends an appointment to the folder in folderID and does nothing while it is null.
        /// </summary>
        private void createCalendarItemInFolder(ExchangeService exchService, string folderId, Aspose.Email.Mapi.MapiCalendar appointment)
        {
            try
            {
                if (folderID != null)
                {
                    CreateCalendarItemInFolder(exchService, folderID.Id, appointment);
                }
            }
            catch (Exception exx)
            {
            }
        }
        /// <summary>
        /// Sends a task to the folder in folderID and does nothing while it is null.
        /// </summary>
        private void createTaskItemInFolder(ExchangeService exchService, string folderId, Aspose.Email.Mapi.MapiTask task)
        {
            try
            {
                if (folderID != null)
                {
                    // The MapiTask argument binds to the MapiTask overload of
                    // CreateTaskItemInFolder by exact type, not to the MapiMessage overload.
                    CreateTaskItemInFolder(exchService, folderID.Id, task);
                }
            }
            catch (Exception exx)
            {
            }
        }
        /// <summary>
        /// Sends a note to the folder in folderID and does nothing while it is null.
        /// </summary>
        private void createStickyNoteInFolder(ExchangeService exchService, string folderId, Aspose.Email.Mapi.MapiNote note)
        {
            try
            {
                if (folderID != null)
                {
                    CreateStickyNoteItemInFolder(exchService, folderID.Id, note);
                }
            }
            catch (Exception exx)
            {
            }
        }

        /// <summary>
        /// Uploads a ready-made MAPI contact straight to Exchange. It checks the connection flag,
        /// but not the licence flag or servertype.
        /// </summary>
        public void ImportOffice365Contact(Aspose.Email.Mapi.MapiContact mContact)
        {
            if (office365orLiveconnection)
            {
                createContactItemInFolder(exchService: exservices, folderId: "contact", contact: mContact);
            }
        }
        /// <summary>
        /// Uploads a ready-made appointment once connected; like the contact import, it does not
        /// check the licence flag.
        /// </summary>
        public void ImportOffice365Calander(Aspose.Email.Mapi.MapiCalendar mAppointment)
        {
            if (office365orLiveconnection)
            {
                createCalendarItemInFolder(exchService: exservices, folderId: "calendar", appointment: mAppointment);
            }
        }

        /// <summary>
        /// Uploads a ready-made task once connected, using the MapiTask path of
        /// createTaskItemInFolder.
        /// </summary>
        public void ImportOffice365Task(Aspose.Email.Mapi.MapiTask mTask)
        {
            if (office365orLiveconnection)
            {
                createTaskItemInFolder(exchService: exservices, folderId: "task", task: mTask);
            }
        }

        /// <summary>
        /// Unlike the other imports, this mail path also requires the licence flag, because
        /// createEMailItemInFolder checks it.
        /// </summary>
        public void ImportOffice365Mail(string emlPath)
        {
            if (office365orLiveconnection)
            {
                createEMailItemInFolder(exchService: exservices, folderId: "inbox", emlPath: emlPath);
            }
        }

        /// <summary>
        /// Unlike the other imports, this one does not check office365orLiveconnection; it relies
        /// only on folderID being set and on exservices.
        /// </summary>
        public void ImportOffice365StickyNote(Aspose.Email.Mapi.MapiNote mapiItems)
        {
            createStickyNoteInFolder(exchService: exservices, folderId: "IPM.StickyNote", note: mapiItems);
        }
        #endregion
    }
}
