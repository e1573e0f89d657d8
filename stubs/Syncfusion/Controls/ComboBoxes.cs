// Stands in for Syncfusion's SfComboBox (Syncfusion.WinForms.ListView), MultiColumnComboBox and
// ComboDropDown (Syncfusion.Windows.Forms.Tools), built on the plain Windows Forms ComboBox.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.ListView.Enums;
using Syncfusion.WinForms.ListView.Styles;

namespace Syncfusion.WinForms.ListView.Enums
{
    public enum DropDownStyle { DropDown, DropDownList }
    public enum AutoCompleteSuggestMode { StartsWith, Contains }
}

namespace Syncfusion.WinForms.ListView.Styles
{
    public class ComboBoxEditorStyleInfo
    {
        public Font Font { get; set; }
    }

    public class TokenStyleInfo
    {
        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color CloseButtonBackColor { get; set; }
    }

    public class ComboBoxStyleInfo
    {
        public ComboBoxEditorStyleInfo EditorStyle { get; } = new ComboBoxEditorStyleInfo();
        public ComboBoxEditorStyleInfo ReadOnlyEditorStyle { get; } = new ComboBoxEditorStyleInfo();
        public TokenStyleInfo TokenStyle { get; } = new TokenStyleInfo();
    }
}

namespace Syncfusion.WinForms.ListView
{
    public class ListViewItemsView
    {
        private readonly ComboBox owner;
        internal ListViewItemsView(ComboBox owner) { this.owner = owner; }
        public IList<object> DisplayItems => owner.Items.Cast<object>().ToList();
    }

    public class SfListView
    {
        internal SfListView(ComboBox owner) { View = new ListViewItemsView(owner); }
        public ListViewItemsView View { get; }
    }

    /// <summary>
    /// A combo box over a data source. With EnableToken set, each item picked from the list is added to
    /// (or, picked again, removed from) SelectedItems, and the box shows the picked items joined by commas.
    /// </summary>
    public class SfComboBox : ComboBox, System.ComponentModel.ISupportInitialize
    {
        private DropDownStyle dropDownStyle = DropDownStyle.DropDown;
        private bool enableToken, binding;

        public SfComboBox()
        {
            AutoCompleteSource = AutoCompleteSource.ListItems;
            // Each box keeps its own selection, also over a list it shares with other boxes.
            BindingContext = new BindingContext();
            DropDownListView = new SfListView(this);
            SelectedItems.CollectionChanged += (s, e) => { if (enableToken) Text = string.Join(", ", SelectedItems); };
        }

        public AutoCompleteSuggestMode AutoCompleteSuggestMode { get; set; }
        public ComboBoxStyleInfo Style { get; } = new ComboBoxStyleInfo();
        public SfListView DropDownListView { get; }
        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        public bool EnableToken
        {
            get => enableToken;
            set { enableToken = value; ApplyStyle(); }
        }

        public new DropDownStyle DropDownStyle
        {
            get => dropDownStyle;
            set { dropDownStyle = value; ApplyStyle(); }
        }

        /// <summary>Binding leaves nothing selected and raises no selection events.</summary>
        public new object DataSource
        {
            get => base.DataSource;
            set
            {
                binding = true;
                try { base.DataSource = value; SelectedIndex = -1; }
                finally { binding = false; }
            }
        }

        public new object SelectedValue
        {
            get => base.SelectedValue;
            set
            {
                if (!string.IsNullOrEmpty(ValueMember)) base.SelectedValue = value;
                else SelectedIndex = value == null ? -1 : Items.Cast<object>().ToList().FindIndex(i => Equals(i, value) || Equals(GetItemText(i), value.ToString()));
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        private void ApplyStyle() => base.DropDownStyle = dropDownStyle == DropDownStyle.DropDownList && !enableToken ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;

        protected override void OnBindingContextChanged(EventArgs e)
        {
            // A data source set before the box had a binding context is bound only now.
            var unbound = Items.Count == 0;
            binding = true;
            try { base.OnBindingContextChanged(e); if (unbound && DataSource != null) SelectedIndex = -1; }
            finally { binding = false; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e) { if (!binding) base.OnSelectedIndexChanged(e); }
        protected override void OnSelectedValueChanged(EventArgs e) { if (!binding) base.OnSelectedValueChanged(e); }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            if (!enableToken || SelectedItem == null) return;
            var item = SelectedItem;
            if (!SelectedItems.Remove(item)) SelectedItems.Add(item);
            BeginInvoke((Action)(() => Text = string.Join(", ", SelectedItems)));
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // In token mode the text only shows the picked items; it is not typed.
            e.Handled = enableToken;
            base.OnKeyPress(e);
        }
    }
}

namespace Syncfusion.Windows.Forms
{
    public class MetroColorTable
    {
    }
}

namespace Syncfusion.Windows.Forms.Grid
{
    public class GridColHidden
    {
        public GridColHidden(int colIndex) { ColIndex = colIndex; }
        public int ColIndex { get; }
    }

    public class GridModel
    {
        public List<GridColHidden> ColHiddenEntries { get; } = new List<GridColHidden>();
    }
}

namespace Syncfusion.Windows.Forms.Tools
{
    public class GridListControl
    {
        public Syncfusion.Windows.Forms.Grid.GridModel Grid { get; } = new Syncfusion.Windows.Forms.Grid.GridModel();
    }

    /// <summary>A combo box over a data source; the drop-down shows the display member of each item.</summary>
    public class MultiColumnComboBox : ComboBox, System.ComponentModel.ISupportInitialize
    {
        public bool AllowFiltering { get; set; }
        public Predicate<object> Filter { get; set; }
        public Size BeforeTouchSize { get; set; }
        public Color MetroColor { get; set; }
        public Syncfusion.Windows.Forms.MetroColorTable ScrollMetroColorTable { get; set; }
        public GridListControl ListBox { get; } = new GridListControl();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ComboDropDown : ComboBox, System.ComponentModel.ISupportInitialize
    {
        public Size BeforeTouchSize { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
