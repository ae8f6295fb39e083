using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

namespace MiroVik.Tests
{
    public class LicenceTests
    {
        // A key shaped as LicenseDllValidate unwraps it (length, then gzip of a base64 text), that no licence holder made.
        private static string MadeUpKey()
        {
            byte[] inner = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.Unicode.GetBytes("Office 365 licence")));
            using (var packed = new MemoryStream())
            {
                packed.Write(BitConverter.GetBytes(inner.Length), 0, 4);
                using (var gzip = new GZipStream(packed, CompressionMode.Compress, true))
                {
                    gzip.Write(inner, 0, inner.Length);
                }
                return Convert.ToBase64String(packed.ToArray());
            }
        }

        [Fact]
        public void AMadeUpKeyLeavesEveryLicensedJobRefusing()
        {
            string folder = Path.Combine(Path.GetTempPath(), "mirovik-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string eml = Path.Combine(folder, "mail.eml");
                File.WriteAllText(eml, "From: jane@contoso.com\r\nSubject: Hello\r\n\r\nHello\r\n");
                var store = new MailsStore();
                store.dlllckey = MadeUpKey();
                store.LicenseDllValidate();

                store.CreatePST(Path.Combine(folder, "store.pst"), "Store");
                var contact = new IPMContact { DisplayName = "Jane Doe", Body = "" };
                store.AddContactToMSG(contact, Path.Combine(folder, "contact.oft"), "OFT");
                var task = new IPMTask { Subject = "Call", Attachments = new string[0] };
                store.AddTaskToMsg(task, Path.Combine(folder, "task.oft"), "OFT");
                store.AddNotesToMSG(new IPMNotes { Subject = "Note", Body = "text" }, Path.Combine(folder, "note.oft"), "OFT");
                var appointment = new IPMAppointment { Subject = "Meeting", Body = "", Attachments = new string[0] };
                store.AddAppointmentToMSG(appointment, Path.Combine(folder, "appointment.oft"), "OFT");
                store.AddDistributionContactToMSG(Path.Combine(folder, "list.msg"), "MSG", new List<ContactGroupItem>(), new DistributionContact { Subject = "List" });
                store.EMLtoMSGConverter(eml, Path.Combine(folder, "mail.msg"));
                store.EMLtoHTMLConverter(eml, Path.Combine(folder, "mail.html"));
                store.EMLtoMHTMLConverter(eml, Path.Combine(folder, "mail.mhtml"));

                Assert.Equal(new[] { eml }, Directory.GetFiles(folder));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ReplaceHeadPutsTheTextAfterHeadOrBeforeAPageWithoutOne()
        {
            var store = new MailsStore();

            Assert.Equal("<html><head><b>From</b><title>t</title></head></html>", store.ReplaceHead("<html><head><title>t</title></head></html>", "<b>From</b>"));
            Assert.Equal("<b>From</b><p>body</p>", store.ReplaceHead("<p>body</p>", "<b>From</b>"));
        }
    }
}
