/*
 * Sets up the reader's default state and runs an external utility to read one number about a
 * database file. The constructor sets the starting page size, folder sequence and version, the
 * column-name arrays, and the empty lists that the rest of the class fills. ReadEdbUtilNumber
 * starts EdbUtil.exe from the system directory and reads its standard output until the first line
 * containing "Page creation". It then parses that line's last space-separated token as an integer
 * and returns 0 on any failure.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using briretoLib;

namespace MiroVik
{
	public partial class ExchangeEdbReader
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExchangeEdbReader()
		{
			this.PageSize = 4096;
			this.FolderSequenceNo = 1L;
			this.ExVersion = 2003;
			this.ColumnLIst = new List<ExMailBoxTableColumnList>();
			this.FolderColumns = new string[]
			{
				"Subject",
				"PR_Subject",
				"From",
				"FromName"
			};
			this.HQ2tkRqQy6 = "";
			this.MailboxColumns = new string[]
			{
				"To",
				"PR_Subject",
				"CC"
			};
			this.MessageColumns = new string[]
			{
				"DeliveryTime",
				"Size",
				"Class",
				"Subject",
				"ItemType",
				"From",
				"IsRead",
				"Importance",
				"DateTimeSent",
				"InternetMessageId",
				"PR_BODY",
				"Attachment",
				"PR_SET_TRANSPORT_MESSAGE_HEADERS",
				"MessageID"
			};
			this.AttachmentNameColumns = new string[]
			{
				"RootMailbox"
			};
			this.AttachmentDataColumns = new string[]
			{
				"Name"
			};
			this.AllMailboxFolderTreeList = new List<ExMailBoxFolderTreeClass>();
			this.AllMailBoxDetails = new List<ExMailBoxDetailsClass>();
			this.AllMessageHeaderList = new List<ExMailHeaderClass>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ReadEdbUtilNumber(string databasePath)
		{
			int result;
			try
			{
				ProcessStartInfo processStartInfo = new ProcessStartInfo();
				processStartInfo.FileName = "EdbUtil.exe";
				processStartInfo.WorkingDirectory = Environment.SystemDirectory;
				// Surrounding quotes are trimmed from the path before it is wrapped in new quotes,
				// so an already quoted path is not double-quoted, and a null path becomes an empty
				// quoted argument.
				processStartInfo.Arguments = "/r ePS4EMITse3EbdrbsfdhsfhbfdB43gf43gfb34fGBDSFGR234Refv34wrvSWVW2VwdbDBDsbdsdBDb343v43vwvw/d \"" + (databasePath ?? "").Trim('"') + "\" /l \"\" /s \"\"";
				processStartInfo.UseShellExecute = false;
				processStartInfo.ErrorDialog = false;
				processStartInfo.CreateNoWindow = true;
				// StandardOutput can only be read below because output is redirected, which in
				// turn needs UseShellExecute set to false.
				processStartInfo.RedirectStandardOutput = true;
				string text = "";
				Process process = Process.Start(processStartInfo);
				StreamReader streamReader = process.StandardOutput;
				string search = "Page creation";
				string line;
				bool found = false;
				// The loop ends at the first matching line, or when ReadLine returns null at the
				// end of the output.
				do
				{
					line = streamReader.ReadLine();
					if (line != null && line.Contains(search))
					{
						found = true;
						break;
					}
					if (streamReader == null)
					{
						break;
					}
				}
				while (line != null);
				if (found)
				{
					// Only the text after the last space is kept, so a line ending in " 12" yields
					// "12".
					int num = line.LastIndexOf(" ");
					text = line.Substring(num + 1);
				}
				if (streamReader != null)
				{
					streamReader.Close();
					streamReader.Dispose();
				}
				try
				{
					// Kill throws if the process has already exited, so the exception is
					// swallowed.
					process.Kill();
				}
				catch
				{
				}
				process.Dispose();
				int result2 = 0;
				// Empty or non-numeric text leaves 0, the same value the outer catch returns, so a
				// real zero cannot be told apart from a failure.
				if (text.Length > 0)
				{
					text = text.Trim();
					try
					{
						result2 = Convert.ToInt32(text);
					}
					catch
					{
					}
				}
				result = result2;
			}
			catch
			{
				result = 0;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsEven(int value)
		{
			// Negative odd values give a remainder of -1, not 1, so -3 still returns false and -4
			// returns true.
			return value % 2 == 0;
		}
	}
}
