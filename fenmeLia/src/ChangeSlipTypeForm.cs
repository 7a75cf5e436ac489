/*
 * A modal dialog with one radio button per TransactionVoucherType member, each labelled with its
 * Description, and the passed type checked. Checking a button writes its type to SlipType. Show
 * returns the closed form so the caller can read DialogResult and SlipType.
 */
using eLogoBanking.Common.Models.Enums;
using eLogoBanking.Common.Utility;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace fenmeLia
{
    /// <summary>
    /// Asks which of the six slip types the selected rows take; Yes confirms the change.
    /// </summary>
    public class ChangeSlipTypeForm : Form
    {
        private ChangeSlipTypeForm(TransactionVoucherType slipType)
        {
            Text = "Fiş Türü Değiştir";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(300, 250);
            SlipType = slipType;

            int top = 12;
            // Enum.GetValues yields members in value order, 1 to 6. Six rows spaced 28 pixels
            // apart from 12 leave top at 180, so the buttons sit at 190 inside the 250-pixel
            // client height; a seventh member would push them to 218.
            foreach (TransactionVoucherType type in Enum.GetValues(typeof(TransactionVoucherType)))
            {
                var option = new RadioButton { Text = EnumHelper.GetDescription(type), Tag = type, Checked = type == slipType, Location = new Point(16, top), Width = 260 };
                // CheckedChanged also fires on the button being cleared, so the guard keeps
                // SlipType on the newly checked one.
                option.CheckedChanged += (s, e) => { if (option.Checked) SlipType = (TransactionVoucherType)option.Tag; };
                Controls.Add(option);
                top += 28;
            }

            var change = new Button { Text = "Değiştir", DialogResult = DialogResult.Yes, Location = new Point(120, top + 10) };
            var cancel = new Button { Text = "Vazgeç", DialogResult = DialogResult.No, Location = new Point(205, top + 10) };
            Controls.AddRange(new Control[] { change, cancel });
            AcceptButton = change;
            CancelButton = cancel;
        }

        public TransactionVoucherType SlipType { get; set; }

        /// <summary>
        /// Yes comes from Değiştir or Enter, and No from Vazgeç or Escape. SlipType still holds the
        /// passed type when no other button was checked.
        /// </summary>
        public static ChangeSlipTypeForm Show(TransactionVoucherType slipType)
        {
            var form = new ChangeSlipTypeForm(slipType);
            form.ShowDialog();
            return form;
        }
    }
}
