/*
 * Shows every mapped digital input and output as an LED with a name label, in two panels side by
 * side. Each time the form becomes visible, both panels are rebuilt from the manager's input and
 * output name lists. Closing only hides the form, so the same instance is reused and rebuilt on
 * each show. A 50 ms timer copies each IO's current value into its LED while the form is visible
 * and the system is initialized. Clicking an output LED inverts that output unless the system is
 * uninitialized or MachineIsRunning is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BelnoFen.Controls;

namespace BelnoFen.Motion.Manage
{
	public class LedShowForm : Form
	{
        /// <summary>
        /// Set from outside; this form only reads it, and while it is true ReverseOutput leaves
        /// outputs unchanged.
        /// </summary>
        public bool MachineIsRunning = false;
        Splitter splitter1;
        SplitContainer splitContainer1;
        MyPanel InputPanel;
        MyPanel OutputPanel;
        Timer tmrUpdateUI;

        private MotionSystemManager msm = null;

        /// <summary>
        /// Holds every control LoadInLedControl added, LEDs and labels alike, so the next rebuild
        /// can remove and dispose all of them.
        /// </summary>
        List<Control> InputLedControl = new List<Control>();
        List<Control> OutputLedControl = new List<Control>();

        /// <summary>
        /// Holds LEDs only, keyed by grid index; the timer polls these values, so labels are never
        /// touched after creation.
        /// </summary>
        Dictionary<int, Led> InLed = new Dictionary<int, Led>();
        Dictionary<int, Led> OutLed = new Dictionary<int, Led>();

		public LedShowForm(MotionSystemManager msm)
		{
            this.msm = msm;
			//
			// 构造函数中调用的方法
			//
			InitializeComponent();
		}

        #region LedFormDesignable
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.InputPanel = new BelnoFen.Controls.MyPanel();
            this.OutputPanel = new BelnoFen.Controls.MyPanel();
            this.tmrUpdateUI = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 580);
            this.splitter1.TabIndex = 0;
            this.splitter1.TabStop = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.InputPanel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.OutputPanel);
            this.splitContainer1.Size = new System.Drawing.Size(1032, 580);
            this.splitContainer1.SplitterDistance = 500;
            this.splitContainer1.TabIndex = 1;
            // 
            // InputPanel
            // 
            this.InputPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InputPanel.Location = new System.Drawing.Point(0, 0);
            this.InputPanel.Name = "InputPanel";
            this.InputPanel.Size = new System.Drawing.Size(500, 580);
            this.InputPanel.TabIndex = 1;
            // 
            // OutputPanel
            // 
            this.OutputPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OutputPanel.Location = new System.Drawing.Point(0, 0);
            this.OutputPanel.Name = "OutputPanel";
            this.OutputPanel.Size = new System.Drawing.Size(528, 580);
            this.OutputPanel.TabIndex = 2;
            // 
            // tmrUpdateUI
            // 
            this.tmrUpdateUI.Enabled = true;
            this.tmrUpdateUI.Interval = 50;
            this.tmrUpdateUI.Tick += new System.EventHandler(this.tmrUpdateUI_Tick);
            // 
            // LedShowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(1035, 580);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.splitter1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "LedShowForm";
            this.Text = "输入输出页面";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LedShowForm_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.LedShowForm_VisibleChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Only output LEDs get this handler, so clicking an input LED does nothing; the Tag
        /// carries the GPIOMap set at creation.
        /// </summary>
        private void led_Click(object sender, EventArgs e)
        {
            GPIOMap io = (sender as Control).Tag as GPIOMap;
            if (io != null)
            {
                ReverseOutput(io);
            }
        }

        /// <summary>
        /// Cancelling turns every close into a hide, so the form can be shown again and
        /// VisibleChanged rebuilds the panels.
        /// </summary>
        private void LedShowForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Fires on both show and hide; the rebuild happens only on show, so name-list changes
        /// appear the next time the form is opened.
        /// </summary>
        private void LedShowForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                LoadInLedControl();
                LoadOutLedControl();
            }
        }

        private void LoadInLedControl()
        {
            if (msm != null)
            {
                //清除已加载过的Led
                foreach (Control ctl in InputLedControl)
                {
                    // Removes the control from the panel before disposing it.
                    if (InputPanel.Controls.Contains(ctl))
                    {
                        InputPanel.Controls.Remove(ctl);
                    }
                    ctl.Dispose();
                }
                // Cleared only after the loop, because clearing inside the foreach would break its
                // enumerator.
                InputLedControl.Clear();
                InLed.Clear();
                int x = 0, y = 0, id = 0, maxCount;
                // Rows per column, from the panel height with a 22 px margin and a 26 px row
                // pitch, minus one spare row. For 580 px: (580-22)/26 = 21, then 20 rows. A panel
                // shorter than 74 px still gets one row.
                maxCount = Math.Max((InputPanel.Height - 22) / 26 - 1, 1);
                foreach (string key in msm.InPutMapNameList)
                {
                    // Names for which CreateIOMap returns null are skipped without using up an id,
                    // so the grid has no gaps.
                    GPIOMap io = msm.CreateIOMap(key, BelnoFen.Structs.IOType.Input);
                    if (io != null)
                    {
                        // Fills columns top to bottom: with maxCount 20, id 25 gives x=1, y=5, so
                        // the LED sits at (181,149) and its label at (208,152).
                        x = id / maxCount;
                        y = id % maxCount;
                        // Starts lit; it keeps that state until a tick with an initialized system
                        // overwrites it.
                        Led led = new Led()
                        {
                            BorderColor = Color.Black,
                            Location = new Point(21 + 160 * x, 19 + 26 * y),
                            Name = "led" + id,
                            OffColor = Color.FromArgb(0, 32, 0),
                            OnColor = Color.Lime,
                            Size = new Size(21, 20),
                            State = true,
                            Tag = io
                        };
                        InputPanel.Controls.Add(led);
                        InputLedControl.Add(led);
                        InLed[id] = led;
                        Label lbl = new Label()
                        {
                            ForeColor = Color.White,
                            Location = new System.Drawing.Point(48 + 160 * x, 22 + 26 * y),
                            Name = "lbl" + id,
                            Size = new System.Drawing.Size(110, 15),
                            Text = io.Params.MapName
                        };
                        InputPanel.Controls.Add(lbl);
                        InputLedControl.Add(lbl);
                        id++;
                    }
                }
            }
        }

        /// <summary>
        /// Same as the input rebuild, except the LEDs turn red when on and are wired to led_Click.
        /// </summary>
        private void LoadOutLedControl()
        {
            if (msm != null)
            {
                //清除已加载过的Led
                foreach (Control ctl in OutputLedControl)
                {
                    if (OutputPanel.Controls.Contains(ctl))
                    {
                        OutputPanel.Controls.Remove(ctl);
                    }
                    ctl.Dispose();
                }
                OutputLedControl.Clear();
                OutLed.Clear();
                int x = 0, y = 0, id = 0, maxCount;
                // Uses the same row formula as the inputs, applied to OutputPanel's height, so the
                // two grids can differ in rows per column.
                maxCount = Math.Max((OutputPanel.Height - 22) / 26 - 1, 1);
                foreach (string key in msm.OutPutMapNameList)
                {
                    GPIOMap io = msm.CreateIOMap(key, BelnoFen.Structs.IOType.Output);
                    if (io != null)
                    {
                        x = id / maxCount;
                        y = id % maxCount;
                        Led led = new Led()
                        {
                            BorderColor = Color.Black,
                            Location = new Point(21 + 160 * x, 19 + 26 * y),
                            Name = "led" + id,
                            OffColor = Color.FromArgb(0, 32, 0),
                            OnColor = Color.Red,
                            Size = new Size(21, 20),
                            State = true,
                            Tag = io
                        };
                        led.Click += new EventHandler(led_Click);
                        OutputPanel.Controls.Add(led);
                        OutputLedControl.Add(led);
                        OutLed[id] = led;
                        Label lbl = new Label()
                        {
                            ForeColor = Color.White,
                            Location = new System.Drawing.Point(48 + 160 * x, 22 + 26 * y),
                            Name = "lbl" + id,
                            Size = new System.Drawing.Size(110, 15),
                            Text = io.Params.MapName
                        };
                        OutputPanel.Controls.Add(lbl);
                        OutputLedControl.Add(lbl);
                        id++;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the current value and writes its inverse, so each call flips the output. Public
        /// callers are subject to the same initialized and not-running guard as a click.
        /// </summary>
        public void ReverseOutput(GPIOMap io)
        {
            if (msm.IsInitialized && !MachineIsRunning)
            {
                io.Set(!io.GetValue());
            }
        }

        /// <summary>
        /// Outputs are polled as well as inputs, so changes made by other code show up. While the
        /// form is hidden or the system is uninitialized, the LEDs keep their last state.
        /// </summary>
        private void tmrUpdateUI_Tick(object sender, EventArgs e)
        {
            if (this.Visible && msm.IsInitialized)
            {
                foreach (Led led in InLed.Values)
                {
                    GPIOMap io = led.Tag as GPIOMap;
                    if (io != null)
                    {
                        led.State = io.GetValue();
                    }
                }
                foreach (Led led in OutLed.Values)
                {
                    GPIOMap io = led.Tag as GPIOMap;
                    if (io != null)
                    {
                        led.State = io.GetValue();
                    }
                }
            }
        }
	}
}
