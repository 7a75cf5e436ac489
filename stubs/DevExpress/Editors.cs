// Stand-in for DevExpress XtraEditors on Windows Forms: date editor, button, label, the button editor
// of grid columns and their buttons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, Delete, OK, Plus, Minus }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind) => Kind = kind;

        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
        public void AddRange(EditorButton[] buttons) => base.AddRange(buttons);
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) => Button = button;

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// The editor of a grid column: its buttons are shown in the focused cell, and a press raises
    /// ButtonClick with the pressed button.
    /// </summary>
    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public TextEditStyles TextEditStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        internal void PerformClick(EditorButton button) => ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
    }

    public class RepositoryItemDateEdit : RepositoryItem
    {
        public RepositoryItem CalendarTimeProperties { get; } = new RepositoryItem();
    }
}

namespace DevExpress.XtraEditors
{
    public class BaseEdit : Control
    {
        private object _editValue;

        public virtual object EditValue
        {
            get => _editValue;
            // This stub runs OnEditValueChanged on every assignment, even of the value already
            // held, and raises no EditValueChanged event. XtraEditors raises EditValueChanged only
            // when the value actually changes.
            set
            {
                _editValue = value;
                OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanged()
        {
        }
    }

    /// <summary>
    /// A date editor that may be left blank: unticking the picker's check box clears the value, ticking
    /// it again takes the picker's date. Mono's picker raises no event when only its check box changes,
    /// so the editor also follows it after each mouse click and key press.
    /// </summary>
    public class DateEdit : BaseEdit
    {
        private readonly DateTimePicker _picker = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Short, ShowCheckBox = true };
        private bool _syncing;

        public DateEdit()
        {
            Controls.Add(_picker);
            _picker.ValueChanged += FollowPicker;
            _picker.MouseUp += FollowPicker;
            _picker.KeyUp += FollowPicker;
        }

        private void FollowPicker(object sender, EventArgs e)
        {
            object value = _picker.Checked ? (object)_picker.Value.Date : null;
            if (!_syncing && !Equals(value, EditValue))
                EditValue = value;
        }

        public RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();

        public DateTime DateTime
        {
            get => EditValue is DateTime value ? value : DateTime.MinValue;
            set => EditValue = value;
        }

        public override string Text
        {
            get => EditValue is DateTime value ? value.ToShortDateString() : string.Empty;
            set => EditValue = string.IsNullOrEmpty(value) ? null : (object)System.DateTime.Parse(value);
        }

        protected override void OnEditValueChanged()
        {
            _syncing = true;
            _picker.Checked = EditValue is DateTime;
            if (EditValue is DateTime value && value >= _picker.MinDate && value <= _picker.MaxDate)
                _picker.Value = value;
            _syncing = false;
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton() => ImageOptions = new ImageOptions(this);

        public ImageOptions ImageOptions { get; }
    }

    public class ImageOptions
    {
        private readonly Button _button;

        internal ImageOptions(Button button) => _button = button;

        public Image Image
        {
            get => _button.Image;
            set
            {
                _button.Image = value;
                _button.ImageAlign = ContentAlignment.MiddleLeft;
            }
        }
    }

    public class LabelControl : Label
    {
        public LabelControl() => AutoSize = true;

        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
