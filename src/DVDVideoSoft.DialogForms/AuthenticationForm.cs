/*
 * Collects proxy credentials in a modal dialog. ShowAuthenticationForm copies the caller's values
 * into the fields and shows the form over the owner given at construction. It writes the fields
 * back through the ref parameters only when the user confirms with OK.
 */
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
            SetUpDialog(FormStartPosition.CenterParent, 340, 160);
            Text = "Proxy login";

            serverLabel = AddControl(new Label(), 12, 12, 316, 20);
            // A long server name is cut off with an ellipsis instead of wrapping over the fields
            // below it.
            serverLabel.AutoEllipsis = true;
            AddControl(new Label(), 12, 42, 96, 20, "User name:");
            userNameBox = AddControl(new TextBox(), 110, 39, 218, 20);
            AddControl(new Label(), 12, 70, 96, 20, "Password:");
            passwordBox = AddControl(new TextBox(), 110, 67, 218, 20);
            // Typed characters are masked with the system password character.
            passwordBox.UseSystemPasswordChar = true;
            rememberCheck = AddControl(new CheckBox(), 110, 95, 218, 20, "Remember password");
            // Through the form's accept and cancel buttons, Enter confirms and Escape cancels.
            AcceptButton = AddButton("OK", DialogResult.OK, 166, 126);
            CancelButton = AddButton("Cancel", DialogResult.Cancel, 253, 126);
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
            // On Cancel or any other result, the ref arguments keep the values the caller passed
            // in.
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
