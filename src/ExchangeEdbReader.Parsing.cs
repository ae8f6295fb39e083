/*
 * Turns raw values read from an Exchange ESE database into readable mail data. It decodes hex
 * column text, pulls forwarded From/Sent/Date/Subject fields out of a body, splits hex multi-value
 * blobs into one entry per line, formats FILETIME values, and maps node names to table names
 * through TableNames with ResolveParentChecksum as the fallback. ReadMessageBody asks
 * GetRequiredColumns for a column list, builds readers with BuildColumnReaders, calls
 * LoadHeaderColumns, then decodes the MessageBody entry from header.coulmnArrayList into
 * header.MessageBody. Most methods catch every exception and return an empty string or a partial
 * result instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Management;
using System.Data;
using System.Windows.Forms;
using System.Security.Principal;
using System.Runtime.InteropServices;
using Microsoft.Exchange.WebServices.Data;
using System.Text.RegularExpressions;//For Reggex
using System.Text;
using System.Security.Cryptography;
using Microsoft.Isam.Esent.Interop.Windows8;
using Microsoft.Isam.Esent.Interop;
using System.Linq;
using System.Xml.Linq;
using System.Linq.Expressions;
using MEL;

namespace MiroVik
{
    public partial class ExchangeEdbReader
    {
        /// <summary>
        /// Finds forwarded-message header fields inside a body. It splits the text into blocks at
        /// blank lines, walks the blocks from last to first, and fills each of the four outputs
        /// from the first matching block it meets. Each output is filled only once, so the value
        /// comes from the block nearest the end of the text. All outputs are reset first, so the
        /// caller never sees stale values. Any exception leaves the outputs as far as they had been
        /// filled.
        /// </summary>
        private void ExtractForwardedHeaders(ref string from, ref string sent, ref string date, ref string subject, string text)
        {
            from = "";
            sent = "";
            date = "";
            subject = "";
            bool hasHeaders = false;
            // Holds an X-Resent-From value that is used for from only when no From: block is
            // found.
            string resentFrom = "";

            try
            {
                if (!string.IsNullOrEmpty(text))
                {
                    string decoded = "";
                    // Hex-encoded input is decoded with NULs dropped. Non-hex input comes back
                    // unchanged, and an empty decode leaves the original text in place.
                    HexToText(text, ref decoded, true);
                    if (!string.IsNullOrEmpty(decoded))
                    {
                        text = decoded;
                    }
                    // Header parsing goes ahead only when a "\r\n--_" boundary appears after
                    // position 0. Both branches below set hasHeaders, so the Content-Type check
                    // does not change the outcome. Without a boundary no field is extracted, and
                    // from ends up as the still-empty resentFrom.
                    int boundaryIndex = text.LastIndexOf("\r\n--_");
                    if (boundaryIndex > 0)
                    {
                        int contentTypeIndex = text.IndexOf("\r\nContent-Type:");
                        if (contentTypeIndex > 0)
                        {
                            hasHeaders = true;
                        }
                        if (hasHeaders == false)
                        {
                            hasHeaders = true;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(text))
                {
                    if (hasHeaders == true)
                    {
                        // RemoveEmptyEntries drops the empty pieces that runs of blank lines would
                        // produce, so every block has at least one character.
                        string[] blocks = text.Split(new string[] { "\r\n\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                        // After the reverse, index blockIndex + 1 is the block that came before
                        // the current one in the original text. The continuation loops below read
                        // those earlier blocks.
                        Array.Reverse(blocks);

                        if (blocks.Length >= 1)
                        {
                            int blockIndex = -1;
                            foreach (string block in blocks)
                            {
                                blockIndex++;
                                if (!string.IsNullOrEmpty(block))
                                {
                                    // The branches are tested in order: From, then X-Resent-From,
                                    // then Sent, Date and Subject. A block that contains "from:"
                                    // anywhere takes the first branch even if it starts with
                                    // "Sent:", and it is then never tested for the later labels.
                                    if (block.ToLower().Contains("from:") && !block.ToLower().StartsWith("x-resent-from:"))
                                    {
                                        // The block contains "from:", so it has at least five
                                        // characters and this Substring cannot throw. The same
                                        // holds for the 14-, 5-, 5- and 8-character prefixes in
                                        // the branches below.
                                        string fromPrefix = block.Substring(0, 5);
                                        if (fromPrefix.ToLower() == "from:" && string.IsNullOrEmpty(from))
                                        {
                                            // Replace removes every exact-case "From:" in the
                                            // block, not only the leading one.
                                            from = block.Replace("From:", "").Trim();
                                            // Continuation is tried only when the From block
                                            // itself carries none of the other labels. "to:" also
                                            // matches inside longer words, which can stop the
                                            // continuation.
                                            if (
                                                (!from.ToLower().Contains("sent:"))
                                                && (!from.ToLower().Contains("date:"))
                                                && (!from.ToLower().Contains("to:"))
                                                && (!from.ToLower().Contains("subject:"))
                                                && (!from.ToLower().Contains("cc:"))
                                                )
                                            {
                                                if (blocks.Length > blockIndex + 1)
                                                {
                                                    int fromOffset = 0;

                                                    // Appends later blocks in the array, joined with a
                                                    // space, while each one has a CR, LF or tab within
                                                    // its first four characters and contains none of the
                                                    // other labels. For example, "\r\n  Bob" has a break
                                                    // at index 0, is trimmed to "Bob", and "Alice"
                                                    // becomes "Alice Bob". A block with no break in its
                                                    // first four characters, such as "Subject: x", ends
                                                    // the loop.
                                                    do
                                                    {
                                                        fromOffset++;
                                                        if (blocks.Length > blockIndex + fromOffset)
                                                        {
                                                            string nextFrom = blocks[blockIndex + fromOffset];
                                                            int fromBreakIndex = nextFrom.IndexOfAny(new char[] { '\r', '\n', '\t' });
                                                            // A result of -1 means no break character at all. A
                                                            // result above 3 means the block starts with
                                                            // ordinary text. Either case means the block is not
                                                            // a wrapped continuation.
                                                            if (fromBreakIndex < 0 || fromBreakIndex > 3)
                                                            {
                                                                break;
                                                            }
                                                            nextFrom = nextFrom.Trim(new char[] { '\r', '\n', '\t' });
                                                            nextFrom = nextFrom.Trim();
                                                            if (nextFrom.ToLower().Contains("sent:")
                                                                ||
                                                                nextFrom.ToLower().Contains("date:")
                                                                ||
                                                                nextFrom.ToLower().Contains("to:")
                                                                ||
                                                                nextFrom.ToLower().Contains("subject:")
                                                                ||
                                                                nextFrom.ToLower().Contains("cc:"))
                                                            {
                                                                break;
                                                            }
                                                            // Each continuation piece goes through this helper
                                                            // with an empty second argument before it is
                                                            // appended. The first From line itself is not passed
                                                            // through it.
                                                            nextFrom = EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.cU6ZOT63Dr(nextFrom, "");
                                                            from = from + " " + nextFrom;
                                                        }
                                                    }
                                                    while (blocks.Length > blockIndex + fromOffset);
                                                }
                                            }
                                        }
                                    }
                                    else if (block.ToLower().Contains("x-resent-from:"))
                                    {
                                        // The value is kept only while from is still empty. It is
                                        // used after the loop as the fallback sender.
                                        string resentPrefix = block.Substring(0, 14);
                                        if (resentPrefix.ToLower() == "x-resent-from:" && string.IsNullOrEmpty(from))
                                        {
                                            resentFrom = block.Replace("X-Resent-From:", "").Trim();
                                            resentFrom = EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.cU6ZOT63Dr(resentFrom, "");
                                        }
                                    }
                                    else if (block.ToLower().Contains("sent:"))
                                    {
                                        // Sent works like From, with the same continuation rule.
                                        // Here "from:" replaces "sent:" in the list of labels that
                                        // stop the continuation.
                                        string sentPrefix = block.Substring(0, 5);
                                        if (sentPrefix.ToLower() == "sent:" && string.IsNullOrEmpty(sent))
                                        {
                                            sent = block.Replace("Sent:", "").Trim();
                                            sent = EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.cU6ZOT63Dr(sent, "");
                                            // Same loop as the From continuation: a block must
                                            // have a break character within its first four
                                            // characters and no other label, or the loop stops.
                                            if (blocks.Length > blockIndex + 1)
                                            {
                                                int sentOffset = 0;
                                                do
                                                {
                                                    sentOffset++;
                                                    if (blocks.Length > blockIndex + sentOffset)
                                                    {
                                                        string nextSent = blocks[blockIndex + sentOffset];
                                                        int sentBreakIndex = nextSent.IndexOfAny(new char[] { '\r', '\n', '\t' });
                                                        if (sentBreakIndex < 0 || sentBreakIndex > 3)
                                                        {
                                                            break;
                                                        }
                                                        nextSent = nextSent.Trim(new char[] { '\r', '\n', '\t' });
                                                        nextSent = nextSent.Trim();
                                                        if (nextSent.ToLower().Contains("from:")
                                                            ||
                                                            nextSent.ToLower().Contains("date:")
                                                            ||
                                                            nextSent.ToLower().Contains("to:")
                                                            ||
                                                            nextSent.ToLower().Contains("subject:")
                                                            ||
                                                            nextSent.ToLower().Contains("cc:"))
                                                        {
                                                            break;
                                                        }
                                                        nextSent = EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.cU6ZOT63Dr(nextSent, "");
                                                        sent = sent + " " + nextSent;
                                                    }
                                                }
                                                while (blocks.Length > blockIndex + sentOffset);
                                            }
                                        }
                                    }
                                    else if (block.ToLower().Contains("date:"))
                                    {
                                        // Date takes only its own block. No continuation blocks
                                        // are joined to it.
                                        string datePrefix = block.Substring(0, 5);
                                        if (datePrefix.ToLower() == "date:" && string.IsNullOrEmpty(date))
                                        {
                                            date = block.Replace("Date:", "").Trim();
                                            date = EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.cU6ZOT63Dr(date, "");
                                        }
                                    }
                                    else if (block.ToLower().Contains("subject:"))
                                    {
                                        // Subject considers at most one following block and joins
                                        // it without a space. The break search also counts a space
                                        // as a break character.
                                        string subjectPrefix = block.Substring(0, 8);
                                        if (subjectPrefix.ToLower() == "subject:" && string.IsNullOrEmpty(subject))
                                        {
                                            subject = block.Replace("Subject:", "").Trim();
                                            if (blocks.Length > blockIndex + 1)
                                            {
                                                string nextSubject = blocks[blockIndex + 1];
                                                // The search covers only the first Math.Min(3,
                                                // length) characters, indexes 0 to 2. The <= 3 test
                                                // below is therefore always met when a match is
                                                // found.
                                                int subjectBreakIndex = nextSubject.IndexOfAny(new char[] { '\r', '\n', '\t', ' ' }, 0, Math.Min(3, nextSubject.Length));
                                                if (subjectBreakIndex >= 0 && subjectBreakIndex <= 3)
                                                {
                                                    nextSubject = nextSubject.Trim(new char[] { '\r', '\n', '\t', ' ' });
                                                    nextSubject = nextSubject.Trim();

                                                    if (!nextSubject.ToLower().Contains("from:")
                                                        &&
                                                        !nextSubject.ToLower().Contains("date:")
                                                        &&
                                                        !nextSubject.ToLower().Contains("to:")
                                                        &&
                                                        !nextSubject.ToLower().Contains("sent:")
                                                        &&
                                                        !nextSubject.ToLower().Contains("cc:"))
                                                    {
                                                        // The continuation is appended only when it contains
                                                        // none of the other labels, so a following "To:"
                                                        // block is not merged into the subject.
                                                        subject = subject + nextSubject;
                                                    }
                                                }
                                            }
                                            subject = EvYPGk25uNodpfSiAI.BTXbbvcmiB49KPtren.cU6ZOT63Dr(subject, "");
                                            // Strips the listed punctuation from both ends of the
                                            // subject. For example, "Subject: Re: plan." becomes
                                            // "Re: plan." after the Replace and "Re: plan" after
                                            // this trim. The leading "R" is not in the set, so it
                                            // stays.
                                            subject = subject.Trim(new char[] { '=', '&', '*', '%', '$', '#', '@', '!', '^', '(', ')', '-', '_', '+', ':', ';', ',', '.', '?', '/', '\\' });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Falls back to X-Resent-From, which is itself empty if no such block was seen.
                if (string.IsNullOrEmpty(from))
                {
                    from = resentFrom;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Decodes a hex string into text by mapping each byte to the char with the same code (0 to
        /// 255), without a text encoding. For example, "48006900" gives bytes 48 00 69 00, which
        /// become "Hi" when skipNulls drops the NULs. Non-hex input is copied to result unchanged.
        /// An exception, such as a bad hex pair, leaves result as the caller passed it in.
        /// </summary>
        private void HexToText(string hex, ref string result, bool skipNulls)
        {
            try
            {
                if (!IsHexString(hex))
                {
                    result = hex;
                }
                else
                {
                    byte[] bytes = HexStringToBytes(hex);
                    // Only sets the initial capacity. The output has at most hex.Length / 2
                    // characters.
                    StringBuilder builder = new StringBuilder(hex.Length + (int)(hex.Length * 0.1) + 1);
                    foreach (byte value in bytes)
                    {
                        char character = (char)value;
                        if (skipNulls == true)
                        {
                            if (character != '\0')
                            {
                                builder.Append(character);
                            }
                        }
                        else
                        {
                            builder.Append(character);
                        }
                    }
                    // Trim removes surrounding whitespace, including any left over when NULs are
                    // kept.
                    result = builder.ToString().Trim();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Splits a hex blob of variable-length values into text. The result is the entry count in
        /// decimal, then one entry per line, then an "Original Body: " line holding the input.
        /// Characters 0-1 and 2-3 act as delimiter markers, and characters 4-5 hold the count as
        /// two hex digits. Input shorter than 10 characters, or a count of 0, gives only the
        /// Original Body line. An exception returns what was built so far, without the Original
        /// Body line.
        /// </summary>
        private static string ParseVariableEntries(string data)
        {
            int position = 0;
            string newLine = "\r\n";
            string firstMarker = string.Empty;
            string secondMarker = string.Empty;
            string entry = string.Empty;
            StringBuilder builder = new StringBuilder();
            string result;
            try
            {
                if (!string.IsNullOrEmpty(data) && data.Length >= 10)
                {
                    int skipLength = 4;
                    int countLength = 2;

                    position = position + skipLength;

                    string countText = data.Substring(position, countLength);

                    firstMarker = data.Substring(0, 2);
                    secondMarker = data.Substring(2, 2);

                    int count = 0;

                    if (!string.IsNullOrEmpty(countText))
                    {
                        // Two hex digits give a count from 0 to 255. For example, "0a" gives 10,
                        // so the first output line is "10". Non-hex digits throw, and the catch
                        // then returns an empty string.
                        count = Convert.ToInt32(countText, 16);
                        countText = count.ToString();
                    }

                    position = position + countLength;
                    skipLength = 6;
                    int entryLength = 4;

                    if (!string.IsNullOrEmpty(countText) && count > 0)
                    {
                        builder.Append(countText);
                        builder.Append(newLine);

                        for (int i = 0; i < count; i++)
                        {
                            // Each entry skips 6 characters before its value is searched for.
                            position = position + skipLength;
                            if (position < data.Length)
                            {
                                // A marker immediately followed by secondMarker has its index
                                // moved 2 characters forward, so the doubled marker is counted as
                                // part of the entry. Substring can throw near the end of data, and
                                // the catch below handles that.
                                int firstIndex = data.IndexOf(firstMarker, position);
                                if (firstIndex > 0)
                                {
                                    if (data.Substring(firstIndex + 2, 2) == secondMarker)
                                    {
                                        firstIndex = firstIndex + 2;
                                    }
                                }
                                int secondIndex = data.IndexOf(secondMarker, position);
                                if (secondIndex > 0)
                                {
                                    if (data.Substring(secondIndex + 2, 2) == secondMarker)
                                    {
                                        secondIndex = secondIndex + 2;
                                    }
                                }

                                int endIndex = 0;

                                // The first marker is used only when it comes before a found
                                // second marker. If only the first marker is found, secondIndex is
                                // -1 and the entry falls back to a fixed 4 characters, or to the
                                // rest of the data.
                                if (firstIndex > 0 && firstIndex < secondIndex)
                                {
                                    endIndex = firstIndex;
                                }
                                else if (secondIndex > 0)
                                {
                                    endIndex = secondIndex;
                                }
                                else if (position + entryLength <= data.Length)
                                {
                                    endIndex = position + entryLength;
                                }
                                else if (position + entryLength > data.Length)
                                {
                                    endIndex = data.Length;
                                }

                                // A zero length, for example when the chosen marker sits exactly
                                // at position, becomes 4 characters, cut short at the end of data.
                                entryLength = endIndex - position;
                                if (entryLength == 0)
                                {
                                    entryLength = 4;
                                    if (position + entryLength > data.Length)
                                    {
                                        entryLength = data.Length - position;
                                    }
                                }
                                if (entryLength > 0)
                                {
                                    entry = data.Substring(position, entryLength);

                                    // Only the last four characters of a longer span are kept as
                                    // the entry.
                                    if (entry.Length > 4)
                                    {
                                        entry = entry.Substring(entry.Length - 4);
                                    }

                                    if (!string.IsNullOrEmpty(entry))
                                    {
                                        // A four-character entry with no hex letters keeps only
                                        // its last two characters when they contain a marker, "ff"
                                        // or "fe" and are not "0d".
                                        if (entry.ToLower().IndexOfAny(new char[] { 'a', 'b', 'c', 'd', 'e', 'f' }) < 0)
                                        {
                                            if (entry.Length >= 4)
                                            {
                                                if (entry.Substring(2, 2) != "0d")
                                                {
                                                    if (entry.Substring(2, 2).ToLower().Contains(firstMarker) || entry.Substring(2, 2).ToLower().Contains(secondMarker) || entry.Substring(2, 2).ToLower().Contains("ff") || entry.Substring(2, 2).ToLower().Contains("fe"))
                                                    {
                                                        entry = entry.Substring(2, 2);
                                                    }
                                                }
                                            }
                                        }
                                        // The cursor advances by the kept entry's length, not by
                                        // the span that was measured, so a shortened entry moves
                                        // the cursor less.
                                        position = position + entry.Length;
                                        builder.Append(entry);
                                        builder.Append(newLine);
                                    }
                                }
                            }
                        }
                    }
                }
                builder.Append("Original Body: " + data);
                builder.Append(newLine);
                result = builder.ToString();
            }
            catch
            {
                result = builder.ToString(); 
            }
            return result;
        }
        /// <summary>
        /// Splits a hex blob of equal-sized values into text. Characters 4-5 give the count in hex,
        /// and the rest is cut into count slices of equal length, with any remainder ignored. Each
        /// slice longer than 6 characters contributes its text after the first 6. For example, 24
        /// characters after the header with a count of 2 give two 12-character slices, and each
        /// writes its last 6 characters. The output layout and exception handling match
        /// ParseVariableEntries.
        /// </summary>
        private static string ParseFixedEntries(string data)
        {
            string newLine = "\r\n";
            StringBuilder builder = new StringBuilder();
            string result;
            try
            {
                if (!string.IsNullOrEmpty(data) && data.Length >= 10)
                {
                    int countLength = 2;
                    int headerLength = 4;
                    string countText = data.Substring(headerLength, countLength);

                    int count = 0;

                    if (!string.IsNullOrEmpty(countText))
                    {
                        count = Convert.ToInt32(countText, 16);
                        countText = count.ToString();
                    }

                    if (!string.IsNullOrEmpty(countText) && count > 0)
                    {
                        builder.Append(countText);
                        builder.Append(newLine);
                        string entries = data.Substring(headerLength + countLength);
                        int entriesLength = entries.Length;
                        // count is 1 to 255 here, so the division cannot divide by zero.
                        int entryLength = entriesLength / count;
                        int offset = 0;

                        for (int i = 0; i < count; i++)
                        {
                            if (entryLength <= entries.Length)
                            {
                                string entry = entries.Substring(offset, entryLength);
                                if (entry.Length > (headerLength + countLength))
                                {
                                    entry = entry.Substring(headerLength + countLength);
                                    builder.Append(entry);
                                    builder.Append(newLine);
                                }
                                offset = offset + entryLength;
                            }
                        }
                    }
                }
                builder.Append("Original Body: " + data);
                builder.Append(newLine);
                result = builder.ToString(); 
            }
            catch
            {
                result = builder.ToString(); 
            }
            return result;
        }

        /// <summary>
        /// Returns the first capture group of the first match. If nothing matches, or the pattern
        /// has no group 1, the unsuccessful group gives an empty string. An invalid pattern throws,
        /// because nothing here catches it.
        /// </summary>
        private string MatchFirstGroup(string input, string pattern)
        {
            Regex regex = new Regex(pattern);
            Match match = regex.Match(input);

            return match.Groups[1].ToString();
        }

        /// <summary>
        /// pattern is a regular expression, not literal text, so callers must escape characters
        /// such as '.' or '(' to match them literally.
        /// </summary>
        private string ReplaceIgnoreCase(string input, string pattern, string replacement)
        {
            input = Regex.Replace(input, pattern, replacement, RegexOptions.IgnoreCase);

            return input;
        }
        /// <summary>
        /// Formats a Windows FILETIME as text in the current culture. A decimal value becomes local
        /// time, and long.MaxValue is treated as "no value" and returns "". A hex value must decode
        /// to exactly 8 bytes; these are read as an Int64 in machine byte order and formatted as
        /// UTC. Parse errors or out-of-range times return "".
        /// </summary>
        private string FileTimeToString(string value, bool isHex)
        {
            string result;
            try
            {
                result = "";
                if (!string.IsNullOrEmpty(value))
                {
                    if (isHex == false)
                    {
                        long fileTime = Convert.ToInt64(value);
                        if (!fileTime.Equals(long.MaxValue))
                        {
                            DateTime dateTime = DateTime.FromFileTime(fileTime);
                            result = dateTime.ToString();
                        }
                    }
                    else
                    {
                        byte[] bytes = HexStringToBytes(value.ToString());
                        if (bytes.Length == 8)
                        {
                            result = DateTime.FromFileTimeUtc(BitConverter.ToInt64(bytes, 0)).ToString();
                        }
                    }
                }
            }
            catch
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Works like FileTimeToString but also reports the calendar year of the value. year is
        /// reset to 0 first and is set only after a conversion succeeds, so every failure or empty
        /// result leaves it at 0. The decimal path gives a local-time year and the hex path a UTC
        /// year, so the two can differ around New Year.
        /// </summary>
        private string FileTimeToStringWithYear(string value, bool isHex, ref long year)
        {
            string result;
            try
            {
                year = 0;

                if (!string.IsNullOrEmpty(value))
                {
                    long fileTime;
                    DateTime localTime;
                    byte[] bytes;
                    DateTime utcTime;
                    if (isHex == false)
                    {
                        fileTime = Convert.ToInt64(value);
                        localTime = DateTime.MaxValue;
                        if (!fileTime.Equals(long.MaxValue))
                        {
                            localTime = DateTime.FromFileTime(fileTime);
                            year = localTime.Year;
                            result = localTime.ToString();
                            return result;
                        }
                    }
                    else
                    {
                        bytes = HexStringToBytes(value.ToString());
                        if (bytes.Length == 8)
                        {
                            utcTime = DateTime.FromFileTimeUtc(BitConverter.ToInt64(bytes, 0));
                            year = utcTime.Year;
                            result = utcTime.ToString();
                            return result;
                        }
                    }
                }
                result = "";

            }
            catch
            {
                result = "";
            }
            return result;
        }
        /// <summary>
        /// Parses two hex characters at a time from each even index. For example, "0aFF" gives
        /// {0x0A, 0xFF}. An odd length makes the last Substring throw, and non-hex characters throw
        /// a FormatException. Callers rely on their own catch blocks.
        /// </summary>
        private static byte[] HexStringToBytes(string hex)
        {
            return Enumerable.Range(0, hex.Length).Where(d => d % 2 == 0).Select(n => Convert.ToByte(hex.Substring(n, 2), 16)).ToArray();
        }

        /// <summary>
        /// Finds a column's index by exact, case-sensitive name match, and the first match wins. An
        /// unknown name returns 0, the same value as a column at index 0.
        /// </summary>
        private int GetColumnIndex(string columnName)
        {
            int index = 0;
            foreach (ExSetColumnNameWithIndex column in ColumnsWithIndex)
            {
                if (column.ColumnName == columnName)
                {
                    index = column.Index;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Maps an Exchange node name to a table name. For version 2013 the name is simply prefix
        /// plus node name. Otherwise the first 8 characters, with trailing zeros removed and read
        /// as hex, and the next 8, with leading zeros removed, form prefix + number + "_" + low
        /// part. That candidate is used if TableNames has a non-empty entry for its lowercase form;
        /// if not, ResolveParentChecksum decides. Any exception, or a name shorter than 8
        /// characters, returns "".
        /// </summary>
        public static string GetTableName(string nodeName, int nExVersion, string sPrefix)
        {
            string result;
            try
            {
                if (nExVersion == 2013)
                {
                    string name = sPrefix + nodeName;
                    result = name;
                }
                else
                {
                    // Version 2010 names longer than 16 characters lose their first 3 characters.
                    // The shortened name is also what goes to ResolveParentChecksum.
                    if (nExVersion == 2010 && nodeName.Length > 16)
                    {
                        nodeName = nodeName.Substring(3);
                    }

                    string name = nodeName;
                    if (name.Length >= 8)
                    {
                        string highPart = "";
                        string lowPart = "";

                        if (name.Length >= 8)
                        {
                            highPart = name.Substring(0, 8);
                        }
                        if (name.Length >= 16)
                        {
                            lowPart = name.Substring(8, 8);
                        }
                        for (int i = 0; i < highPart.Length; i++)
                        {
                            highPart = highPart.TrimEnd(new char[] { '0' });
                        }
                        // The low-part trim runs only while highPart is non-empty. An all-zero
                        // high part becomes "", and int.Parse then throws, so the result is "".
                        for (int j = 0; j < highPart.Length; j++)
                        {
                            lowPart = lowPart.TrimStart(new char[] { '0' });
                        }
                        // Example: "1A00000000000B2C" gives highPart "1A", which is 26, and
                        // lowPart "B2C". With prefix "T" the candidate is "T26_B2C", looked up as
                        // "t26_b2c". A high part above 7FFFFFFF overflows int and returns "".
                        int number = int.Parse(highPart, System.Globalization.NumberStyles.HexNumber);
                        bool found = false;
                        string candidate = sPrefix + number + "_" + lowPart;
                        if (TableNames[candidate.ToLower()] != null)
                        {
                            if (!string.IsNullOrEmpty(TableNames[candidate.ToLower()].ToString()))
                            {
                                found = true;
                            }
                        }
                        if (found == false)
                        {
                            candidate = ResolveParentChecksum(nodeName, sPrefix, nExVersion);
                        }
                        result = candidate;
                    }
                    else
                    {
                        result = "";
                    }
                }
            }
            catch
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Reads a body from the header's BodyTableName. ReadMessageBody always returns "", so this
        /// returns "" too; the decoded body arrives through header.MessageBody. An exception, such
        /// as a null header, also gives "".
        /// </summary>
        private string GetMessageBody(string nodeId, string columnName, ExMailHeaderClass header)
        {
            string result;
            try
            {
                result = ReadMessageBody(header.BodyTableName, nodeId, columnName, header);
            }
            catch
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Reads one record's body columns through ESE readers and stores the decoded body on
        /// header.MessageBody. Only the PidTagRtfCompressed column name is decoded; any other name
        /// leaves header.MessageBody as it was. Both catch blocks swallow errors, so a failure
        /// part-way leaves whatever body had already been set.
        /// </summary>
        private string ReadMessageBody(string tableName, string nodeId, string columnName, ExMailHeaderClass header)
        {
            string result = "";
            new ExMailBodyClass();
            try
            {
                long recordId = 0;
                try
                {
                    // A nodeId that is not numeric leaves recordId at 0.
                    recordId = Convert.ToInt64(nodeId);
                }
                catch
                {
                }

                // The column list is always requested for version 2013 with an empty prefix.
                // PidTagRtfCompressed maps to MessageFormat, MessageBody and MessageType, and
                // other names map to a single "NA" column.
                string[] columns = GetRequiredColumns(2013, columnName, "");

                List<Func<JET_SESID, JET_TABLEID, string>> readers = new List<Func<JET_SESID, JET_TABLEID, string>>();
                JET_SESID session = SessionId;
                object state = null;
                Hashtable values = new Hashtable();

                BuildColumnReaders(session, DatabaseId, tableName, columns, ref readers, ref state, ref values, false);

                try
                {
                    // The entries read below come from header.coulmnArrayList after this call. If
                    // that list is null, nothing is decoded.
                    LoadHeaderColumns(session, DatabaseId, tableName, readers, recordId, columnName, header);
                    if (header.coulmnArrayList != null)
                    {
                        if (columnName.ToLower() == "PidTagRtfCompressed".ToLower())
                        {
                            string messageType = "";
                            string messageFormat = "";
                            string body = "";
                            List<HashGeyTable> entries = header.coulmnArrayList;
                            // If a key repeats, its last entry wins. MessageFormat is also copied
                            // to header.CodePageValue.
                            foreach (HashGeyTable entry in entries)
                            {
                                if (entry.key == "MessageType")
                                {
                                    messageType = entry.value;
                                }

                                if (entry.key == "MessageFormat")
                                {
                                    messageFormat = entry.value;
                                    header.CodePageValue = messageFormat;
                                }

                                if (entry.key == "MessageBody")
                                {
                                    body = entry.value;
                                }
                            }

                            string decoded = string.Empty;
                            // First decode: hex to chars with NULs dropped. If the result is still
                            // a hex string, the body was hex-encoded twice and is decoded again
                            // into raw bytes below.
                            HexToText(body, ref decoded, true);
                            body = decoded;

                            decoded = string.Empty;

                            if (IsHexString(body) == true)
                            {
                                byte[] bytes = HexStringToBytes(body);

                                if (bytes != null)
                                {
                                    // The bytes are read as UTF-8 first. Text that contains
                                    // "IPS.Note.CNF" is decoded again with the encoding chosen
                                    // from messageFormat.
                                    string utf8Text = System.Text.Encoding.UTF8.GetString(bytes);
                                    if (!utf8Text.Contains("IPS.Note.CNF"))
                                    {
                                        body = utf8Text;
                                    }
                                    else
                                    {
                                        body = GetHeaderEncoding(messageFormat).GetString(bytes);
                                    }
                                }
                                else
                                {
                                    body = "";
                                }
                                // "Plain Text" is stored as Text with its NULs kept. "RTF" has its
                                // NULs removed. Any other type is checked for an ActiveMime
                                // signature.
                                if (messageType == "Plain Text")
                                {
                                    header.MessageBody = new ExMailBodyClass()
                                    {
                                        MessageBody = body,
                                        MessageType = "Text"
                                    };
                                }
                                else if (messageType == "RTF")
                                {
                                    body = ReplaceText(new StringBuilder(body, body.Length * 2), "\0", "");
                                    header.MessageBody = new ExMailBodyClass()
                                    {
                                        MessageBody = body,
                                        MessageType = "RTF"
                                    };
                                }
                                else
                                {
                                    ExMailBodyClass mailBody = new ExMailBodyClass();
                                    string cleaned = ReplaceText(new StringBuilder(body, body.Length * 2), "\0", "");
                                    string start;
                                    // The first 10 characters of the NUL-stripped text are checked
                                    // for "activemime" in any case. Text shorter than 10
                                    // characters falls back to the full body with its NULs still
                                    // in it.
                                    if (cleaned.Length >= 10)
                                    {
                                        start = cleaned.Substring(0, 10);
                                    }
                                    else
                                    {
                                        start = body;
                                    }

                                    //ActiveMime Check//
                                    if (start.ToLower().Contains("activemime"))
                                    {
                                        // ActiveMime content is decoded from the raw bytes, not
                                        // from the UTF-8 or code-page text, and then has its NULs
                                        // removed.
                                        body = DecodeActiveMime(bytes);

                                        body = ReplaceText(new StringBuilder(body, body.Length * 2), "\0", "");

                                        mailBody.MessageType = "ActiveMime";
                                    }
                                    else
                                    {
                                        mailBody.MessageType = "Text";
                                    }
                                    body = fEkqcNcghV(body, "0");
                                    mailBody.MessageBody = body;
                                    header.MessageBody = mailBody;

                                }
                            }
                            else
                            {
                                // A body that is not hex after the first decode is always stored
                                // as RTF, whatever MessageType said.
                                body = fEkqcNcghV(body, "0"); body = ReplaceText(new StringBuilder(body, body.Length * 2), "\0", "");
                                header.MessageBody = new ExMailBodyClass()
                                {
                                    MessageBody = body,
                                    MessageType = "RTF"
                                };
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Only version 2013 with one of three column names, matched in any case, returns a real
        /// column list. Every other input, and any exception, returns the single-item array { "NA"
        /// }.
        /// </summary>
        private string[] GetRequiredColumns(int version, string columnName, string prefix)
        {
            string[] defaultColumns = new string[] { "NA" };
            string[] result = null;
            try
            {
                if (version == 2013)
                {
                    if (columnName.ToLower() == "PidTagRtfCompressed".ToLower())
                    {
                        string[] bodyColumns = new string[] { "MessageFormat", "MessageBody", "MessageType" };
                        return bodyColumns;
                    }
                    else if (columnName.ToLower() == "RecordHeaderIndexes".ToLower())
                    {
                        string[] headerColumns = new string[] { "NodeId", "Subject" };
                        return headerColumns;
                    }
                    else if (columnName.ToLower() == "PidTagSearchFolderDefinition".ToLower())
                    {
                        string[] searchColumns = new string[] { "NodeId" };
                        return searchColumns;
                    }
                }

                result = defaultColumns;

            }
            catch
            {
                result = defaultColumns;
            }
            return result;
        }

    }
}
