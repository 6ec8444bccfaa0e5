/*
 * Shows and edits the settings of a MotionSystemManager in three panes: a tree of per-card module
 * files plus the global velocity scale, a tree that maps each card's axes and IO points to names,
 * and a property grid for the selected mapping. ReshowInfor rebuilds both trees from the manager's
 * collections and puts the backing object in every node's Tag. The edit handlers find their target
 * by the Tag's type, write into the manager's objects, and call Framework.NotifyConfigChanged.
 * Nothing reaches disk until Save calls SaveToCurrentFile. Closing only hides the window, so the
 * same instance can be shown again.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using BelnoFen.Motion.Intf;
using BelnoFen.Structs;
using WindowsFormsApplication2;

namespace BelnoFen.Motion.Manage
{
    public partial class SettingForm : Form
    {
        /// <summary>
        /// Every read and write in this form goes through this manager. It must be set before Load
        /// runs ReshowInfor.
        /// </summary>
        MotionSystemManager msm = null;
        public SettingForm(MotionSystemManager msm)
        {
            this.msm = msm;
            this.InitializeComponent();
        }
        #region 菜单栏
        /// <summary>
        /// These three labels are written into the settings tree by ReshowInfor and compared with
        /// the "Item" cell by the edit handlers. Changing a label here keeps both sides matched.
        /// </summary>
        private const string MOTION_DLL_FILE_PATH = "Motion DLL file path";
        private const string MOTION_DLL_SETTING_FILE = "Motion DLL settings file";
        private const string GLOBAL_VELOCITY_SCALE = "Global velocity scale";

        /// <summary>
        /// Rebuilds both trees afterwards, because node Tags and rows are created only in
        /// ReshowInfor.
        /// </summary>
        private void addCardToolStripMenuItem_Click(object sender, EventArgs e)
        {
			msm.AddNewCard();
			ReshowInfor();
		}
       
        /// <summary>
        /// Acts only on the two child rows that ReshowInfor tags with the card's CardParams, and
        /// only when the Value cell has focus. Card header rows and the Global settings rows have
        /// no CardParams Tag, so they are ignored. The chosen path is stored relative to the
        /// startup folder.
        /// </summary>
        private void btnFileSelect_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            TreeListNode focusNode = tlSettings.FocusedNode;
            CardParams cardParams = focusNode.Tag as CardParams;
            if (cardParams != null && tlSettings.FocusedColumn.FieldName.Equals("Value"))
            {
                // 选择Motion DLL文件路径
                if (MOTION_DLL_FILE_PATH.Equals(focusNode.GetValue("Item")))
                {
                    string fileDirectory;
                    if (SelectFile(out fileDirectory, "dll"))
                    {
                        // The module is accepted only after CheckDllFile finds an ICard
                        // implementation in it. A rejected file leaves both the cell and
                        // CardParams unchanged.
                        if (!CheckDllFile(fileDirectory))
                        {
                            MessageBox.Show("Not support type！");
                            return;
                        }
                        // The cell only displays the path. CardParams.ModuleFile is the value the
                        // manager keeps, so both must be set.
                        focusNode.SetValue("Value", fileDirectory);
                        cardParams.ModuleFile = fileDirectory;
                        Framework.NotifyConfigChanged();
                    }
                }
                // 选择Motion DLL文件配置文件
                else if (MOTION_DLL_SETTING_FILE.Equals(focusNode.GetValue("Item")))
                {
                    string fileDirectory;
                    // The xml file is stored as chosen and its content is not checked.
                    if (SelectFile(out fileDirectory, "xml"))
                    {
                        focusNode.SetValue("Value", fileDirectory);
                        cardParams.ModuleConfigFile = fileDirectory;
                        Framework.NotifyConfigChanged();
                    }
                }
                
            }
        }

        private void btnFileSelect_Click(object sender, EventArgs e)
        {

        }

        private void btnFileSelect_MouseWheel(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Validates typing in the Global velocity scale row. If the text does not parse as a
        /// double, the edit is cancelled and the stored scale stays as it was; for example "abc" is
        /// refused. If it parses, the static scale is updated and a change is announced. NewValue
        /// is then set to the stored double, so "1.50" is shown as 1.5.
        /// </summary>
        private void btnFileSelect_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            TreeListNode focusNode = tlSettings.FocusedNode;
            if (tlSettings.FocusedColumn.FieldName.Equals("Value") && GLOBAL_VELOCITY_SCALE.Equals(focusNode.GetValue("Item")))
            {
                double value = 0;
                if (!double.TryParse(e.NewValue.ToString(), out value))
                    e.Cancel = true;
                else
                {
                    MotionSystemManager.GlobalVelocityScale = value;
                    Framework.NotifyConfigChanged();
                }
                e.NewValue = MotionSystemManager.GlobalVelocityScale;
            }
            // Values on top-level nodes, the card index and the "Global settings" header, cannot
            // be edited, so nothing changes there.
            if (tlSettings.FocusedNode.ParentNode == null)
            {
                e.Cancel = true;
            }
        }
        private bool CheckDllFile(string fileName)
        {
            // A library counts as accepted when it exports at least one public, concrete class
            // that implements ICard. The name is relative to the startup folder, as SelectFile
            // gives it.
            Assembly asm = Assembly.LoadFile(System.IO.Path.GetFullPath(System.IO.Path.Combine(Application.StartupPath, fileName)));
            foreach (var type in asm.GetTypes())
                if (type.IsClass && !type.IsAbstract && type.IsPublic && typeof(ICard).IsAssignableFrom(type))
                    return true;
            return false;
        }

        /// <summary>
        /// Announces a change whenever the combo value changes. The mapping bookkeeping itself is
        /// done in comMapName_SelectedIndexChanged.
        /// </summary>
        private void comMapName_EditValueChanged(object sender, EventArgs e)
        {
            Framework.NotifyConfigChanged();
        }

        /// <summary>
        /// Applies a chosen map name to the focused mapping row, with the Tag type picking the
        /// branch. An AxisParams Tag means an axis that is already mapped. An IAxis Tag means an
        /// axis that has no mapping yet. Otherwise the row is an IO row labelled "IN"/"OUT". In
        /// every branch an empty name deletes the mapping, an unused name renames or creates one,
        /// and a name the manager reports as already in use is refused with a message.
        /// </summary>
        private void comMapName_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = tlMapTable.FocusedNode.GetValue("Item").ToString();
            // The name comes from the combo box text, not from the node, because the node still
            // holds the old name while SelectedIndexChanged runs.
            string mapName = (sender as ComboBoxEdit).Text;
            AxisParams axisParams = tlMapTable.FocusedNode.Tag as AxisParams;
            IAxis axis = tlMapTable.FocusedNode.Tag as IAxis;
            if (axisParams != null && tlMapTable.FocusedNode.ParentNode != null)
            {
                CardMap cardNode = msm.CardMaps[axisParams.CardIndex];
                // A true result from IsAliveAxisName sends this edit to the "Have Same MapName"
                // branch.
                bool isSameName = msm.IsAliveAxisName(mapName);
                if (cardNode != null)
                {
                    // The empty entry is the first combo item added by LoadComMapName. Choosing it
                    // drops the mapping and puts the card's raw axis back as the Tag, so a later
                    // name on this row goes through the IAxis branch and creates a new AxisParams.
                    if (mapName == "")
                    {
                        int axisIndex = axisParams.AxisIndex;
                        msm.AxisParamsMaps.Remove(axisParams);
                        tlMapTable.FocusedNode.Tag = cardNode.Card.Axes[axisIndex];
                        MessageBox.Show("Delete MapName:" + axisParams.MapName + " successful!");
                    }
                    else if (!isSameName)
                    {
                        axisParams.MapName = mapName;
                        tlMapTable.FocusedNode.Tag = axisParams;
                    }
                    else
                    {
                        MessageBox.Show("Have Same MapName:" + mapName);
                        // Rebuilding from the manager replaces the refused name in the cell with
                        // the stored one.
                        ReshowInfor();
                    }
                }
            }
            else if (axis != null && tlMapTable.FocusedNode.ParentNode != null)
            {
                // The parent of an unmapped axis row is the card node tagged CardMap. The axis
                // index is the axis's position in Card.Axes, so the third axis gives 2.
                CardMap cardNode = tlMapTable.FocusedNode.ParentNode.Tag as CardMap;
                if (cardNode != null)
                {
                    int axisIndex = cardNode.Card.Axes.IndexOf(axis);
                    AxisParams axisParam = msm.GetAxisMap(cardNode.Params.CardIndex, axisIndex);
                    bool isSameName = msm.IsAliveAxisName(mapName);
                    // An empty name on an axis that has no mapping matches none of these cases, so
                    // nothing changes.
                    if (mapName != "" && axisParam == null && !isSameName)
                    {
                        axisParam = new AxisParams();
                        axisParam.AxisIndex = axisIndex;
                        axisParam.CardIndex = cardNode.Params.CardIndex;
                        axisParam.MapName = mapName;
                        msm.AxisParamsMaps.Add(axisParam);
                        tlMapTable.FocusedNode.Tag = axisParam;
                    }
                    else if (mapName != "" && axisParam != null && !isSameName)
                    {
                        axisParam.MapName = mapName;
                        tlMapTable.FocusedNode.Tag = axisParam;
                    }
                    else if (mapName != "" & isSameName)
                    {
                        MessageBox.Show("Have Same MapName:" + mapName);
                        ReshowInfor();
                    }
                }
            }
            else if ((name.IndexOf("IN") >= 0 || name.IndexOf("OUT") >= 0) && tlMapTable.FocusedNode.ParentNode != null)
            {
                // The parent's Tag shows who owns the IO. A CardMap means a card-level point. An
                // AxisParams or IAxis means a point on that axis, and the card is then found on
                // the grandparent.
                CardMap cardNode = tlMapTable.FocusedNode.ParentNode.Tag as CardMap;
                axisParams = tlMapTable.FocusedNode.ParentNode.Tag as AxisParams;
                axis = tlMapTable.FocusedNode.ParentNode.Tag as IAxis;
                // CardNode
                if (cardNode != null)
                {
                    // The index is the text after the prefix. "OUT12" skips 3 characters and gives
                    // 12; "IN3" skips 2 and gives 3.
                    int ioIndex = name.IndexOf("IN") < 0 ? int.Parse(name.Substring(3, name.Length - 3)) : int.Parse(name.Substring(2, name.Length - 2));
                    // -1 marks card-level IO, the same value ReshowInfor uses for these rows.
                    int axisIndex = -1;
                    IOType ioType = name.IndexOf("IN") >= 0 ? IOType.Input : IOType.Output;
                    IOParams ioParams = msm.GetIOMap(cardNode.Params.CardIndex, axisIndex, ioIndex, ioType);
                    bool isSameName = msm.IsAliveIOName(mapName, ioType);
                    // When deleting, the old name is read before it is cleared so the message can
                    // show it. The cleared object stays as the Tag so the row still carries its
                    // card, axis and index.
                    if (ioParams != null && mapName == "")
                    {
                        msm.IoMaps.Remove(ioParams);
                        string oldName = ioParams.MapName;
                        ioParams.MapName = "";
                        tlMapTable.FocusedNode.Tag = ioParams;
                        MessageBox.Show("Delete MapName:" + oldName + " successful!");
                    }
                    else if(ioParams != null && mapName != "" && !isSameName)
                    {
                        ioParams.MapName = mapName;
                        tlMapTable.FocusedNode.Tag = ioParams;
                    }
                    else if(ioParams == null && mapName != "" && !isSameName)
                    {
                        ioParams = new IOParams() {
                            CardIndex = cardNode.Params.CardIndex, AxisIndex = axisIndex,
                            IOIndex = ioIndex,
                            IOType = name.IndexOf("IN") >= 0 ? IOType.Input : IOType.Output,
                            MapName = mapName
                        };
                        msm.IoMaps.Add(ioParams);
                        tlMapTable.FocusedNode.Tag = ioParams;
                    }
                    else if(isSameName)
                    {
                        MessageBox.Show("Have Same MapName:" + mapName);
                        ReshowInfor();
                    }
                }
                else if ((axisParams != null || axis != null) && tlMapTable.FocusedNode.ParentNode.ParentNode != null)
                {
                    CardMap cardMap = tlMapTable.FocusedNode.ParentNode.ParentNode.Tag as CardMap;
                    // CardNode
                    if (cardMap != null)
                    {
                        int ioIndex = name.IndexOf("IN") < 0 ? int.Parse(name.Substring(3, name.Length - 3)) : int.Parse(name.Substring(2, name.Length - 2));
                        int axisIndex = -1;
                        // A mapped axis carries its own index. An unmapped axis's index is its
                        // position in the card's Axes list.
                        if (axisParams != null)
                        {
                            axisIndex = axisParams.AxisIndex;
                        }
                        else if (axis != null)
                        {
                            axisIndex = cardMap.Card.Axes.IndexOf(axis);
                        }
                        IOType ioType = name.IndexOf("IN") >= 0 ? IOType.Input : IOType.Output;
                        IOParams ioParams = msm.GetIOMap(cardMap.Params.CardIndex, axisIndex, ioIndex, ioType);
                        bool isSameName = msm.IsAliveIOName(mapName, ioType);
                        if (ioParams != null && mapName == "")
                        {
                            msm.IoMaps.Remove(ioParams);
                            string oldName = ioParams.MapName;
                            ioParams.MapName = "";
                            tlMapTable.FocusedNode.Tag = ioParams;
                            MessageBox.Show("Delete MapName:" + oldName + " successful!");
                        }
                        else if (ioParams != null && mapName != "" && !isSameName)
                        {
                            ioParams.MapName = mapName;
                            tlMapTable.FocusedNode.Tag = ioParams;
                        }
                        else if (ioParams == null && mapName != "" && !isSameName)
                        {
                            ioParams = new IOParams()
                            {
                                CardIndex = cardMap.Params.CardIndex,
                                AxisIndex = axisIndex,
                                IOIndex = ioIndex,
                                IOType = name.IndexOf("IN") >= 0 ? IOType.Input : IOType.Output,
                                MapName = mapName
                            };
                            msm.IoMaps.Add(ioParams);
                            tlMapTable.FocusedNode.Tag = ioParams;
                        }
                        else if (isSameName)
                        {
                            MessageBox.Show("Have Same MapName:" + mapName);
                            ReshowInfor();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes a card through the manager and then rebuilds the trees from the new card set.
        /// </summary>
        private void deleteCardToolStripMenuItem_Click(object sender, EventArgs e)
        {
			msm.DeleteLastCard();
			ReshowInfor();
		}

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // FormClosing cancels this, so the window is hidden rather than disposed.
            this.Close();
        }

        /// <summary>
        /// The MapName column shares this one combo repository item across all rows, so its list is
        /// reloaded on each focus change. The leading empty item is the "no mapping" choice that
        /// the selection handler treats as a delete.
        /// </summary>
        private void LoadComMapName(List<string> mapNameList)
        {
            this.comMapName.Items.Clear();
            this.comMapName.Items.Add(string.Empty);
            foreach (var item in mapNameList)
            {
                this.comMapName.Items.Add(item);
            }
        }

        /// <summary>
        /// The grid edits the selected mapping object directly, so only a change notice is needed
        /// here.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            Framework.NotifyConfigChanged();
        }

        /// <summary>
        /// Has the manager reload its cards, then rebuilds both trees from the reloaded state.
        /// </summary>
        private void reloadCardToolStripMenuItem_Click(object sender, EventArgs e)
        {
			msm.ReLoad();
			ReshowInfor();
		}

        /// <summary>
        /// Only redisplays what the manager holds now; the manager's state is not changed.
        /// </summary>
        private void reloadSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReshowInfor();
        }
        /// <summary>
        /// 重载显示数据
        /// </summary>
        private void ReshowInfor()
        {
			// Clearing removes the designer's sample rows, so only rows built here are ever shown.
			// Every handler depends on the Tags set below. Settings rows get CardParams. Map-tree
			// card nodes get CardMap. Axis rows get AxisParams when mapped, otherwise the raw
			// axis. IO rows always get an IOParams.
			tlSettings.BeginUnboundLoad();
			tlMapTable.BeginUnboundLoad();
			this.tlSettings.Nodes.Clear();
            this.tlMapTable.Nodes.Clear();
            // Motion Setting
            foreach (var keyValue in msm.CardParamsMaps)
            {
                var cardIndex = keyValue.Key;
                var motionSetting = msm.CardParamsMaps[cardIndex];
                // One header per card with the card index in the Value column; its two children
                // point at the same CardParams.
                TreeListNode node = tlSettings.Nodes.Add(new object[] { "Motion settings", cardIndex });
                node.Nodes.Add(new object[] { MOTION_DLL_FILE_PATH, motionSetting.ModuleFile }).Tag = motionSetting;
                node.Nodes.Add(new object[] { MOTION_DLL_SETTING_FILE, motionSetting.ModuleConfigFile }).Tag = motionSetting;
            }
            // Other Setting
            tlSettings.Nodes.Add(new object[] { "Global settings", null }).Nodes
                .Add(new object[] { GLOBAL_VELOCITY_SCALE, MotionSystemManager.GlobalVelocityScale.ToString() });
            // MapTable
            if (msm.CardMaps.Count > 0)
            {
                foreach (var keyValue in msm.CardMaps)
                {
                    int cardIndex = keyValue.Key;
                    var card = msm.CardMaps[cardIndex];
                    // The card index sits in the MapName column of the card row, so that cell
                    // holds a number rather than a name.
                    TreeListNode cardNode = tlMapTable.AppendNode(new object[] { "Motion object maps", cardIndex }, -1);
                    cardNode.Tag = card;
                    for (int i = 0; i < card.Card.Axes.Count; i++)
                    {
                        TreeListNode axisNode = null;
                        AxisParams axisMap = msm.GetAxisMap(card.Params.CardIndex, i);
                        if (axisMap != null)
                        {
                            // Axis rows hang under the card node by its Id; a mapped axis shows
                            // its name, an unmapped one an empty cell.
                            axisNode = tlMapTable.AppendNode(new object[] { "Axis" + i, axisMap.MapName }, cardNode.Id);
                            axisNode.Tag = axisMap;
                        }
                        else
                        {
                            axisNode = tlMapTable.AppendNode(new object[] { "Axis" + i, "" }, cardNode.Id);
                            axisNode.Tag = card.Card.Axes[i];
                        }

                        // When InputIOs is null, Count is null and j < null is false, so the loop
                        // is skipped for axes without IO.
                        for (int j = 0; j < card.Card.Axes[i].InputIOs?.Count; j++)
                        {
                            IOParams ioParam = msm.GetIOMap(
                                    card.Params.CardIndex, i, j, IOType.Input);
                            TreeListNode ioNode = axisNode.Nodes
                                .Add(new object[] { "IN" + j, ioParam == null ? "" : ioParam.MapName });
                            // An unmapped point gets a blank IOParams that is not added to the
                            // manager. It gives the row its card, axis and index for the property
                            // grid and focus handling.
                            if (ioParam == null)
                            {
                                ioParam = new IOParams()
                                {
                                    CardIndex = card.Params.CardIndex,
                                    AxisIndex = i,
                                    IOIndex = j,
                                    MapName = "",
                                    IOType = IOType.Input
                                };
                            }
                            ioNode.Tag = ioParam;
                        }
                        for (int j = 0; j < card.Card.Axes[i].OutputIOs?.Count; j++)
                        {
                            IOParams ioParam = msm.GetIOMap(
                                    card.Params.CardIndex, i, j, IOType.Output);
                            TreeListNode ioNode = axisNode.Nodes
                                .Add(new object[] { "OUT" + j, ioParam == null ? "" : ioParam.MapName });
                            if (ioParam == null)
                            {
                                ioParam = new IOParams()
                                {
                                    CardIndex = card.Params.CardIndex,
                                    AxisIndex = i,
                                    IOIndex = j,
                                    MapName = "",
                                    IOType = IOType.Output
                                };
                            }
                            ioNode.Tag = ioParam;
                        }
                    }
                    // Card-level points are looked up and created with axis index -1.
                    for (int i = 0; i < card.Card.InputIOs.Count; i++)
                    {
                        IOParams ioParam = msm.GetIOMap(
                            card.Params.CardIndex, -1, i, IOType.Input);
                        TreeListNode ioNode = cardNode.Nodes
                            .Add(new object[] { "IN" + i, ioParam == null ? "" : ioParam.MapName });
                        if (ioParam == null)
                        {
                            ioParam = new IOParams()
                            {
                                CardIndex = card.Params.CardIndex,
                                AxisIndex = -1,
                                IOIndex = i,
                                MapName = "",
                                IOType = IOType.Input
                            };
                        }
                        ioNode.Tag = ioParam;
                    }
                    for (int i = 0; i < card.Card.OutputIOs.Count; i++)
                    {
                        IOParams ioParam = msm.GetIOMap(
                            card.Params.CardIndex, -1, i, IOType.Output);
                        TreeListNode ioNode = cardNode.Nodes
                            .Add(new object[] { "OUT" + i, ioParam == null ? "" : ioParam.MapName });
                        if (ioParam == null)
                        {
                            ioParam = new IOParams()
                            {
                                CardIndex = card.Params.CardIndex,
                                AxisIndex = -1,
                                IOIndex = i,
                                MapName = "",
                                IOType = IOType.Output
                            };
                        }
                        ioNode.Tag = ioParam;
                    }
                }
            }
            // Only the settings tree is expanded; the map tree opens collapsed.
            tlSettings.ExpandAll();
            tlSettings.EndUnboundLoad();
            tlMapTable.EndUnboundLoad();
        }

		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Writes the manager's current state. Edits made in this form are not saved without
            // this call.
            this.msm.SaveToCurrentFile();
        }

        /// <summary>
        /// Returns true and a path relative to the startup folder when the user confirms. On cancel
        /// it returns false and an empty string. The filter for "dll" reads "dll files
        /// (*.dll)|*.dll". The dialog is disposed on both paths.
        /// </summary>
        private bool SelectFile(out string file, string fileType)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.Filter = fileType + " files (*." + fileType + ")|*." + fileType;
            fileDlg.InitialDirectory = Application.StartupPath;
            // The dialog leaves the current folder as it was, since the configuration and the
            // card modules are found from there.
            fileDlg.RestoreDirectory = true;
            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                file = GetRltPath(fileDlg.FileName);
                fileDlg.Dispose();
                return true;

            }
            fileDlg.Dispose();
            file = "";
            return false;
        }

        /// <summary>
        /// The trailing "/" makes the startup folder count as a directory in MakeRelativeUri. For
        /// example, a startup folder C:\App and a file C:\App\Cards\a.dll give "Cards/a.dll", and
        /// C:\Other\a.dll gives "../Other/a.dll". Unescaping turns "%20" back into spaces.
        /// </summary>
        public string GetRltPath(string path)
        {
            Uri pathUri = new Uri(path);
            Uri rltPath = new Uri(Application.StartupPath + "/").MakeRelativeUri(pathUri);
            return Uri.UnescapeDataString(rltPath.ToString());
        }

        private void SettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Hiding and cancelling keeps the instance and its trees alive, and this also applies
            // to the Exit menu.
            this.Hide();
            e.Cancel = true;
        }

		private void SettingForm_Load(object sender, EventArgs e)
		{
			// Fills both trees once; after that they are refreshed only by the menu actions.
			ReshowInfor();
		}

        /// <summary>
        /// Prepares the editors for the newly focused map row. The combo gets axis names for axis
        /// rows and input or output names for IO rows, and the grid shows the backing object.
        /// </summary>
        private void tlMapTable_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                AxisParams axisParams = e.Node.Tag as AxisParams;
                IOParams ioParams = e.Node.Tag as IOParams;
                IAxis axis = e.Node.Tag as IAxis;
                CardMap card = e.Node.Tag as CardMap;

                if(axisParams != null)
                {
                    this.LoadComMapName(this.msm.AxisMapNameList);
                    this.propertyGrid1.SelectedObject = axisParams;
                }
                else if (ioParams != null)
                {
                    if (ioParams.IOType == IOType.Input)
                        this.LoadComMapName(this.msm.InPutMapNameList);
                    else this.LoadComMapName(this.msm.OutPutMapNameList);
                    this.propertyGrid1.SelectedObject = ioParams;
                }
                else if (axis != null && e.Node.ParentNode != null)
                {
                    // An unmapped axis gets a new AxisParams with its card, index and an empty
                    // name for display. This object is not added to the manager.
                    this.LoadComMapName(this.msm.AxisMapNameList);
                    CardMap cardNode = e.Node.ParentNode.Tag as CardMap;
                    AxisParams axisParam = new AxisParams();
                    if (cardNode != null)
                    {
                        axisParam.CardIndex = cardNode.Params.CardIndex;
                        axisParam.AxisIndex = cardNode.Card.Axes.IndexOf(axis);
                        axisParam.MapName = "";
                    }
                    this.propertyGrid1.SelectedObject = axisParam;
                }
                else
                {
                    // A card node offers no names and shows nothing in the grid.
                    if(card != null)
                    {
                        this.comMapName.Items.Clear();
                        this.propertyGrid1.SelectedObject = null;
                    }
                    else this.propertyGrid1.SelectedObject = null;
                }
            }
        }

        /// <summary>
        /// Opens a jog window for a mapped axis or an IO window for a mapped IO point, and only if
        /// the manager reports the cell's name as in use. Unmapped rows and card rows open nothing.
        /// </summary>
        private void tlMapTable_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Form form = null;
            // A tree with no nodes, as with no cards, has no focused node to open.
            if (this.tlMapTable.FocusedNode == null)
            {
                return;
            }
            string mapName = this.tlMapTable.FocusedNode.GetValue("MapName").ToString();
            IOParams ioParam = tlMapTable.FocusedNode.Tag as IOParams;
            if (tlMapTable.FocusedNode.Tag is AxisParams && msm.IsAliveAxisName(mapName))
            {
                form = this.msm.CreateJogForm(mapName);
            }
            else if(ioParam != null && msm.IsAliveIOName(mapName, ioParam.IOType))
            {
                // Uses the IOParams name, which ReshowInfor also wrote into the cell, together
                // with its input or output type.
                form = this.msm.CreateIOForm(ioParam.MapName, ioParam.IOType);
            }
            if (form != null)
                form.Show();
        }
		#endregion
    }
}
