/*
 * Tests the text-based value types and collections. AxisList and IoList parse and print
 * comma-separated items, Switch and YesNo convert between bool and fixed texts, and the drop-down
 * editors return the value of the pressed button. Path parsing, offset and position arithmetic,
 * XML round trips and YSList change events are checked too. Property grid behaviour is reproduced
 * by calling TypeDescriptor converters and editors directly.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using BelnoFen.Structs;
using BelnoFen.Structs.Editor;
using Xunit;

namespace MotionTests
{
    public class StructsTests
    {
        /// <summary>
        /// Provides real properties of type IoList and YesNo, so that TypeDescriptor finds their
        /// converters.
        /// </summary>
        public class Settings
        {
            public IoList Outputs { get; set; }
            public YesNo Enabled { get; set; }
        }

        /// <summary>
        /// Stores typed text the way a property grid does: through the converter of the property's
        /// type, then PropertyDescriptor.SetValue.
        /// </summary>
        private static void SetFromText(object target, string name, string text)
        {
            System.ComponentModel.PropertyDescriptor property = System.ComponentModel.TypeDescriptor.GetProperties(target)[name];
            // The converter comes from the property's type, so plain text becomes an IoList or a
            // YesNo before SetValue stores it.
            property.SetValue(target, property.Converter.ConvertFromString(text));
        }

        /// <summary>
        /// Shows the editor's drop-down in a window and presses the button with the given text.
        /// </summary>
        private class DropDownService : IWindowsFormsEditorService, IServiceProvider
        {
            /// <summary>
            /// Text of the button to press; a text that matches no button leaves the editor's value
            /// unchanged.
            /// </summary>
            private readonly string press;

            public DropDownService(string press)
            {
                this.press = press;
            }

            public object GetService(Type serviceType)
            {
                // Editors ask the provider for IWindowsFormsEditorService, and this object answers
                // as that service; any other request gets null.
                return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            }

            public void DropDownControl(Control control)
            {
                // The drop-down is placed in a shown form so that its buttons are created and
                // PerformClick works. Every button whose text matches is clicked.
                using (Form host = new Form())
                {
                    host.Controls.Add(control);
                    host.Show();
                    // foreach casts each child to Button, so the drop-down control must contain
                    // only buttons.
                    foreach (Button button in control.Controls)
                    {
                        if (button.Text == press)
                        {
                            button.PerformClick();
                        }
                    }
                }
            }

            public void CloseDropDown()
            {
            }

            public DialogResult ShowDialog(Form dialog)
            {
                return DialogResult.None;
            }
        }

        private static T RoundTrip<T>(T value)
        {
            // Serializes to a string and reads it back with the same serializer, so the result is
            // built only from the XML.
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return (T)serializer.Deserialize(new StringReader(writer.ToString()));
            }
        }

        [Fact]
        public void AxisListParsesItsTextFormAndWritesItBack()
        {
            // Each item has the form name:value:flag. The malformed item bad:1 is dropped, leaving
            // two items. ToString prints values with two decimals, so 1.5 becomes 1.50, and an
            // empty list prints a fixed placeholder text.
            AxisList list = "X:1.5:是,bad:1,Y:2:否";
            Assert.Equal(2, list.Count);
            Assert.Equal("X", list[0].Name);
            Assert.Equal(1.5, list[0].Value);
            Assert.True(list[0].WaitDone);
            Assert.False(list[1].WaitDone);
            Assert.Equal("X:1.50:是,Y:2.00:否", list.ToString());
            // The converter accepts a string with a null context and culture and gives the same
            // parse as the implicit conversion.
            AxisList converted = (AxisList)new AxisListConverter().ConvertFrom(null, null, "Z:3:是");
            Assert.Equal("Z", converted[0].Name);
            Assert.Equal("什么都没有", new AxisList().ToString());
        }

        [Fact]
        public void IoListParsesItsTextFormAndWritesItBack()
        {
            // Each item pairs an IoItem.OutList name with an on or off text, and ToString gives
            // back the same text.
            IoList list = "UV灯:开,点胶:关";
            Assert.Equal(IoItem.OutList.UV灯, list[0].Name);
            Assert.True(list[0].Value);
            Assert.False(list[1].Value);
            Assert.Equal("UV灯:开,点胶:关", list.ToString());
            Assert.True(new IoListConverter().CanConvertFrom(null, typeof(string)));
            Settings settings = new Settings();
            SetFromText(settings, "Outputs", "UV灯:开");
            Assert.Equal(IoItem.OutList.UV灯, Assert.Single(settings.Outputs).Name);
            Assert.True(settings.Outputs[0].Value);
            // The placeholder text printed by an empty AxisList converts to an empty IoList.
            Assert.Empty((IoList)"什么都没有");
        }

        [Fact]
        public void SwitchAndYesNoConvertToAndFromTheirTexts()
        {
            // Only Switch's on text converts to true, so YesNo's true text gives false here. A
            // null Switch reads as false, and the converter turns a non-string such as 1 into
            // false.
            Assert.True((Switch)"开");
            Assert.False((Switch)"是");
            Assert.Equal("关", (string)(Switch)false);
            Assert.False((bool)(Switch)null);
            Assert.True(new Switch(true) == (Switch)true);
            Assert.True((bool)(Switch)new SwitchConverter().ConvertFrom(null, null, "开"));
            Assert.False((bool)(Switch)new SwitchConverter().ConvertFrom(null, null, 1));
            Assert.True((YesNo)"是");
            Assert.Equal("否", (string)(YesNo)false);
            // A null YesNo converts to the false text.
            Assert.Equal("否", (string)(YesNo)null);
            Settings settings = new Settings();
            SetFromText(settings, "Enabled", "是");
            Assert.True(settings.Enabled);
        }

        [Fact]
        public void SwitchAndYesNoEditorsReturnThePressedValueOrTheOldOne()
        {
            Switch off = false;
            // The pressed button decides the result. When no button matches, the editor returns
            // the very object it was given.
            Assert.True((Switch)new SwitchEditor().EditValue(null, new DropDownService("开"), off));
            Assert.Same(off, new SwitchEditor().EditValue(null, new DropDownService("none"), off));
            YesNo yes = true;
            Assert.False((YesNo)new YesNoEditor().EditValue(null, new DropDownService("否"), yes));
            Assert.Same(yes, new YesNoEditor().EditValue(null, new DropDownService("none"), yes));
        }

        [Fact]
        public void PathParserSplitsOnBackslashes()
        {
            // Splits at each backslash into a chain of ChildPath links that ends in null.
            BelnoFen.Structs.Path path = PathParser.Parse(@"A\B\C");
            Assert.Equal("A", path.Name);
            Assert.Equal("B", path.ChildPath.Name);
            Assert.Equal("C", path.ChildPath.ChildPath.Name);
            Assert.Null(path.ChildPath.ChildPath.ChildPath);
            // A leading backslash keeps the whole text as one name. A trailing backslash adds a
            // child with an empty name.
            Assert.Equal(@"\A\B", PathParser.Parse(@"\A\B").Name);
            Assert.Equal("", PathParser.Parse(@"A\").ChildPath.Name);
        }

        [Fact]
        public void OffsetPositionAndVectorArithmetic()
        {
            // X and Y combine component-wise, (1+1-0)·2 = 4 and (3+1-1)·2 = 6, while Angle ends at
            // 10 rather than 20.
            Offset2D offset = 2 * (new Offset2D(1, 3, 10) + new Offset2D(1, 1, 5) - new Offset2D(0, 1, 5));
            Assert.Equal(new[] { 4.0, 6, 10 }, new[] { offset.X, offset.Y, offset.Angle });
            // X (1-0+0)·2 = 2, Y (2-1+0)·2 = 2 and Z (3-1+1)·2 = 6, while R stays 90.
            Offset3D offset3 = 2 * (new Offset3D(1, 2, 3, 90) - new Offset3D(0, 1, 1, 0) + new Offset3D(0, 0, 1, 0));
            Assert.Equal("X:2.00 Y:2.00 Z:6.00 R:90.00", offset3.ToString());
            // (1,1) + (1,2) - (0.5,0.5) gives (1.5, 2.5); the position prints no angle.
            Position2D position = new Position2D(1, 1) + new Offset2D(1, 2, 45) - new Position2D(0.5, 0.5);
            Assert.Equal("X:1.50 Y:2.50", position.ToString());
            // (1,2,3) - (1,1,1) + (1,1,1) gives back (1,2,3), and the offset's R of 9 leaves no
            // trace.
            Position3D position3 = new Position3D(1, 2, 3) - new Offset3D(1, 1, 1, 9) + new Position3D(1, 1, 1);
            Assert.Equal(new[] { 1.0, 2, 3 }, new[] { position3.X, position3.Y, position3.Z });
            // For vectors the third value takes part as well: R is 3 + 1 - 1 = 3.
            Vector2D vector = new Vector2D(1, 2, 3) + new Vector2D(1, 1, 1) - new Vector2D(0.5, 0, 1);
            Assert.Equal("X:1.50 Y:3.00 R:3.00", vector.ToString());
        }

        [Fact]
        public void SerializableDictionaryAndListSurviveAnXmlRoundTrip()
        {
            SerializableDictionary<string, int> dictionary = RoundTrip(new SerializableDictionary<string, int> { { "a", 1 }, { "b", 2 } });
            // Keys come back in insertion order, and an empty dictionary stays empty.
            Assert.Equal(new[] { "a", "b" }, dictionary.Keys);
            Assert.Equal(2, dictionary["b"]);
            Assert.Empty(RoundTrip(new SerializableDictionary<string, int>()));
            Assert.Equal(new[] { "x", "y" }, RoundTrip(new SerializableList<string> { "x", "y" }));
        }

        [Fact]
        public void YSListRaisesDataChangedOnEachChange()
        {
            YSList<int> list = new YSList<int>();
            int changes = 0;
            list.DataChanged += (s, e) => changes++;
            // The six calls, a three-item AddRange among them, must raise six DataChanged events
            // in total.
            list.Add(1);
            list.AddRange(new[] { 2, 3, 4 });
            list.Remove(2);
            list.RemoveAt(0);
            list.RemoveRange(0, 1);
            list.Clear();
            Assert.Equal(6, changes);
            Assert.Empty(list);
        }
    }
}
