// 替身: 代替 DevExpress WinForms 套件中的 DevExpress.XtraEditors (及 .Repository, .Controls) 部分.
// 基于 System.Windows.Forms 自行编写, 只含本项目调用的类型与成员; 各控件即对应的 WinForms 控件.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>窗体基类</summary>
    public class XtraForm : Form
    {
        /// <summary>
        /// Appearance is only stored: nothing in this stub applies its colors to the form.
        /// DevExpress XtraForm paints itself with them.
        /// </summary>
        private readonly AppearanceObject appearance = new AppearanceObject();
        public AppearanceObject Appearance { get { return appearance; } }
    }

    /// <summary>单行文本框; Properties.Appearance 在 EndInit 时应用</summary>
    public class TextEdit : TextBox
    {
        private readonly RepositoryItemTextEdit properties = new RepositoryItemTextEdit();

        public TextEdit()
        {
            properties.OwnerEdit = this;
        }

        public RepositoryItemTextEdit Properties { get { return properties; } }
    }

    /// <summary>按钮</summary>
    public class SimpleButton : Button
    {
        /// <summary>
        /// LookAndFeel is only stored: nothing in this stub applies it to the button. DevExpress
        /// restyles the button from these settings.
        /// </summary>
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
    }

    /// <summary>带标题的分组框</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>面板</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>文字标签</summary>
    public class LabelControl : System.Windows.Forms.Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>编辑框按钮的预定义种类</summary>
    public enum ButtonPredefines { Ellipsis, Combo, Glyph, Plus, Minus, Close, OK, Delete, Search, Clear }

    /// <summary>编辑框上的按钮</summary>
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
    }

    /// <summary>编辑框按钮集合</summary>
    public class EditorButtonCollection : List<EditorButton>
    {
    }

    /// <summary>下拉查找框的一列</summary>
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment, DevExpress.Data.ColumnSortOrder sortOrder)
        {
            FieldName = fieldName; Caption = caption; Width = width; FormatType = formatType;
            FormatString = formatString; Visible = visible; Alignment = alignment; SortOrder = sortOrder;
        }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public bool Visible { get; set; }
        public HorzAlignment Alignment { get; set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
    }

    /// <summary>下拉查找框的列集合</summary>
    public class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
    }

    /// <summary>下拉框的选项集合</summary>
    public class ComboBoxItemCollection : List<object>
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>编辑器设置的基类 (表格列, 工具栏编辑项所用)</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public RepositoryItem() { AutoHeight = true; }
        public bool AutoHeight { get; set; }
        public string Name { get; set; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    /// <summary>编辑器设置集合</summary>
    public class RepositoryItemCollection : List<RepositoryItem>
    {
    }

    /// <summary>文本框设置; 作为 TextEdit.Properties 时, EndInit 把外观应用到文本框</summary>
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        internal Control OwnerEdit;

        public AppearanceObject Appearance { get { return appearance; } }

        /// <summary>
        /// Only BackColor and ForeColor are copied, and only once, when EndInit runs. Font,
        /// TextOptions and any later Appearance change never reach the box. DevExpress editors
        /// repaint whenever their appearance changes.
        /// </summary>
        public override void EndInit()
        {
            if (OwnerEdit == null) return;
            if (appearance.Options.UseBackColor) OwnerEdit.BackColor = appearance.BackColor;
            if (appearance.Options.UseForeColor) OwnerEdit.ForeColor = appearance.ForeColor;
        }
    }

    /// <summary>超链接框设置</summary>
    public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit
    {
    }

    /// <summary>带按钮的文本框设置</summary>
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();
        public EditorButtonCollection Buttons { get { return buttons; } }
    }

    /// <summary>下拉框设置: 单元格编辑时提供 Items 中的选项</summary>
    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection items = new ComboBoxItemCollection();
        public ComboBoxItemCollection Items { get { return items; } }
        public string NullText { get; set; }
    }

    /// <summary>下拉查找框设置: 显示 DisplayMember, 存 ValueMember</summary>
    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        private readonly LookUpColumnInfoCollection columns = new LookUpColumnInfoCollection();
        public LookUpColumnInfoCollection Columns { get { return columns; } }
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
    }

    /// <summary>复选框设置: 勾选存 ValueChecked, 不勾存 ValueUnchecked, 灰色存 ValueGrayed</summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public RepositoryItemCheckEdit()
        {
            ValueChecked = true;
            ValueUnchecked = false;
        }
        public bool AllowGrayed { get; set; }
        public string NullText { get; set; }
        public object ValueChecked { get; set; }
        public object ValueUnchecked { get; set; }
        public object ValueGrayed { get; set; }
    }
}
