/*
 * Builds the plug-in's dialogs on plain Windows Forms. InfoMessage lays out a fixed-size modal box
 * with Turkish button captions and returns the button pressed. NotificationScreen hands its calls
 * to InfoMessage through a shared instance. LoadingScreen keeps one borderless wait window, which
 * it shows and hides on request and rebuilds once it has been disposed. HideScreen hides that
 * window before opening any message, so the wait window is out of the way when the modal box
 * appears.
 */
using System.Drawing;
using System.Windows.Forms;

namespace fenmeLia
{
    /// <summary>
    /// A modal message with the buttons asked for; Show answers the pressed button.
    /// </summary>
    public class InfoMessage : Form
    {
        /// <summary>
        /// The constructor is private, so a form is only made through Show, which disposes it once
        /// it closes.
        /// </summary>
        private InfoMessage(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Text = "Online Hesap Özeti";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(440, 150);

            var picture = new PictureBox { Image = IconOf(icon).ToBitmap(), Location = new Point(16, 20), Size = new Size(32, 32) };
            var label = new Label { Name = "message", Text = message, Location = new Point(60, 16), Size = new Size(364, 84) };
            // With right-to-left flow, the first button added sits rightmost. So {No, Yes} puts
            // Yes on the left and No on the right.
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(8) };
            Controls.AddRange(new Control[] { picture, label, panel });

            // Any other button set, such as RetryCancel or AbortRetryIgnore, falls back to a
            // single OK button.
            var answers = buttons == MessageBoxButtons.YesNo ? new[] { DialogResult.No, DialogResult.Yes }
                : buttons == MessageBoxButtons.OKCancel ? new[] { DialogResult.Cancel, DialogResult.OK }
                : buttons == MessageBoxButtons.YesNoCancel ? new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes }
                : new[] { DialogResult.OK };
            foreach (DialogResult answer in answers)
            {
                // Setting the button's DialogResult makes a click close the modal form with that
                // answer. The Name is the enum's text, for example "Yes".
                var button = new Button { Text = TextOf(answer), DialogResult = answer, Name = answer.ToString() };
                panel.Controls.Add(button);
                // Enter presses OK or Yes, and Esc presses Cancel or No. For YesNoCancel, No is
                // added after Cancel and overwrites it, so Esc answers No.
                if (answer == DialogResult.OK || answer == DialogResult.Yes) AcceptButton = button;
                if (answer == DialogResult.Cancel || answer == DialogResult.No) CancelButton = button;
            }
        }

        /// <summary>
        /// The public overload always uses the Information icon.
        /// </summary>
        public static DialogResult Show(string message, MessageBoxButtons buttons = MessageBoxButtons.OK) =>
            Show(message, buttons, MessageBoxIcon.Information);

        internal static DialogResult Show(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // ShowDialog returns the clicked button's answer, or Cancel when the box is closed
            // from its title bar. The using block disposes the form afterwards.
            using (var form = new InfoMessage(message, buttons, icon))
                return form.ShowDialog();
        }

        /// <summary>
        /// Every answer other than Yes, No and Cancel is captioned "Tamam".
        /// </summary>
        private static string TextOf(DialogResult answer) =>
            answer == DialogResult.Yes ? "Evet" : answer == DialogResult.No ? "Hayır" : answer == DialogResult.Cancel ? "Vazgeç" : "Tamam";

        /// <summary>
        /// Hand and Stop share Error's enum value, and Exclamation shares Warning's, so they get
        /// the same icons. None and Asterisk fall through to Information.
        /// </summary>
        private static Icon IconOf(MessageBoxIcon icon) =>
            icon == MessageBoxIcon.Error ? SystemIcons.Error : icon == MessageBoxIcon.Warning ? SystemIcons.Warning
            : icon == MessageBoxIcon.Question ? SystemIcons.Question : SystemIcons.Information;
    }

    /// <summary>
    /// Tells the user how an action went, with the icon and buttons asked for.
    /// </summary>
    public class NotificationScreen
    {
        /// <summary>
        /// The class holds no state, so one shared instance serves every caller.
        /// </summary>
        public static NotificationScreen Instance { get; } = new NotificationScreen();

        public DialogResult ShowScreen(string message, MessageBoxIcon icon, MessageBoxButtons buttons) => InfoMessage.Show(message, buttons, icon);
    }

    /// <summary>
    /// A small "please wait" window shown while the plug-in works; hiding it may leave a message.
    /// </summary>
    public class LoadingScreen
    {
        private Form _form;

        public static LoadingScreen Instance { get; } = new LoadingScreen();

        public void ShowScreen(bool topMost = true)
        {
            // The window is reused across calls. It is built again only on first use, or after it
            // was closed, since closing a modeless form disposes it.
            if (_form == null || _form.IsDisposed)
            {
                _form = new Form
                {
                    FormBorderStyle = FormBorderStyle.None,
                    StartPosition = FormStartPosition.CenterScreen,
                    ShowInTaskbar = false,
                    Size = new Size(240, 60)
                };
                _form.Controls.Add(new Label { Text = "Lütfen bekleyiniz...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            }
            // TopMost is set on every call, so the latest argument wins even for a reused window.
            _form.TopMost = topMost;
            _form.Show();
        }

        public void HideScreen(string message = null)
        {
            // Hide keeps the form so the next ShowScreen can reuse it.
            if (_form != null && !_form.IsDisposed)
                _form.Hide();
            // The message is modal, so HideScreen does not return until the user dismisses it.
            if (!string.IsNullOrEmpty(message))
                InfoMessage.Show(message);
        }
    }
}
