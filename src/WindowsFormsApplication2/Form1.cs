/*
 * A small fixed-size window with three stacked buttons that open the motion service's settings
 * window, its I/O lamp window and its home-offset window. The service comes in through the
 * constructor, and each click handler only calls into it.
 */
using System;
using System.Windows.Forms;
using BelnoFen;

namespace WindowsFormsApplication2
{
    /// <summary>
    /// Main window: opens the settings, lamp and home-offset windows of the motion service.
    /// </summary>
    public class Form1 : Form
    {
        private Button btnSettings;
        private Button btnLeds;
        private Button btnHomeOffset;

        private MotionService motion = null;

        public Form1(MotionService motion)
        {
            this.motion = motion;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnLeds = new System.Windows.Forms.Button();
            this.btnHomeOffset = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnSettings
            // 
            this.btnSettings.Location = new System.Drawing.Point(12, 12);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(150, 43);
            this.btnSettings.TabIndex = 0;
            this.btnSettings.Text = "Settings";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnLeds
            // 
            this.btnLeds.Location = new System.Drawing.Point(12, 61);
            this.btnLeds.Name = "btnLeds";
            this.btnLeds.Size = new System.Drawing.Size(150, 43);
            this.btnLeds.TabIndex = 1;
            this.btnLeds.Text = "I/O lamps";
            this.btnLeds.UseVisualStyleBackColor = true;
            this.btnLeds.Click += new System.EventHandler(this.btnLeds_Click);
            // 
            // btnHomeOffset
            // 
            this.btnHomeOffset.Location = new System.Drawing.Point(12, 110);
            this.btnHomeOffset.Name = "btnHomeOffset";
            this.btnHomeOffset.Size = new System.Drawing.Size(150, 43);
            this.btnHomeOffset.TabIndex = 2;
            this.btnHomeOffset.Text = "Home offsets";
            this.btnHomeOffset.UseVisualStyleBackColor = true;
            this.btnHomeOffset.Click += new System.EventHandler(this.btnHomeOffset_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(174, 165);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.btnLeds);
            this.Controls.Add(this.btnHomeOffset);
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "Motion";
            this.ResumeLayout(false);
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            motion.ShowSettingForm();
        }

        private void btnLeds_Click(object sender, EventArgs e)
        {
            // Each click asks the manager for a window anew and shows what it returns, with no
            // reference kept here.
            motion.Manager.GetLedShowForm(false).Show();
        }

        private void btnHomeOffset_Click(object sender, EventArgs e)
        {
            motion.Manager.GetHomeOffSetForm().Show();
        }
    }
}
