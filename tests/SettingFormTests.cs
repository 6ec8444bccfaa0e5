/*
 * Drives the SettingForm returned by GetManageForm without user input. Forms are shown in memory
 * and their private controls are read by field name. Tree nodes are found by their Item column,
 * and editors are opened by focusing a node and a column. Message boxes raised by the form are
 * captured and closed by Shipped.AnswerMessageBoxes, and double clicks are raised through
 * reflection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelnoFen.Motion.Manage;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace MotionTests
{
    public class SettingFormTests
    {
        private static SettingForm Show(MotionSystemManager msm)
        {
            SettingForm form = (SettingForm)msm.GetManageForm();
            form.Show();
            return form;
        }

        private static string Flatten(IEnumerable<TreeListNode> nodes, string field, string indent = "")
        {
            // Writes each node as Item=value on its own line, indenting children one extra space
            // per level, so a whole tree can be compared as a single string.
            return string.Concat(nodes.Select(n => indent + n.GetValue("Item") + "=" + n.GetValue(field) + "\n" + Flatten(n.Nodes, field, indent + " ")));
        }

        private static TreeListNode Find(TreeList tree, params string[] items)
        {
            // Walks down one level per item, matching on the Item column. First throws when a
            // level lacks the item, so a wrong path fails the test at once.
            IEnumerable<TreeListNode> nodes = tree.Nodes;
            TreeListNode node = null;
            foreach (string item in items)
            {
                node = nodes.First(n => item.Equals(n.GetValue("Item")));
                nodes = node.Nodes;
            }
            return node;
        }

        private static Control Edit(TreeList tree, TreeListNode node, string field)
        {
            // The editor opens on the focused cell, so the node and the column are focused before
            // ShowEditor.
            tree.FocusedNode = node;
            tree.FocusedColumn = tree.Columns.First(c => c.FieldName == field);
            tree.ShowEditor();
            return tree.ActiveEditor;
        }

        private static List<string> Pick(TreeList tree, TreeListNode node, string mapName)
        {
            ComboBox combo = (ComboBox)Edit(tree, node, "MapName");
            // Changing the selected index triggers the form's binding logic. Any message boxes it
            // opens are answered, and an empty list means none appeared.
            return Shipped.AnswerMessageBoxes(() => combo.SelectedIndex = combo.Items.IndexOf(mapName));
        }

        private static void DoubleClick(TreeList tree)
        {
            // OnMouseDoubleClick is protected, so it is invoked through reflection on Control with
            // a two-click left-button event at (1, 1).
            typeof(Control).GetMethod("OnMouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0) });
        }

        [Fact]
        public void ReshowInforShowsTheCardFilesAndTheMapTree()
        {
            using (SettingForm form = Show(Shipped.Load()))
            {
                // The expected text is card 0 with its DLL and settings file, followed by a global
                // velocity scale of 1.
                Assert.Equal("Motion settings=0\n Motion DLL file path=Motion.DMC.dll\n Motion DLL settings file=config/DMC1000.xml\n"
                    + "Global settings=\n Global velocity scale=1\n", Flatten(Shipped.Field<TreeList>(form, "tlSettings").Nodes, "Value"));
                string map = Flatten(Shipped.Field<TreeList>(form, "tlMapTable").Nodes, "MapName");
                // Each axis node holds one IN and one OUT child, the fourth axis included. Only
                // the start and the end of the map tree are compared.
                Assert.StartsWith("Motion object maps=0\n Axis0=X\n  IN0=\n  OUT0=XBrake\n Axis1=Y\n  IN0=\n  OUT0=\n Axis2=Z\n  IN0=\n  OUT0=\n Axis3=\n  IN0=\n  OUT0=\n"
                    + " IN0=StartButton\n IN1=DoorClosed\n IN2=\n", map);
                Assert.EndsWith(" OUT0=GreenLamp\n OUT1=Buzzer\n OUT2=\n OUT3=\n OUT4=\n OUT5=\n OUT6=\n OUT7=\n", map);
            }
        }

        [Fact]
        public void PickingANameBindsRefusesANameInUseAndTheEmptyEntryUnbinds()
        {
            MotionSystemManager msm = Shipped.Load();
            // Requesting W and Horn puts them in the names offered by the combo boxes, while X is
            // already bound to axis 0.
            msm.CreateAxisMap("X");
            msm.CreateAxisMap("W");
            msm.CreateIOMap("Horn", BelnoFen.Structs.IOType.Output);
            using (SettingForm form = Show(msm))
            {
                TreeList tree = Shipped.Field<TreeList>(form, "tlMapTable");
                TreeListNode axis3 = Find(tree, "Motion object maps", "Axis3");
                Assert.Empty(Pick(tree, axis3, "W"));
                Assert.Equal("W", axis3.GetValue("MapName"));
                // CreateAxisMap resolving W to axis index 3 shows that the pick changed the
                // manager's parameters, not just the tree.
                Assert.Equal(3, msm.CreateAxisMap("W").Params.AxisIndex);

                // Picking X, which is already bound to axis 0, yields one refusal message and
                // leaves both bindings as they were.
                Assert.Equal(new[] { "Have Same MapName:X" }, Pick(tree, Find(tree, "Motion object maps", "Axis3"), "X"));
                Assert.Equal("W", msm.GetAxisMap(0, 3).MapName);
                Assert.Equal("X", msm.GetAxisMap(0, 0).MapName);

                // Choosing the empty entry unbinds the axis: a confirmation message appears and
                // GetAxisMap(0, 3) becomes null.
                Assert.Equal(new[] { "Delete MapName:W successful!" }, Pick(tree, Find(tree, "Motion object maps", "Axis3"), ""));
                Assert.Null(msm.GetAxisMap(0, 3));

                // OUT5 sits directly under the root node, and binding Horn there sets its IOIndex
                // to 5.
                Assert.Empty(Pick(tree, Find(tree, "Motion object maps", "OUT5"), "Horn"));
                Assert.Equal(5, msm.CreateIOMap("Horn", BelnoFen.Structs.IOType.Output).Params.IOIndex);
            }
        }

        [Fact]
        public void TheVelocityScaleTakesANumberAndRefusesText()
        {
            using (SettingForm form = Show(Shipped.Load()))
            {
                TreeList tree = Shipped.Field<TreeList>(form, "tlSettings");
                TreeListNode scale = Find(tree, "Global settings", "Global velocity scale");
                // The text goes into the editor's inner control and is committed by CloseEditor.
                // "abc" is refused and leaves the scale at 1. "2" reaches both the static scale
                // and the node's Value cell, stored there as a double.
                Edit(tree, scale, "Value").Controls[0].Text = "abc";
                tree.CloseEditor();
                Assert.Equal(1, MotionSystemManager.GlobalVelocityScale);
                Edit(tree, scale, "Value").Controls[0].Text = "2";
                tree.CloseEditor();
                Assert.Equal(2, MotionSystemManager.GlobalVelocityScale);
                Assert.Equal(2.0, scale.GetValue("Value"));
            }
        }

        [Fact]
        public void AnEditInThePropertyGridIsSavedAndLoadsAgain()
        {
            // The test works on a temporary copy so that saving leaves the shipped file unchanged;
            // the copy is deleted at the end.
            string file = Shipped.CopyConfig();
            MotionSystemManager msm = Shipped.Load(file);
            using (SettingForm form = Show(msm))
            {
                TreeList tree = Shipped.Field<TreeList>(form, "tlMapTable");
                tree.FocusedNode = Find(tree, "Motion object maps", "Axis1");
                // Focusing Axis1 puts the same params instance that GetAxisMap(0, 1) returns into
                // the property grid.
                object selected = Shipped.Field<PropertyGrid>(form, "propertyGrid1").SelectedObject;
                Assert.Same(msm.GetAxisMap(0, 1), selected);
                // Vel is set through its PropertyDescriptor, as the grid would set it. The Save
                // menu item then writes the copy, and a new manager loading that copy must read
                // 80.
                TypeDescriptor.GetProperties(selected)["Vel"].SetValue(selected, 80.0);
                Shipped.Field<ToolStripMenuItem>(form, "saveToolStripMenuItem").PerformClick();
            }
            MotionSystemManager again = new MotionSystemManager();
            again.Load(file);
            Assert.Equal(80, again.GetAxisMap(0, 1).Vel);
            File.Delete(file);
        }

        [Fact]
        public void TheDllCheckTakesTheStartupRelativePathAndRefusesALibraryWithoutACard()
        {
            using (SettingForm form = Show(Shipped.Load()))
            {
                System.Reflection.MethodInfo check = typeof(SettingForm).GetMethod("CheckDllFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                // Both paths are made relative while the current folder is still the output
                // folder. Motion.DMC.dll holds a card and xunit.core.dll does not.
                string module = form.GetRltPath(Path.Combine(Shipped.Folder, "Motion.DMC.dll"));
                string noCard = form.GetRltPath(Path.Combine(Shipped.Folder, "xunit.core.dll"));
                // The current folder moves elsewhere, as a file dialog may move it: to the startup
                // folder's path again below the temporary folder.
                System.Environment.CurrentDirectory = Directory.CreateDirectory(Path.GetTempPath() + Application.StartupPath).FullName;
                // The temporary folder holds no copy of the module. Accepting the module here
                // shows that CheckDllFile resolves the path against the startup folder, not the
                // current one.
                Assert.True((bool)check.Invoke(form, new object[] { module }));
                Assert.False((bool)check.Invoke(form, new object[] { noCard }));
            }
        }

        [Fact]
        public void DoubleClickingTheMapTreeOpensTheFocusedAxisAndNothingWhenThereAreNoCards()
        {
            using (SettingForm form = Show(Shipped.Load()))
            {
                TreeList tree = Shipped.Field<TreeList>(form, "tlMapTable");
                // With Axis1 focused, a double click opens a JogForm for map Y. The newest open
                // JogForm is checked and then disposed.
                tree.FocusedNode = Find(tree, "Motion object maps", "Axis1");
                DoubleClick(tree);
                using (Form jog = Application.OpenForms.OfType<JogForm>().Last())
                {
                    Assert.Equal("Y", Shipped.Field<AxisMap>(jog, "axis").Params.MapName);
                }
            }
            string file = System.IO.Path.GetTempFileName();
            // A configuration without cards leaves the map tree with no focused node, and a double
            // click must then open no JogForm.
            File.WriteAllText(file, "<MotionManage GlobalVelocityScale=\"1\" />");
            MotionSystemManager empty = new MotionSystemManager();
            empty.Load(file);
            File.Delete(file);
            using (SettingForm form = Show(empty))
            {
                TreeList tree = Shipped.Field<TreeList>(form, "tlMapTable");
                Assert.Null(tree.FocusedNode);
                DoubleClick(tree);
                Assert.Empty(Application.OpenForms.OfType<JogForm>());
            }
        }

        [Fact]
        public void CreateJogFormOpensTheNamedAxis()
        {
            // CreateJogForm opens the same form directly; the bound axis is read through the
            // form's private axis field.
            using (Form jog = Shipped.Load().CreateJogForm("Y"))
            {
                Assert.Equal("Y", Shipped.Field<AxisMap>(jog, "axis").Params.MapName);
            }
        }
    }
}
