// Stand-in for the DevExpress editors that the activation wizard uses (DevExpress is served by no
// registry here): plain Windows Forms controls with only the members the wizard calls. TextEdit
// and MemoEdit are text boxes whose Properties set the box's own casing, length, password
// character, read-only state and font; RadioGroup shows one radio button an item.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            this.Properties = new TextEditProperties(this);
        }

        public TextEditProperties Properties { get; }

        public object EditValue
        {
            get { return this.Text; }
            set { this.Text = value?.ToString(); }
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            this.Multiline = true;
            this.ScrollBars = ScrollBars.Vertical;
        }
    }

    /// <summary>
    /// Sizes itself to its text.
    /// </summary>
    public class LabelControl : Label
    {
        public LabelControl()
        {
            this.AutoSize = true;
        }
    }

    public class EditorAppearance
    {
        public Font Font { get; set; }

        public EditorAppearanceOptions Options { get; } = new EditorAppearanceOptions();
    }

    public class EditorAppearanceOptions
    {
        public bool UseFont { get; set; }
    }

    /// <summary>
    /// Settings of a TextEdit, applied to its text box; the appearance's font at EndInit.
    /// </summary>
    public class TextEditProperties : ISupportInitialize
    {
        private readonly TextBox editor;

        public TextEditProperties(TextBox editor)
        {
            this.editor = editor;
        }

        public EditorAppearance Appearance { get; } = new EditorAppearance();

        public CharacterCasing CharacterCasing
        {
            get { return this.editor.CharacterCasing; }
            set { this.editor.CharacterCasing = value; }
        }

        public int MaxLength
        {
            get { return this.editor.MaxLength; }
            set { this.editor.MaxLength = value; }
        }

        public char PasswordChar
        {
            get { return this.editor.PasswordChar; }
            set { this.editor.PasswordChar = value; }
        }

        public bool ReadOnly
        {
            get { return this.editor.ReadOnly; }
            set { this.editor.ReadOnly = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (this.Appearance.Options.UseFont)
                this.editor.Font = this.Appearance.Font;
        }
    }

    /// <summary>
    /// Radio buttons, one an item, from the top down; EditValue is the chosen item's value.
    /// </summary>
    public class RadioGroup : Panel
    {
        private object editValue;

        public RadioGroup()
        {
            this.Properties = new RadioGroupProperties(this);
        }

        public RadioGroupProperties Properties { get; }

        public object EditValue
        {
            get { return this.editValue; }
            set
            {
                this.editValue = value;
                foreach (RadioButton button in this.Controls)
                    button.Checked = Equals(button.Tag, value);
            }
        }

        public int SelectedIndex
        {
            get { return this.Properties.Items.FindIndex(item => Equals(item.Value, this.editValue)); }
            set { this.EditValue = this.Properties.Items[value].Value; }
        }

        internal void CreateButtons()
        {
            this.Controls.Clear();
            foreach (RadioGroupItem item in this.Properties.Items)
            {
                var button = new RadioButton { Text = item.Description, Tag = item.Value, AutoSize = true, Location = new Point(8, 8 + 28 * this.Controls.Count) };
                button.Checked = Equals(item.Value, this.editValue);
                button.CheckedChanged += (sender, e) =>
                {
                    if (button.Checked)
                        this.editValue = button.Tag;
                };
                this.Controls.Add(button);
            }
        }
    }

    public class RadioGroupProperties : ISupportInitialize
    {
        private readonly RadioGroup owner;

        public RadioGroupProperties(RadioGroup owner)
        {
            this.owner = owner;
        }

        public List<RadioGroupItem> Items { get; } = new List<RadioGroupItem>();

        public RadioItemVertAlignment ItemVertAlignment { get; set; }

        public LookAndFeel LookAndFeel { get; } = new LookAndFeel();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            this.owner.CreateButtons();
        }
    }

    /// <summary>
    /// The stand-in draws every editor with the system's look, so this flag changes nothing.
    /// </summary>
    public class LookAndFeel
    {
        public bool UseDefaultLookAndFeel { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description)
        {
            this.Value = value;
            this.Description = description;
        }

        public object Value { get; }

        public string Description { get; }
    }

    /// <summary>
    /// The stand-in lays radio buttons out from the top only.
    /// </summary>
    public enum RadioItemVertAlignment
    {
        Top
    }
}
