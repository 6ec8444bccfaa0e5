/*
 * A window for driving one axis by hand. The jog buttons start motion when pressed and stop it
 * when released, and the fixed-distance buttons turn the typed distance into an absolute target.
 * Home, Stop and the servo checkbox act on the same axis. Every command first checks the manager's
 * IsInitialized flag and silently does nothing if it is false. A 200 ms timer refreshes the title,
 * position, busy state and servo checkbox while the form is visible, and switches itself off on
 * its first exception.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace BelnoFen.Motion.Manage
{
	public class JogForm : Form
	{
        private GroupBox groupBox1;
        private Label lblPos;
        private Label lblState;
        private Button btnJogNegative;
        private Button btnStop;
        private Button btnHome;
        private Button btnJogPositive;
        private GroupBox groupBox2;
        private TextBox txtDistance;
        private Button btnMovePositive;
        private Button btnMoveNegative;
        private CheckBox chkServoOn;
        private Timer tmrUpdateUI;

        /// <summary>
        /// Set once in the constructor; every handler and the timer use this and mgr directly.
        /// </summary>
        private AxisMap axis = null;
        private MotionSystemManager mgr = null;

		public JogForm(AxisMap axisMap,MotionSystemManager mgr)
		{
            axis = axisMap;
            this.mgr = mgr;
			//
			// 构造函数中调用的方法
			//
			InitializeComponent();
		}

		#region init JogForm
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
		    this.groupBox1 = new System.Windows.Forms.GroupBox();
		    this.chkServoOn = new System.Windows.Forms.CheckBox();
		    this.groupBox2 = new System.Windows.Forms.GroupBox();
		    this.txtDistance = new System.Windows.Forms.TextBox();
		    this.btnMovePositive = new System.Windows.Forms.Button();
		    this.btnMoveNegative = new System.Windows.Forms.Button();
		    this.btnJogNegative = new System.Windows.Forms.Button();
		    this.btnStop = new System.Windows.Forms.Button();
		    this.btnHome = new System.Windows.Forms.Button();
		    this.btnJogPositive = new System.Windows.Forms.Button();
		    this.lblState = new System.Windows.Forms.Label();
		    this.lblPos = new System.Windows.Forms.Label();
		    this.tmrUpdateUI = new System.Windows.Forms.Timer(this.components);
		    this.groupBox1.SuspendLayout();
		    this.groupBox2.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // groupBox1
		    // 
		    this.groupBox1.Controls.Add(this.chkServoOn);
		    this.groupBox1.Controls.Add(this.groupBox2);
		    this.groupBox1.Controls.Add(this.btnJogNegative);
		    this.groupBox1.Controls.Add(this.btnStop);
		    this.groupBox1.Controls.Add(this.btnHome);
		    this.groupBox1.Controls.Add(this.btnJogPositive);
		    this.groupBox1.Controls.Add(this.lblState);
		    this.groupBox1.Controls.Add(this.lblPos);
		    this.groupBox1.Location = new System.Drawing.Point(12, 12);
		    this.groupBox1.Name = "groupBox1";
		    this.groupBox1.Size = new System.Drawing.Size(319, 287);
		    this.groupBox1.TabIndex = 0;
		    this.groupBox1.TabStop = false;
		    this.groupBox1.Text = "点动";
		    // 
		    // chkServoOn
		    // 
		    this.chkServoOn.AutoSize = true;
		    this.chkServoOn.Location = new System.Drawing.Point(19, 251);
		    this.chkServoOn.Name = "chkServoOn";
		    this.chkServoOn.Size = new System.Drawing.Size(72, 16);
		    this.chkServoOn.TabIndex = 3;
		    this.chkServoOn.Text = "电机励磁";
		    this.chkServoOn.UseVisualStyleBackColor = true;
		    this.chkServoOn.Click += new System.EventHandler(this.chkServoOn_Click);
		    // 
		    // groupBox2
		    // 
		    this.groupBox2.Controls.Add(this.txtDistance);
		    this.groupBox2.Controls.Add(this.btnMovePositive);
		    this.groupBox2.Controls.Add(this.btnMoveNegative);
		    this.groupBox2.Location = new System.Drawing.Point(17, 168);
		    this.groupBox2.Name = "groupBox2";
		    this.groupBox2.Size = new System.Drawing.Size(279, 73);
		    this.groupBox2.TabIndex = 2;
		    this.groupBox2.TabStop = false;
		    this.groupBox2.Text = "定距移动";
		    // 
		    // txtDistance
		    // 
		    this.txtDistance.Location = new System.Drawing.Point(91, 28);
		    this.txtDistance.Name = "txtDistance";
		    this.txtDistance.Size = new System.Drawing.Size(100, 21);
		    this.txtDistance.TabIndex = 0;
		    this.txtDistance.Text = "0";
		    this.txtDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // btnMovePositive
		    // 
		    this.btnMovePositive.Location = new System.Drawing.Point(197, 20);
		    this.btnMovePositive.Name = "btnMovePositive";
		    this.btnMovePositive.Size = new System.Drawing.Size(76, 34);
		    this.btnMovePositive.TabIndex = 1;
		    this.btnMovePositive.Text = ">>";
		    this.btnMovePositive.UseVisualStyleBackColor = true;
		    this.btnMovePositive.Click += new System.EventHandler(this.btnMovePositive_Click);
		    // 
		    // btnMoveNegative
		    // 
		    this.btnMoveNegative.Location = new System.Drawing.Point(9, 20);
		    this.btnMoveNegative.Name = "btnMoveNegative";
		    this.btnMoveNegative.Size = new System.Drawing.Size(76, 34);
		    this.btnMoveNegative.TabIndex = 1;
		    this.btnMoveNegative.Text = "<<";
		    this.btnMoveNegative.UseVisualStyleBackColor = true;
		    this.btnMoveNegative.Click += new System.EventHandler(this.btnMoveNegative_Click);
		    // 
		    // btnJogNegative
		    // 
		    this.btnJogNegative.Location = new System.Drawing.Point(17, 70);
		    this.btnJogNegative.Name = "btnJogNegative";
		    this.btnJogNegative.Size = new System.Drawing.Size(88, 43);
		    this.btnJogNegative.TabIndex = 1;
		    this.btnJogNegative.Text = "JOG-";
		    this.btnJogNegative.UseVisualStyleBackColor = true;
		    this.btnJogNegative.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnJogNegative_MouseDown);
		    this.btnJogNegative.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnJog_MouseUp);
		    // 
		    // btnStop
		    // 
		    this.btnStop.Location = new System.Drawing.Point(17, 119);
		    this.btnStop.Name = "btnStop";
		    this.btnStop.Size = new System.Drawing.Size(279, 43);
		    this.btnStop.TabIndex = 1;
		    this.btnStop.Text = "停止";
		    this.btnStop.UseVisualStyleBackColor = true;
		    this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
		    // 
		    // btnHome
		    // 
		    this.btnHome.Location = new System.Drawing.Point(208, 70);
		    this.btnHome.Name = "btnHome";
		    this.btnHome.Size = new System.Drawing.Size(88, 43);
		    this.btnHome.TabIndex = 1;
		    this.btnHome.Text = "回原点";
		    this.btnHome.UseVisualStyleBackColor = true;
		    this.btnHome.Click += new System.EventHandler(this.btnHome_Click);
		    // 
		    // btnJogPositive
		    // 
		    this.btnJogPositive.Location = new System.Drawing.Point(114, 70);
		    this.btnJogPositive.Name = "btnJogPositive";
		    this.btnJogPositive.Size = new System.Drawing.Size(88, 43);
		    this.btnJogPositive.TabIndex = 1;
		    this.btnJogPositive.Text = "JOG+";
		    this.btnJogPositive.UseVisualStyleBackColor = true;
		    this.btnJogPositive.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnJogPositive_MouseDown);
		    this.btnJogPositive.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnJog_MouseUp);
		    // 
		    // lblState
		    // 
		    this.lblState.AutoSize = true;
		    this.lblState.Location = new System.Drawing.Point(170, 32);
		    this.lblState.Name = "lblState";
		    this.lblState.Size = new System.Drawing.Size(89, 12);
		    this.lblState.TabIndex = 0;
		    this.lblState.Text = "当前状态：空闲";
		    // 
		    // lblPos
		    // 
		    this.lblPos.AutoSize = true;
		    this.lblPos.Location = new System.Drawing.Point(14, 32);
		    this.lblPos.Name = "lblPos";
		    this.lblPos.Size = new System.Drawing.Size(107, 12);
		    this.lblPos.TabIndex = 0;
		    this.lblPos.Text = "当前位置：192.123";
		    // 
		    // tmrUpdateUI
		    // 
		    this.tmrUpdateUI.Enabled = true;
		    this.tmrUpdateUI.Interval = 200;
		    this.tmrUpdateUI.Tick += new System.EventHandler(this.tmrUpdateUI_Tick);
		    // 
		    // JogForm
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.ClientSize = new System.Drawing.Size(344, 311);
		    this.Controls.Add(this.groupBox1);
		    this.MaximizeBox = false;
		    this.Name = "JogForm";
		    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		    this.Text = "点动";
		    this.groupBox1.ResumeLayout(false);
		    this.groupBox1.PerformLayout();
		    this.groupBox2.ResumeLayout(false);
		    this.groupBox2.PerformLayout();
		    this.ResumeLayout(false);
		}
		#endregion

        private void btnHome_Click(object sender, EventArgs e)
        {
            // The && short-circuits, so an uninitialized system ignores the click without showing
            // the confirmation dialog.
            if (mgr.IsInitialized && MessageBox.Show("确定要回原点吗？", "安全提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                axis.Home();
            }
        }

        /// <summary>
        /// Motion continues after the press until the shared mouse-up handler issues DecStop.
        /// </summary>
        private void btnJogNegative_MouseDown(object sender, MouseEventArgs e)
        {
            if (mgr.IsInitialized)
            {
                axis.JogNegative();
            }
        }

        /// <summary>
        /// Stops on release, so a jog lasts only as long as the button is held.
        /// </summary>
        private void btnJog_MouseUp(object sender, MouseEventArgs e)
        {
            if (mgr.IsInitialized)
            {
                axis.DecStop();
            }
        }

        /// <summary>
        /// JOG+ and JOG- share btnJog_MouseUp, which stops the axis in either direction.
        /// </summary>
        private void btnJogPositive_MouseDown(object sender, MouseEventArgs e)
        {
            if (mgr.IsInitialized)
            {
                axis.JogPositive();
            }
        }

        /// <summary>
        /// Relative move built from an absolute one: target = current position minus the typed
        /// distance, e.g. 10.5 - 2 = 8.5. Empty or non-numeric text moves nothing.
        /// </summary>
        private void btnMoveNegative_Click(object sender, EventArgs e)
        {
            double distance;
            if (mgr.IsInitialized && double.TryParse(txtDistance.Text, out distance))
            {
                axis.AbsMove(axis.Position - distance);
            }
        }

        /// <summary>
        /// Mirrors the negative move: with the axis at 10.5 and 2 typed, the target is 12.5; a
        /// typed -2 moves the other way.
        /// </summary>
        private void btnMovePositive_Click(object sender, EventArgs e)
        {
            double distance;
            if (mgr.IsInitialized && double.TryParse(txtDistance.Text, out distance))
            {
                axis.AbsMove(axis.Position + distance);
            }
        }

        /// <summary>
        /// Uses the same decelerating stop as a jog release.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            if (mgr.IsInitialized)
            {
                axis.DecStop();
            }
        }

        /// <summary>
        /// Inverts the axis's own ServoOn rather than reading Checked; when initialized, the next
        /// tick copies ServoOn back into the box, so the box follows the axis.
        /// </summary>
        private void chkServoOn_Click(object sender, EventArgs e)
        {
            if (mgr.IsInitialized)
            {
                axis.ServoOn = !axis.ServoOn;
            }
        }

        /// <summary>
        /// Any exception from the axis or manager disables the timer for good; nothing in this form
        /// turns it back on.
        /// </summary>
        private void tmrUpdateUI_Tick(object sender, EventArgs e)
        {
            try
            {
                if (this.Visible)
                {
                    // Rebuilt on every tick from the axis map name, so the design-time captions
                    // are replaced once the form shows.
                    groupBox1.Text = "点动(轴：" + axis.Params.MapName + ")";
                    this.Text = groupBox1.Text;
                    // Uninitialized: only the state label changes, and the position label keeps
                    // its previous text.
                    if (!mgr.IsInitialized)
                    {
                        lblState.Text = "当前状态：系统未初始化";
                        lblState.ForeColor = Color.Red ;
                    }
                    else
                    {
                        lblPos.Text = "当前位置：" + axis.Position.ToString("0.000");
                        lblState.Text = "当前状态：" + (axis.IsBusy ? "运动中" : "空闲");
                        lblState.ForeColor = Color.Black;
                        chkServoOn.Checked = axis.ServoOn;
                    }
                }
            }
            catch
            {
                tmrUpdateUI.Enabled = false;
                lblState.Text = "当前状态：错误";
            }
        }
	}
}
