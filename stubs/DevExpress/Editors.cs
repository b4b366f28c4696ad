// Stand-in for the DevExpress WinForms controls, built on plain System.Windows.Forms: the forms,
// buttons, editors, message box and look-and-feel members the program calls. The grid is in Grid.cs.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    /// <summary>A Button whose Appearance.Font is applied to it.</summary>
    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance = new Utils.AppearanceObject(this);
        }

        public Utils.AppearanceObject Appearance { get; private set; }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }

    /// <summary>A text box whose EditValue is null until set or typed; typing sets it to the text.</summary>
    public class TextEdit : TextBox
    {
        object editValue;
        bool setting;

        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; private set; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                editValue = value;
                setting = true;
                Text = value == null ? "" : value.ToString();
                setting = false;
            }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            if (!setting)
                editValue = Text;
            base.OnTextChanged(e);
        }
    }

    public class RepositoryItemTextEdit
    {
        readonly TextBox owner;

        internal RepositoryItemTextEdit(TextBox owner)
        {
            this.owner = owner;
        }

        public char PasswordChar
        {
            get { return owner.PasswordChar; }
            set { owner.PasswordChar = value; }
        }
    }

    /// <summary>A check box whose EditValue is its checked state, a bool.</summary>
    public class CheckEdit : CheckBox
    {
        public object EditValue
        {
            get { return Checked; }
            set { Checked = value is bool && (bool)value; }
        }
    }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum WordWrap { Default, Wrap, NoWrap }

    public class AppearanceObject
    {
        readonly Control owner;

        internal AppearanceObject(Control owner)
        {
            this.owner = owner;
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        public Font Font
        {
            get { return owner.Font; }
            set { owner.Font = value; }
        }

        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }
    }

    public class AppearanceOptions
    {
        /// <summary>
        /// UseFont and UseTextOptions are only stored here, and the Font setter above applies the
        /// font to the control whatever UseFont holds, unlike DevExpress, where setting
        /// Appearance.Font also turns UseFont on.
        /// </summary>
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        /// <summary>
        /// Stored only, so the owner's text never wraps by it, unlike DevExpress, where Wrap lets a
        /// control's text break over lines.
        /// </summary>
        public WordWrap WordWrap { get; set; }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}

// Look and feel only: the calls are kept and change nothing.
namespace DevExpress.Skins
{
    public static class SkinManager
    {
        public static void EnableFormSkins()
        {
        }
    }
}

namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        public static void Register()
        {
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static readonly UserLookAndFeel Default = new UserLookAndFeel();

        public string SkinName { get; private set; }

        public void SetSkinStyle(string skinName)
        {
            SkinName = skinName;
        }
    }
}
