using System;
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;

namespace MiroVik.Example
{
    // A converter's part, and no more: sign in to a mailbox, open a folder path in it, import one item built from the arguments.
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.WriteLine("usage: Example.exe <server type> <mailbox name> <folder path> <folder type> <subject> [<body>]");
                Console.WriteLine("e.g.   Example.exe \"Microsoft exchange\" Sales Imported/Contacts IPM.Contact \"Jane Doe\" \"met at the fair\"");
                return 2;
            }
            string serverType = args[0], mailboxName = args[1], folderPath = args[2], folderType = args[3], subject = args[4];
            string body = args.Length > 5 ? args[5] : "";
            var store = new MailsStore();
            Action import;
            switch (folderType)
            {
                case "IPM.Contact":
                    var contact = new MapiContact { Body = body };
                    contact.NameInfo.DisplayName = subject;
                    import = () => store.ImportOffice365Contact(contact);
                    break;
                case "IPF.Appointment":
                    import = () => store.ImportOffice365Calander(new MapiCalendar { Subject = subject, Body = body, StartDate = DateTime.Now, EndDate = DateTime.Now.AddHours(1) });
                    break;
                case "IPM.Task":
                    import = () => store.ImportOffice365Task(new MapiTask { Subject = subject, Body = body, StartDate = DateTime.Today, DueDate = DateTime.Today.AddDays(1) });
                    break;
                case "IPM.StickyNote":
                    import = () => store.ImportOffice365StickyNote(new MapiNote { Subject = subject, Body = body });
                    break;
                default:
                    Console.WriteLine("The folder type must be one of IPM.Contact, IPF.Appointment, IPM.Task, IPM.StickyNote.");
                    return 2;
            }

            if (!store.ConnectToLiveOffice365Account(serverType, mailboxName))
            {
                Console.WriteLine("Not connected: the sign-in was cancelled.");
                return 1;
            }
            Folder folder = store.InitFolderPathID(folderPath, folderType);
            if (folder == null)
            {
                Console.WriteLine("The folder " + folderPath + " could not be opened.");
                return 1;
            }
            import();
            Console.WriteLine("Imported " + folderType + " \"" + subject + "\" into the folder " + folderPath + " (" + folder.FolderClass + ") of the mailbox at " + store.exservices.Url);
            return 0;
        }
    }
}
