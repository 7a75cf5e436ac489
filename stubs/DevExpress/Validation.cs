// Stand-in for DevExpress XtraEditors.DXErrorProvider: validation rules per control, checked by
// Validate, with the failing rule's icon and ErrorText shown beside its control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1 }

    public enum ConditionOperator { None, Equals, NotEquals, IsBlank, IsNotBlank }

    public enum CompareControlOperator { None, Equals, NotEquals, Less, Greater, LessOrEqual, GreaterOrEqual }

    public abstract class ValidationRule
    {
        public string ErrorText { get; set; }
        public ErrorType ErrorType { get; set; }

        public abstract bool Validate(Control control, object value);
    }

    public class ConditionValidationRule : ValidationRule
    {
        public ConditionOperator ConditionOperator { get; set; }

        public override bool Validate(Control control, object value)
        {
            bool blank = value == null || string.IsNullOrWhiteSpace(value.ToString());
            switch (ConditionOperator)
            {
                case ConditionOperator.IsBlank: return blank;
                case ConditionOperator.IsNotBlank: return !blank;
                // Equals and NotEquals always pass in this stub, because this rule has no value to
                // compare with; DevExpress's ConditionValidationRule compares the edit value with
                // its Value1.
                default: return true;
            }
        }
    }

    /// <summary>
    /// Compares the control's value with another control's; a blank side is left to other rules.
    /// </summary>
    public class CompareAgainstControlValidationRule : ValidationRule
    {
        public Control Control { get; set; }
        public CompareControlOperator CompareControlOperator { get; set; }

        public override bool Validate(Control control, object value)
        {
            object other = DXValidationProvider.ValueOf(Control);
            if (value == null || other == null)
                return true;
            int c = Comparer.Default.Compare(value, other);
            switch (CompareControlOperator)
            {
                case CompareControlOperator.Equals: return c == 0;
                case CompareControlOperator.NotEquals: return c != 0;
                case CompareControlOperator.Less: return c < 0;
                case CompareControlOperator.Greater: return c > 0;
                case CompareControlOperator.LessOrEqual: return c <= 0;
                case CompareControlOperator.GreaterOrEqual: return c >= 0;
                default: return true;
            }
        }
    }

    /// <summary>
    /// Checks each control's rule; a failing rule's icon stands in front of the control's siblings, beside
    /// it as its alignment says, and shows the rule's ErrorText while the pointer rests on it. A rule that
    /// passes takes its icon away.
    /// </summary>
    public class DXValidationProvider : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, ValidationRule> _rules = new Dictionary<Control, ValidationRule>();
        private readonly Dictionary<Control, ErrorIconAlignment> _alignments = new Dictionary<Control, ErrorIconAlignment>();
        private readonly Dictionary<Control, PictureBox> _icons = new Dictionary<Control, PictureBox>();
        private readonly ToolTip _tips = new ToolTip { ShowAlways = true };

        public DXValidationProvider(IContainer container) => container?.Add(this);

        public void SetValidationRule(Control control, ValidationRule rule) => _rules[control] = rule;

        public void SetIconAlignment(Control control, ErrorIconAlignment alignment) => _alignments[control] = alignment;

        public bool Validate()
        {
            bool valid = true;
            foreach (var pair in _rules)
            {
                bool ok = pair.Value == null || pair.Value.Validate(pair.Key, ValueOf(pair.Key));
                ShowIcon(pair.Key, ok ? null : pair.Value);
                valid &= ok;
            }
            return valid;
        }

        private void ShowIcon(Control control, ValidationRule failed)
        {
            if (!_icons.TryGetValue(control, out PictureBox icon))
            {
                if (failed == null || control.Parent == null)
                    return;
                // In this stub the icon is always the system error icon, whatever the rule's
                // ErrorType; DevExpress's provider picks the icon by the rule's ErrorType, such as
                // Warning or Information.
                icon = new PictureBox { Size = new Size(16, 16), SizeMode = PictureBoxSizeMode.StretchImage, Image = SystemIcons.Error.ToBitmap() };
                control.Parent.Controls.Add(icon);
                _icons[control] = icon;
            }
            icon.Visible = failed != null;
            if (failed == null)
                return;
            string alignment = (_alignments.TryGetValue(control, out var set) ? set : ErrorIconAlignment.MiddleRight).ToString();
            int x = alignment.EndsWith("Right") ? control.Right : control.Left - icon.Width;
            int y = alignment.StartsWith("Top") ? control.Top : alignment.StartsWith("Bottom") ? control.Bottom - icon.Height : control.Top + (control.Height - icon.Height) / 2;
            icon.Location = new Point(x, y);
            icon.BringToFront();
            _tips.SetToolTip(icon, failed.ErrorText);
        }

        internal static object ValueOf(Control control) => control is BaseEdit edit ? edit.EditValue : control?.Text;

        public void BeginInit() { }
        public void EndInit() { }
    }
}
