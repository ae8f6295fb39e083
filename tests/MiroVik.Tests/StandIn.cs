using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MiroVik.Tests
{
    // A stand-in Exchange server tree in a temp folder, pointed at by EXCHANGE_STANDIN_DIR while a test runs.
    internal sealed class StandInServer : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "mirovik-" + Guid.NewGuid().ToString("N"));

        public StandInServer()
        {
            Environment.SetEnvironmentVariable("EXCHANGE_STANDIN_DIR", Root);
        }

        public string Mailbox(string host, string user, string password)
        {
            string mailbox = Path.Combine(Root, host, user);
            Directory.CreateDirectory(mailbox);
            File.WriteAllText(Path.Combine(mailbox, "password"), password + "\n");
            return mailbox;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("EXCHANGE_STANDIN_DIR", null);
            Directory.Delete(Root, true);
        }
    }

    // Drives the sign-in dialog as a person would: the call runs on its own UI thread, and a WinForms timer plays the steps
    // on the dialog that this call opened, one at a time, each once the last has finished, and closes every message box on
    // its own thread, keeping its text.
    internal static class SignInDialog
    {
        public static bool Run(Func<bool> call, List<string> messages, params Action<Form>[] steps)
        {
            bool result = false;
            Exception error = null;
            var thread = new Thread(() =>
            {
                int next = 0;
                bool busy = false;
                Form dialog = null, answered = null;
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    Form[] open;
                    lock (Application.OpenForms) // Mono adds and removes forms under this lock, from any thread
                    {
                        open = Application.OpenForms.Cast<Form>().ToArray();
                    }
                    Form box = open.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f != answered);
                    if (box != null)
                    {
                        messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        answered = box;
                        box.BeginInvoke((Action)box.Close);
                        return;
                    }
                    dialog = dialog ?? open.OfType<ConnectToLiveOffice365>().FirstOrDefault(f => !f.InvokeRequired);
                    if (dialog == null || busy || next == steps.Length)
                    {
                        return;
                    }
                    busy = true;
                    Action<Form> step = steps[next++];
                    dialog.BeginInvoke((Action)(() =>
                    {
                        step(dialog);
                        busy = false;
                    }));
                };
                timer.Start();
                try
                {
                    result = call();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the sign-in dialog did not close in time");
            Assert.Null(error);
            return result;
        }

        public static Action<Form> Fill(string email, string password, string ipAddress = null, int version = -1)
        {
            return dialog =>
            {
                dialog.Controls["txtEmailAddress"].Text = email;
                dialog.Controls["txtPassword"].Text = password;
                dialog.Controls["txtIPAddress"].Text = ipAddress ?? "";
                ((ComboBox)dialog.Controls["cmbExchangeServer"]).SelectedIndex = version;
            };
        }

        public static readonly Action<Form> SignIn = dialog => ((Button)dialog.Controls["btnSignIn"]).PerformClick();
        public static readonly Action<Form> Cancel = dialog => ((Button)dialog.Controls["btnCancel"]).PerformClick();

        // Signs a new MailsStore in to a new Office 365 mailbox of the stand-in server, as a converter does first.
        public static MailsStore SignedIn(StandInServer server, out string mailbox, string user = "jane@contoso.com")
        {
            mailbox = server.Mailbox("outlook.office365.com", user, "secret");
            var store = new MailsStore();
            Assert.True(Run(() => store.ConnectToLiveOffice365Account("Gmail API", "Sales"), new List<string>(), Fill(user, "secret"), SignIn));
            return store;
        }
    }
}
