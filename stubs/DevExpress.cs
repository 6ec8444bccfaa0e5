// Stand-in for the parts of DevExpress WinForms (XtraTreeList and XtraEditors) that the motion
// settings window (SettingForm) uses. DevExpress is a commercial library that no package registry
// serves. This is a small working tree list built on Windows Forms: a ListView in details view
// shows each node's values in the columns, indented by depth, with every node expanded; the
// column that has a ColumnEdit is edited in place on the focused node by a combo box or by a text
// box with a button.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Derived from the Windows Forms ComboBox in this stub, unlike DevExpress, whose ComboBoxEdit
    /// is its own editor with Properties and EditValue.
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor
    }

    public class EditorButton
    {
    }

    /// <summary>
    /// Empty in this stub, unlike DevExpress, where these arguments carry the pressed EditorButton
    /// in Button.
    /// </summary>
    public class ButtonPressedEventArgs : EventArgs
    {
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    /// <summary>
    /// Only the new value is held in this stub, unlike DevExpress, whose ChangingEventArgs also
    /// carries OldValue.
    /// </summary>
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object newValue)
        {
            NewValue = newValue;
        }

        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Describes the in-place editor of a column; CreateEditor builds it for one cell.
    /// </summary>
    public abstract class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; }
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();

        public event EventHandler Click;
        public event MouseEventHandler MouseWheel;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal abstract Control CreateEditor(XtraTreeList.TreeList tree, TreeListNode node, string fieldName);

        /// <summary>
        /// Called when the editor closes; stores what it holds in the cell.
        /// </summary>
        internal virtual void Commit(Control editor, TreeListNode node, string fieldName)
        {
        }

        protected void RaiseMouseEvents(Control source, Control editor)
        {
            source.Click += (s, e) => Click?.Invoke(editor, e);
            source.MouseWheel += (s, e) => MouseWheel?.Invoke(editor, e);
        }
    }

    /// <summary>
    /// A text box with a button. Enter stores the typed value through EditValueChanging, Escape
    /// drops it.
    /// </summary>
    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public event ButtonPressedEventHandler ButtonClick;
        public event ChangingEventHandler EditValueChanging;

        internal override Control CreateEditor(XtraTreeList.TreeList tree, TreeListNode node, string fieldName)
        {
            Panel editor = new Panel();
            TextBox text = new TextBox { Dock = DockStyle.Fill, Text = Convert.ToString(node.GetValue(fieldName)) };
            Button button = new Button { Dock = DockStyle.Right, Width = 28, Text = "..." };
            editor.Controls.Add(text);
            editor.Controls.Add(button);
            button.Click += (s, e) =>
            {
                ButtonClick?.Invoke(editor, new ButtonPressedEventArgs());
                text.Text = Convert.ToString(node.GetValue(fieldName));
            };
            text.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    tree.CloseEditor();
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    tree.RemoveEditor();
                }
            };
            RaiseMouseEvents(text, editor);
            return editor;
        }

        /// <summary>
        /// Raised only when the editor closes with text that differs from the cell, unlike
        /// DevExpress, which raises EditValueChanging before each change of the edit value. The
        /// cell gets e.NewValue, so a handler may replace the value as well as cancel it.
        /// </summary>
        internal override void Commit(Control editor, TreeListNode node, string fieldName)
        {
            string text = editor.Controls[0].Text;
            if (text != Convert.ToString(node.GetValue(fieldName)))
            {
                ChangingEventArgs e = new ChangingEventArgs(text);
                EditValueChanging?.Invoke(editor, e);
                if (!e.Cancel)
                {
                    node.SetValue(fieldName, e.NewValue);
                }
            }
        }
    }

    /// <summary>
    /// A drop-down list of Items; a pick raises SelectedIndexChanged and EditValueChanged with
    /// the ComboBoxEdit as sender, then becomes the cell's value.
    /// </summary>
    public class RepositoryItemComboBox : RepositoryItem
    {
        public List<object> Items { get; } = new List<object>();
        public TextEditStyles TextEditStyle { get; set; }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler EditValueChanged;

        internal override Control CreateEditor(XtraTreeList.TreeList tree, TreeListNode node, string fieldName)
        {
            ComboBoxEdit editor = new ComboBoxEdit();
            editor.DropDownStyle = TextEditStyle == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            editor.Items.AddRange(Items.ToArray());
            editor.SelectedIndex = Items.IndexOf(node.GetValue(fieldName));
            // Only a pick from the list reaches the cell, and as the editor's text rather than the
            // item. Text typed into a DropDown box is dropped when the editor closes, unlike
            // DevExpress, which posts the edited value then.
            editor.SelectedIndexChanged += (s, e) =>
            {
                SelectedIndexChanged?.Invoke(editor, e);
                EditValueChanged?.Invoke(editor, e);
                node.SetValue(fieldName, editor.Text);
            };
            RaiseMouseEvents(editor, editor);
            return editor;
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class TreeListColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public int MinWidth { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> nodes = new List<TreeListNode>();
        private readonly TreeList tree;
        private readonly TreeListNode parent;

        internal TreeListNodes(TreeList tree, TreeListNode parent)
        {
            this.tree = tree;
            this.parent = parent;
        }

        /// <summary>
        /// Adds a child whose column values are nodeData, an object[] in column order.
        /// </summary>
        public TreeListNode Add(object nodeData)
        {
            TreeListNode node = new TreeListNode(tree, parent, (object[])nodeData);
            nodes.Add(node);
            tree.ShowNodes();
            return node;
        }

        public void Clear()
        {
            nodes.Clear();
            tree.ShowNodes();
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class TreeListNode
    {
        private readonly TreeList tree;
        private object[] values;

        internal TreeListNode(TreeList tree, TreeListNode parent, object[] values)
        {
            this.tree = tree;
            this.values = values ?? new object[0];
            Id = tree.NewId();
            ParentNode = parent;
            Nodes = new TreeListNodes(tree, this);
        }

        public int Id { get; private set; }
        public object Tag { get; set; }
        public TreeListNode ParentNode { get; private set; }
        public TreeListNodes Nodes { get; private set; }

        /// <summary>
        /// The row that shows the node, while it is shown.
        /// </summary>
        internal ListViewItem Item { get; set; }

        public object GetValue(string fieldName)
        {
            int i = tree.Columns.FindIndex(c => c.FieldName == fieldName);
            return i >= 0 && i < values.Length ? values[i] : null;
        }

        public void SetValue(string fieldName, object value)
        {
            int i = tree.Columns.FindIndex(c => c.FieldName == fieldName);
            if (i >= 0)
            {
                if (i >= values.Length)
                {
                    Array.Resize(ref values, i + 1);
                }
                values[i] = value;
                tree.ShowValues(this);
            }
        }
    }
}

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Only the new node is passed in this stub, unlike DevExpress, whose arguments also give the
    /// previous node in OldNode.
    /// </summary>
    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    /// <summary>
    /// Both settings are stored but never read, so no copying to the clipboard happens here, unlike
    /// a DevExpress tree list with AllowCopy set.
    /// </summary>
    public class TreeListOptionsClipboard
    {
        public DefaultBoolean AllowCopy { get; set; }
        public DefaultBoolean CopyNodeHierarchy { get; set; }
    }

    public class TreeList : UserControl, ISupportInitialize
    {
        private readonly ListView view = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
        private List<TreeListColumn> shown = new List<TreeListColumn>();
        private TreeListNode focusedNode = null;
        private Control editor = null;
        private TreeListNode editNode = null;
        private TreeListColumn editColumn = null;
        private int nextId = 0;
        private int loadDepth = 0;

        public TreeList()
        {
            Nodes = new TreeListNodes(this, null);
            Controls.Add(view);
            view.SelectedIndexChanged += (s, e) =>
            {
                if (view.SelectedItems.Count > 0)
                {
                    FocusedNode = (TreeListNode)view.SelectedItems[0].Tag;
                }
            };
            view.MouseClick += View_MouseClick;
            view.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
        }

        public List<TreeListColumn> Columns { get; } = new List<TreeListColumn>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public TreeListOptionsClipboard OptionsClipboard { get; } = new TreeListOptionsClipboard();
        public TreeListNodes Nodes { get; private set; }

        /// <summary>
        /// The column last clicked; while an editor is in use, the editor's column.
        /// </summary>
        public TreeListColumn FocusedColumn { get; set; }

        public Control ActiveEditor
        {
            get { return editor; }
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set
            {
                if (value == focusedNode)
                {
                    return;
                }
                CloseEditor();
                focusedNode = value;
                foreach (ListViewItem item in view.Items)
                {
                    item.Selected = item.Tag == value;
                }
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(value));
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            // The visible columns and their order are fixed here, each at least 160 wide. Columns
            // added later, or later changes to Visible or VisibleIndex, show only after another
            // EndInit, unlike DevExpress, which updates its columns as they change.
            shown = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            view.Columns.Clear();
            foreach (TreeListColumn column in shown)
            {
                view.Columns.Add(column.Caption, Math.Max(column.MinWidth, 160));
            }
            ShowNodes();
        }

        public void BeginUnboundLoad()
        {
            loadDepth++;
        }

        public void EndUnboundLoad()
        {
            loadDepth = Math.Max(loadDepth - 1, 0);
            ShowNodes();
        }

        /// <summary>
        /// Every node is always shown expanded.
        /// </summary>
        public void ExpandAll()
        {
        }

        /// <summary>
        /// Adds a node under the node with Id parentNodeId, or as a root for -1.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            TreeListNode parent = AllNodes(Nodes).FirstOrDefault(n => n.Id == parentNodeId);
            return (parent == null ? Nodes : parent.Nodes).Add(nodeData);
        }

        /// <summary>
        /// Opens the editor of FocusedColumn over the focused node's cell.
        /// </summary>
        public void ShowEditor()
        {
            TreeListColumn column = FocusedColumn;
            CloseEditor();
            FocusedColumn = column;
            int index = shown.IndexOf(column);
            // A column without a ColumnEdit gets no editor in this stub, unlike DevExpress, which
            // opens its default in-place editor for the cell.
            if (focusedNode == null || focusedNode.Item == null || index < 0 || column.ColumnEdit == null || !column.OptionsColumn.AllowEdit)
            {
                return;
            }
            Rectangle row = focusedNode.Item.Bounds;
            int x = 0;
            for (int i = 0; i < index; i++)
            {
                x += view.Columns[i].Width;
            }
            editNode = focusedNode;
            editColumn = column;
            editor = column.ColumnEdit.CreateEditor(this, focusedNode, column.FieldName);
            editor.Bounds = new Rectangle(x + view.Left, row.Top + view.Top, view.Columns[index].Width, Math.Max(row.Height, 22));
            Controls.Add(editor);
            editor.BringToFront();
            editor.Focus();
        }

        /// <summary>
        /// Closes the editor and stores its value in the cell.
        /// </summary>
        public void CloseEditor()
        {
            Control closing = editor;
            if (RemoveEditor())
            {
                FocusedColumn = editColumn;
                editColumn.ColumnEdit.Commit(closing, editNode, editColumn.FieldName);
            }
        }

        internal bool RemoveEditor()
        {
            if (editor == null)
            {
                return false;
            }
            Controls.Remove(editor);
            editor = null;
            return true;
        }

        internal int NewId()
        {
            return nextId++;
        }

        /// <summary>
        /// Rebuilds the rows from the nodes, unless an unbound load is under way. When the
        /// focused node is gone, the first node takes the focus.
        /// </summary>
        internal void ShowNodes()
        {
            if (loadDepth > 0)
            {
                return;
            }
            RemoveEditor();
            view.BeginUpdate();
            view.Items.Clear();
            bool focusShown = false;
            foreach (TreeListNode node in AllNodes(Nodes))
            {
                node.Item = new ListViewItem(Enumerable.Repeat("", Math.Max(shown.Count, 1)).ToArray()) { Tag = node };
                ShowValues(node);
                view.Items.Add(node.Item);
                node.Item.Selected = node == focusedNode;
                focusShown |= node == focusedNode;
            }
            view.EndUpdate();
            if (!focusShown)
            {
                FocusedNode = Nodes.FirstOrDefault();
            }
        }

        internal void ShowValues(TreeListNode node)
        {
            int depth = 0;
            for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
            {
                depth++;
            }
            for (int i = 0; node.Item != null && i < shown.Count; i++)
            {
                node.Item.SubItems[i].Text = (i == 0 ? new string(' ', depth * 4) : "") + Convert.ToString(node.GetValue(shown[i].FieldName));
            }
        }

        private static IEnumerable<TreeListNode> AllNodes(TreeListNodes nodes)
        {
            return nodes.SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));
        }

        private void View_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = view.GetItemAt(e.X, e.Y);
            if (item == null)
            {
                return;
            }
            FocusedNode = (TreeListNode)item.Tag;
            int x = e.X;
            for (int i = 0; i < shown.Count; i++)
            {
                if (x < view.Columns[i].Width)
                {
                    FocusedColumn = shown[i];
                    ShowEditor();
                    return;
                }
                x -= view.Columns[i].Width;
            }
        }
    }
}
