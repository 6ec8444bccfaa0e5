/*
 * Gives YesNo properties the same drop-down and swatch behavior as the Switch editor, with its own
 * state. EditValue shows a 是 button and a 否 button through the grid's editor service and blocks
 * until the drop-down closes. The click handlers store the choice in selected and isOk and close
 * the drop-down, and EditValue then returns a new YesNo or the untouched original. PaintValue
 * shades the swatch green or red and labels it ON or OFF, not 是 or 否.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
namespace BelnoFen.Structs.Editor
{
    public class YesNoEditor : UITypeEditor
    {
        private IWindowsFormsEditorService edSvc = null;
        /// <summary>
        /// Typed as YesNo, so assigning true or false goes through YesNo's bool conversion, and the
        /// editor returns a YesNo rather than a plain Switch.
        /// </summary>
        private YesNo selected = false;


        private EventHandler ehs;
        /// <summary>
        /// Stays false until a button is clicked; a drop-down closed by clicking elsewhere leaves
        /// it false, so the caller's value is kept.
        /// </summary>
        private bool isOk = false;
        private void btnOff_Click(object sender, EventArgs e)
        {
            if (edSvc != null)
            {
                isOk = true;
                selected = false;

                edSvc.CloseDropDown();

            }
        }

        private void btnOn_Click(object sender, EventArgs e)
        {
            if (edSvc != null)
            {
                isOk = true;
                selected = true;

                edSvc.CloseDropDown();
            }
        }

        private Button CreateButton(string text, Color bc, Color fc)
        {
            Button b = new Button();
            b.Dock = DockStyle.Top;
            b.Width = 50;
            b.Height = 25;
            b.FlatStyle = FlatStyle.Flat;
            b.BackColor = bc;
            b.ForeColor = fc;
            b.Text = text;
            return b;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Cleared first so a choice from a previous edit is never reused.
            isOk = false;
            //从编辑服务中获取编辑器服务
            edSvc = (IWindowsFormsEditorService)
                provider.GetService(typeof(IWindowsFormsEditorService));
            this.ehs = (EventHandler)provider.GetService(typeof(EventHandler));

            if (ehs != null) { MessageBox.Show("ok"); }

            if (edSvc != null)
            {
                Button btnOn = CreateButton("是", Color.Green, Color.White);
                btnOn.Click += new System.EventHandler(btnOn_Click);
                Button btnOff = CreateButton("否", Color.Red, Color.White);
                btnOff.Click += new System.EventHandler(btnOff_Click);

                Panel panel = new Panel()
                {
                    Size = new Size(50, 50)
                };


                //控件添加到面板上
                panel.Controls.Add(btnOff);
                // btnOn is added last and so docked first under Dock Top, which places 是 above 否
                // in the 50-pixel panel.
                panel.Controls.Add(btnOn);
                //显示面板控件在弹出框内
                edSvc.DropDownControl(panel);
                // The panel and its buttons are done with once the drop-down closes.
                panel.Dispose();
                // DropDownControl returns only after the drop-down closes, so the click handlers
                // have already run by this point.
                if (!isOk)
                {
                    return value;
                }

                return selected;
            }

            // Reached only when no editor service is available.
            return base.EditValue(context, provider, value);
                
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {//设置编辑器类型为下拉型
            return UITypeEditorEditStyle.DropDown;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {//绘制要求属性值得时候所显示的图形样式
            if (e.Value is YesNo)
            {

                if ((bool)(YesNo)e.Value)
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(100, Color.Green)))
                    using (Font font = new System.Drawing.Font("Arial", 9))
                    {
                        e.Graphics.FillRectangle(brush, e.Bounds);
                        e.Graphics.DrawString("ON", font, Brushes.Black, e.Bounds.X, e.Bounds.Y);
                    }
                }
                else
                {
                    // The off text uses a 7-point font, against 9 points for on.
                    using (Brush brush = new SolidBrush(Color.FromArgb(100, Color.Red)))
                    using (Font font = new System.Drawing.Font("Arial", 7))
                    {
                        e.Graphics.FillRectangle(brush, e.Bounds);
                        e.Graphics.DrawString("OFF", font, Brushes.Black, e.Bounds.X, e.Bounds.Y);
                    }
                }


            }
        }




    }
}
