using System.Collections.Generic;
using System.Linq;
using Microsoft.Exchange.WebServices.Data;
using Xunit;
using static MiroVik.Tests.SignInDialog;

namespace MiroVik.Tests
{
    public class SignInTests
    {
        [Fact]
        public void Office365SignInConnectsToTheMailbox()
        {
            using (var server = new StandInServer())
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(server.Mailbox("outlook.office365.com", "jane@contoso.com", "secret"), "Inbox"));
                var store = new MailsStore();
                string title = null, shown = null;
                bool addressVisible = true, passwordMasked = false;
                var messages = new List<string>();

                bool connected = Run(() => store.ConnectToLiveOffice365Account("Gmail API", "Sales"), messages,
                    dialog =>
                    {
                        title = dialog.Text;
                        shown = dialog.Controls["labelcompName"].Text;
                        addressVisible = dialog.Controls["txtIPAddress"].Visible || dialog.Controls["cmbExchangeServer"].Visible;
                        passwordMasked = ((System.Windows.Forms.TextBox)dialog.Controls["txtPassword"]).PasswordChar != '\0';
                    },
                    Fill("jane@contoso.com", "secret"), SignIn);

                Assert.True(connected);
                Assert.Empty(messages);
                Assert.Equal("Microsoft Office365 Cloud - Exchange Server sign in", title);
                Assert.Equal("Sales", shown);
                Assert.False(addressVisible);
                Assert.True(passwordMasked);
                Assert.Equal("Inbox", store.exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, new FolderView(10)).Single().DisplayName);
            }
        }

        [Fact]
        public void Office365SignInMistakesConnectNothingAndCancelReturnsFalse()
        {
            using (var server = new StandInServer())
            {
                server.Mailbox("outlook.office365.com", "jane@contoso.com", "secret");
                var store = new MailsStore();
                var messages = new List<string>();
                bool stillOpen = false;

                bool connected = Run(() => store.ConnectToLiveOffice365Account("Gmail API", "Sales"), messages,
                    Fill("", "secret"), SignIn,
                    Fill("jane@contoso.com", ""), SignIn,
                    Fill("jane at contoso", "secret"), SignIn,
                    Fill("jane@contoso.com", "wrong"), SignIn,
                    dialog => stillOpen = dialog.Visible,
                    Cancel);

                Assert.False(connected);
                Assert.True(stillOpen);
                Assert.Equal("Please enter email address", messages[0]);
                Assert.Equal("Please enter password", messages[1]);
                Assert.Equal("Please enter valid email address", messages[2]);
                Assert.Contains(messages.Skip(3), m => m.Contains("(401) Unauthorized"));
                Assert.Null(store.exservices.Url);
                Assert.False(Run(() => store.ConnectToLiveOffice365Account("Gmail API", "Sales"), messages, dialog => dialog.Close()));
            }
        }

        [Fact]
        public void OnPremiseSignInConnectsToTheServerAtTheAddress()
        {
            using (var server = new StandInServer())
            {
                server.Mailbox("127.0.0.1", "jane@contoso.com", "secret");
                var store = new MailsStore();
                string title = null;
                bool addressVisible = false;
                var messages = new List<string>();

                bool connected = Run(() => store.ConnectToLiveOffice365Account("Microsoft exchange", "Sales"), messages,
                    dialog =>
                    {
                        title = dialog.Text;
                        addressVisible = dialog.Controls["txtIPAddress"].Visible && dialog.Controls["cmbExchangeServer"].Visible;
                    },
                    Fill("jane@contoso.com", "secret", "", 1), SignIn,
                    Fill("jane@contoso.com", "secret", "127.0.0.1"), SignIn,
                    Fill("jane@contoso.com", "secret", "127.0.0.2", 1), SignIn,
                    Fill("jane@contoso.com", "secret", "127.0.0.1", 1), SignIn);

                Assert.True(connected);
                Assert.Equal("On-premise/Self Hosted - Microsoft Exchange Server sign in", title);
                Assert.True(addressVisible);
                Assert.Equal("Please enter the public IP address of your campaignDB server", messages[0]);
                Assert.Equal("Please select version of Exchange Server", messages[1]);
                Assert.Contains(messages.Skip(2), m => m.Contains("The remote name could not be resolved: '127.0.0.2'"));
                Assert.Equal("https://127.0.0.1/EWS/Exchange.asmx", store.exservices.Url.ToString());
                Assert.Equal(ExchangeVersion.Exchange2013, store.exservices.RequestedServerVersion);
                Assert.Empty(store.exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, new FolderView(10)));
            }
        }
    }
}
