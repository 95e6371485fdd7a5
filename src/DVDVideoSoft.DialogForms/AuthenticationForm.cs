using System.Drawing;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;

namespace DVDVideoSoft.DialogForms
{
    /// <summary>
    /// Asks for the user name and password of a proxy server that requires a login.
    /// </summary>
    public class AuthenticationForm : LocalizableForm
    {
        private readonly Form owner;
        private readonly Label serverLabel;
        private readonly TextBox userNameBox;
        private readonly TextBox passwordBox;
        private readonly CheckBox rememberCheck;

        public AuthenticationForm(Form owner)
        {
            this.owner = owner;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 160);
            Text = "Proxy login";

            serverLabel = new Label();
            serverLabel.AutoEllipsis = true;
            serverLabel.SetBounds(12, 12, 316, 20);
            Controls.Add(serverLabel);

            AddLabel("User name:", 42);
            userNameBox = new TextBox();
            userNameBox.SetBounds(110, 39, 218, 20);
            Controls.Add(userNameBox);

            AddLabel("Password:", 70);
            passwordBox = new TextBox();
            passwordBox.UseSystemPasswordChar = true;
            passwordBox.SetBounds(110, 67, 218, 20);
            Controls.Add(passwordBox);

            rememberCheck = new CheckBox();
            rememberCheck.Text = "Remember password";
            rememberCheck.SetBounds(110, 95, 218, 20);
            Controls.Add(rememberCheck);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(166, 126, 75, 23);
            Controls.Add(ok);
            AcceptButton = ok;

            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(253, 126, 75, 23);
            Controls.Add(cancel);
            CancelButton = cancel;
        }

        private void AddLabel(string text, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(12, top, 96, 20);
            Controls.Add(label);
        }

        /// <summary>
        /// Shows the login for proxyServer, prefilled with the given values; after OK they hold
        /// what the user entered.
        /// </summary>
        public DialogResult ShowAuthenticationForm(ref string userName, ref string password, string proxyServer, ref bool rememberPassword)
        {
            serverLabel.Text = proxyServer;
            userNameBox.Text = userName;
            passwordBox.Text = password;
            rememberCheck.Checked = rememberPassword;
            DialogResult result = ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                userName = userNameBox.Text;
                password = passwordBox.Text;
                rememberPassword = rememberCheck.Checked;
            }
            return result;
        }
    }
}
