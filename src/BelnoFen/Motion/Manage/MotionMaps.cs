/*
 * Wraps motion-card, axis and GPIO interfaces with parameter objects that convert between user
 * units and controller units, and adds two WinForms windows for editing home offsets and toggling
 * single IO points. AxisMap multiplies outgoing positions and velocities by Scale and negates
 * positions when DirRvs is set; reads divide by Scale and undo the sign. Velocities are also
 * multiplied by MotionSystemManager.GlobalVelocityScale. SetMotionParams and SetHomeParams only
 * store values in the shared params object, and the controller gets them at the next AbsMove, Home
 * or jog call. HomeOffsetForm rebuilds its rows each time it is shown and writes edited offsets
 * back into AxisParams. IOForm polls one IO point on a 200 ms timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BelnoFen.Controls;
using BelnoFen.Motion.Intf;
using BelnoFen.Structs;

namespace BelnoFen.Motion.Manage
{
    /// <summary>
    /// Pairs one IAxis with its AxisParams. Positions go out as pos * Scale, negated when DirRvs is
    /// true. For example, with Scale 1000 and DirRvs true, AbsMove(2.5) commands -2500.
    /// </summary>
    public class AxisMap
    {
        private IAxis axis = null;
        private AxisParams prms = null;

        /// <summary>
        /// The fields are assigned before the null check, but the throw still stops construction,
        /// so no caller gets a map with a null axis or params. A null argument raises
        /// NullReferenceException, not ArgumentNullException.
        /// </summary>
        internal AxisMap(IAxis axis, AxisParams prms)
        {
            this.axis = axis;
            this.prms = prms;
            if (axis == null || prms == null)
            {
                throw new NullReferenceException("参数不能为空");
            }
        }

        /// <summary>
        /// Motion parameters are pushed before each move, so edits made through SetMotionParams
        /// apply here. Velocities are scaled but Acc and Dec pass through unchanged. For example,
        /// Vel 1000, Scale 2 and a global scale of 0.5 send a velocity of 1000.
        /// </summary>
        public void AbsMove(double pos)
        {
            this.axis.SetMotionParams(this.prms.StartVel * this.prms.Scale * MotionSystemManager.GlobalVelocityScale, this.prms.Vel * this.prms.Scale * MotionSystemManager.GlobalVelocityScale, this.prms.Acc, this.prms.Dec);
            this.axis.AbsMove(this.prms.DirRvs ? -pos * this.prms.Scale : pos * this.prms.Scale);
        }

        public void ClrCmp()
        {
            this.axis.ClrCmp();
        }

        public void DecStop()
        {
            this.axis.DecStop();
        }

        public void EmgStop()
        {
            this.axis.EmgStop();
        }

        /// <summary>
        /// Speeds are further multiplied by HomeScale, which is clamped to 0.03..1 and defaults to
        /// 0.25. The home direction flag is true when the effective direction is CCW after
        /// reversal: HomeDir CCW with DirRvs false gives true, CCW with DirRvs true gives false,
        /// and CW with DirRvs true gives true. HomeOffset is not applied here.
        /// </summary>
        public void Home()
        {
            this.axis.SetMotionParams(this.prms.StartVel * this.prms.Scale * this.prms.HomeScale * MotionSystemManager.GlobalVelocityScale, this.prms.Vel * this.prms.Scale * this.prms.HomeScale * MotionSystemManager.GlobalVelocityScale, this.prms.Acc, this.prms.Dec);
            this.axis.SetHomeParams(this.prms.DirRvs ? (this.prms.HomeDir != Direction.CCW) : (this.prms.HomeDir == Direction.CCW), this.prms.HomeMode);
            this.axis.Home();
        }

        /// <summary>
        /// Jogging is an absolute move to a far target of ±99999999. That target is in controller
        /// units and is not multiplied by Scale. Motion continues until DecStop or EmgStop is
        /// called or the axis stops on its own. JogScale scales the velocities and also multiplies
        /// Acc and Dec. DirRvs flips the target so that a negative jog still lowers the user-unit
        /// Position.
        /// </summary>
        public void JogNegative()
        {
            this.axis.SetMotionParams(this.prms.StartVel * this.prms.Scale * this.prms.JogScale * MotionSystemManager.GlobalVelocityScale, this.prms.Vel * this.prms.Scale * this.prms.JogScale * MotionSystemManager.GlobalVelocityScale, this.prms.Acc * this.prms.JogScale, this.prms.Dec * this.prms.JogScale);
            this.axis.AbsMove(this.prms.DirRvs ? 99999999 : -99999999);
        }

        /// <summary>
        /// Mirror of JogNegative with the opposite target sign. It uses the same JogScale applied
        /// to velocities and to Acc and Dec.
        /// </summary>
        public void JogPositive()
        {
            this.axis.SetMotionParams(this.prms.StartVel * this.prms.Scale * this.prms.JogScale * MotionSystemManager.GlobalVelocityScale, this.prms.Vel * this.prms.Scale * this.prms.JogScale * MotionSystemManager.GlobalVelocityScale, this.prms.Acc * this.prms.JogScale, this.prms.Dec * this.prms.JogScale);
            this.axis.AbsMove(this.prms.DirRvs ? -99999999 : 99999999);
        }

        /// <summary>
        /// Uses the same scale and sign conversion as AbsMove but does not call SetMotionParams, so
        /// the profile already sent to the axis stays in effect.
        /// </summary>
        public void OnlineChangeTargetPos(double pos)
        {
            this.axis.OnlineChangeTargetPos(this.prms.DirRvs ? -pos * this.prms.Scale : pos * this.prms.Scale);
        }

        /// <summary>
        /// Passes straight through with no Scale or DirRvs conversion, so the list values must
        /// already be in controller units.
        /// </summary>
        public void SetCmpMode(ushort cmp, int[] list, int t, ushort level)
        {
            this.axis.SetCmpMode(cmp, list, t, level);
        }

        /// <summary>
        /// Only stores the values in the shared params object. They reach the axis on the next Home
        /// call, and anyone holding Params sees the change immediately.
        /// </summary>
        public void SetHomeParams(Direction homeDir, int homeMode)
        {
            this.prms.HomeDir = homeDir;
            this.prms.HomeMode = homeMode;
        }

        /// <summary>
        /// Only stores the values. The Vel setter clamps to MaxSpeed, so 1500 becomes 1200 with the
        /// default MaxSpeed, while StartVel, Acc and Dec are stored unchecked.
        /// </summary>
        public void SetMotionParams(double startVelocity, double velocity, double accTime, double decTime)
        {
            this.prms.StartVel = startVelocity;
            this.prms.Vel = velocity;
            this.prms.Acc = accTime;
            this.prms.Dec = decTime;
        }

        /// <summary>
        /// For example, with Scale 10, DirRvs true, nlimit -5 and plimit 20, the controller gets a
        /// lower limit of -200 and an upper limit of 50. The method returns whatever the axis
        /// reports.
        /// </summary>
        public bool SetSoftLimit(bool enable, double nlimit, double plimit)
        {
            // Both limits go through the same scale and sign conversion as positions. DirRvs flips
            // the signs, so the user's upper limit becomes the controller's lower one.
            return this.axis.SetSoftLimit(enable, (this.prms.DirRvs ? -1.0 : 1.0) * this.prms.Scale * (this.prms.DirRvs ? plimit : nlimit), (this.prms.DirRvs ? -1.0 : 1.0) * this.prms.Scale * (this.prms.DirRvs ? nlimit : plimit));
        }

        public IAxis Axis
        {
            get
            {
                return this.axis;
            }
        }

        public AxisParams Params
        {
            get
            {
                return this.prms;
            }
        }

        /// <summary>
        /// Inverse of the write conversion: an axis reading of 2500 with Scale 1000 and DirRvs true
        /// gives -2.5. A Scale of 0 is not guarded and yields an infinite or NaN double rather than
        /// an exception.
        /// </summary>
        public double Position
        {
            get
            {
                return this.prms.DirRvs ? -this.axis.Position / this.prms.Scale : this.axis.Position / this.prms.Scale;
            }
            set
            {
                this.axis.Position = this.prms.DirRvs ? -value * this.prms.Scale : value * this.prms.Scale;
            }
        }

        /// <summary>
        /// Uses the same Scale and DirRvs conversion as Position, applied to the encoder counter
        /// instead of the command counter.
        /// </summary>
        public double EncoderPosition
        {
            get
            {
                return this.prms.DirRvs ? -this.axis.EncoderPosition / this.prms.Scale : this.axis.EncoderPosition / this.prms.Scale;
            }
            set
            {
                this.axis.EncoderPosition = this.prms.DirRvs ? -value * this.prms.Scale : value * this.prms.Scale;
            }
        }

        /// <summary>
        /// Not swapped when DirRvs is set, so this is the controller's positive side even though,
        /// when reversed, that side corresponds to decreasing user-unit Position.
        /// </summary>
        public bool PositiveLimit
        {
            get
            {
                return this.axis.PositiveLimit;
            }
        }

        public bool NegativeLimit
        {
            get
            {
                return this.axis.NegativeLimit;
            }
        }

        public bool Origin
        {
            get
            {
                return this.axis.Origin;
            }
        }

        public bool ServoOn
        {
            get
            {
                return this.axis.ServoOn;
            }
            set
            {
                this.axis.ServoOn = value;
            }
        }

        public bool IsBusy
        {
            get
            {
                return this.axis.IsBusy;
            }
        }
    }

    /// <summary>
    /// Settings holder for one axis. Only the JogScale, HomeScale and Vel setters limit their
    /// input, and every other property accepts any value. Browsable(false) hides the index, name
    /// and MaxSpeed entries from a property grid, while Scale has no attributes and stays visible.
    /// </summary>
    public class AxisParams
    {
        private int cardIndex = 0;
        private int axisIndex = 0;
        private string mapName = "defualtMapName";
        private double maxSpeed = 1200.0;
        private double scale = 1.0;
        private bool dirRvs = false;
        private double startVel = 0.0;
        private double vel = 1000.0;
        private double acc = 0.2;
        private double dec = 0.2;
        private double jogScale = 0.5;
        private Direction homeDir = Direction.CCW;
        private int homeMode = 0;
        private double homeScale = 0.25;
        private double homeOffset = 0.0;

        [MyDisplayName("Acceleration（加速时间）"), MyCategory("Base")]
        public double Acc
        {
            get
            {
                return this.acc;
            }
            set
            {
                this.acc = value;
            }
        }

        [MyDisplayName("Deceleration（减速时间）"), MyCategory("Base")]
        public double Dec
        {
            get
            {
                return this.dec;
            }
            set
            {
                this.dec = value;
            }
        }

        [MyDisplayName("Direction reverse（旋转方向）"), MyCategory("Base")]
        public bool DirRvs
        {
            get
            {
                return this.dirRvs;
            }
            set
            {
                this.dirRvs = value;
            }
        }

        [Browsable(false)]
        public int AxisIndex
        {
            get
            {
                return this.axisIndex;
            }
            set
            {
                this.axisIndex = value;
            }
        }

        [Browsable(false)]
        public int CardIndex
        {
            get
            {
                return this.cardIndex;
            }
            set
            {
                this.cardIndex = value;
            }
        }

        [MyDisplayName("Jog velocity scale（点动比例）"), MyCategory("Jog")]
        public double JogScale
        {
            get
            {
                return this.jogScale;
            }
            set
            {
                // Values below 0.03 become 0.03 and values above 1.0 become 1.0. NaN fails the
                // first comparison, so it also becomes 0.03.
                this.jogScale = value >= 0.03 ? (value <= 1.0 ? value : 1.0) : 0.03;
            }
        }

        [Browsable(false)]
        public string MapName
        {
            get
            {
                return this.mapName;
            }
            set
            {
                this.mapName = value;
            }
        }

        [Browsable(false)]
        public double MaxSpeed
        {
            get
            {
                return this.maxSpeed;
            }
            set
            {
                this.maxSpeed = value;
            }
        }

        [MyDisplayName("Home direction（回原点方向）"), MyCategory("Home")]
        public Direction HomeDir
        {
            get
            {
                return this.homeDir;
            }
            set
            {
                this.homeDir = value;
            }
        }

        [MyCategory("Home"), MyDisplayName("Home mode（回原点模式）")]
        public int HomeMode
        {
            get
            {
                return this.homeMode;
            }
            set
            {
                this.homeMode = value;
            }
        }

        [MyCategory("Home"), MyDisplayName("Home velocity scale（回原点速度比例）")]
        public double HomeScale
        {
            get
            {
                return this.homeScale;
            }
            set
            {
                // Uses the same clamp as JogScale: 0.01 becomes 0.03, 2.0 becomes 1.0, and NaN
                // becomes 0.03.
                this.homeScale = value >= 0.03 ? (value <= 1.0 ? value : 1.0) : 0.03;
            }
        }

        /// <summary>
        /// Set from HomeOffsetForm and shown there, where its NumericUpDown limits it to -100..100.
        /// </summary>
        [MyCategory("Home"), MyDisplayName("Home offset（原点补偿）")]
        public double HomeOffset
        {
            get
            {
                return this.homeOffset;
            }
            set
            {
                this.homeOffset = value;
            }
        }

        public double Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }

        [MyCategory("Base"), MyDisplayName("Start velocity（起始速度）")]
        public double StartVel
        {
            get
            {
                return this.startVel;
            }
            set
            {
                this.startVel = value;
            }
        }

        [MyCategory("Base"), MyDisplayName("Velocity（运行速度）")]
        public double Vel
        {
            get
            {
                return this.vel;
            }
            set
            {
                // The clamp uses maxSpeed at the moment of assignment. If Vel is assigned before
                // MaxSpeed, it is limited by the earlier maxSpeed. Lowering MaxSpeed later does
                // not shrink a Vel that is already stored.
                this.vel = value <= this.maxSpeed ? value : this.maxSpeed;
            }
        }
    }

    /// <summary>
    /// Thin wrapper over ICard. Load passes only ModuleConfigFile, and ModuleFile is not read by
    /// this class. The constructor rejects nulls the same way AxisMap does.
    /// </summary>
    public class CardMap
    {
        private ICard card = null;
        private CardParams prms = null;

        internal CardMap(ICard card, CardParams prms)
        {
            this.card = card;
            this.prms = prms;
            if (card == null || prms == null)
            {
                throw new NullReferenceException("参数不能为空");
            }
        }

        public void Close()
        {
            this.card.Close();
        }

        public void Load()
        {
            this.card.Load(this.prms.ModuleConfigFile);
        }

        public void Open()
        {
            this.card.Open();
        }

        public ICard Card
        {
            get
            {
                return this.card;
            }
        }

        public CardParams Params
        {
            get
            {
                return this.prms;
            }
        }

        public bool IsInitialized
        {
            get
            {
                return this.card.IsInitialized;
            }
        }
    }

    public class CardParams
    {
        private int cardIndex = 0;
        private string moduleFile = string.Empty;
        private string moduleConfigFile = string.Empty;

        [Browsable(false)]
        public int CardIndex
        {
            get
            {
                return this.cardIndex;
            }
            set
            {
                this.cardIndex = value;
            }
        }

        [Browsable(false)]
        public string ModuleConfigFile
        {
            get
            {
                return this.moduleConfigFile;
            }
            set
            {
                this.moduleConfigFile = value;
            }
        }

        [Browsable(false)]
        public string ModuleFile
        {
            get
            {
                return this.moduleFile;
            }
            set
            {
                this.moduleFile = value;
            }
        }
    }

    /// <summary>
    /// Binds one IGPIO to one point. IOIndex selects the point, and IOType decides whether GetValue
    /// reads an input or an output.
    /// </summary>
    public class GPIOMap
    {
        private IGPIO gpio = null;
        private IOParams prms = null;

        internal GPIOMap(IGPIO gpio, IOParams prms)
        {
            this.gpio = gpio;
            this.prms = prms;
            if (gpio == null || prms == null)
            {
                throw new NullReferenceException("参数不能为空！");
            }
        }

        /// <summary>
        /// Returns true when the raw reading equals 0, so any nonzero reading reports false.
        /// </summary>
        public bool GetValue()
        {
            return this.Params.IOType == IOType.Input ? this.gpio.GetInput(this.prms.IOIndex) == 0 : this.gpio.GetOutput(this.prms.IOIndex) == 0;
        }

        /// <summary>
        /// Writes false to IOIndex as an output, whatever IOType says.
        /// </summary>
        public void Reset()
        {
            this.gpio.SetOutput(this.Params.IOIndex, false);
        }

        public void ReverseOutput(int time)
        {
            this.gpio.ReverseOutput(this.Params.IOIndex, time);
        }

        /// <summary>
        /// Writes val as given, whereas GetValue reports raw == 0. Whether the two agree after a
        /// write depends on the IGPIO implementation.
        /// </summary>
        public void Set(bool val = true)
        {
            this.gpio.SetOutput(this.Params.IOIndex, val);
        }

        public IGPIO Gpio
        {
            get
            {
                return this.gpio;
            }
        }

        public IOParams Params
        {
            get
            {
                return this.prms;
            }
        }

        public bool Value
        {
            get
            {
                return this.GetValue();
            }
            set
            {
                this.Set(value);
            }
        }
    }

    /// <summary>
    /// Reused window for editing HomeOffset of every mapped axis. Each row holds a label, a
    /// NumericUpDown and an apply button, all tied to one AxisMap through Tag.
    /// </summary>
    public class HomeOffsetForm : Form
    {
        private MyPanel myPanel1;
        private List<Control> homeOffsetControls = new List<Control>();
        private Dictionary<int, NumericUpDown> nuds = new Dictionary<int, NumericUpDown>();
        private MotionSystemManager msm = null;
        private IContainer components = null;

        public HomeOffsetForm(MotionSystemManager msm)
        {
            this.msm = msm;
            this.InitializeComponent();
        }

        /// <summary>
        /// The button's TabIndex equals the row index used as the key in nuds, which is how the
        /// matching NumericUpDown is found. A missing key would throw KeyNotFoundException. All
        /// rows are then reloaded from params, and the configuration-change notification is raised.
        /// </summary>
        private void btnApplyOffset_Click(object sender, EventArgs e)
        {
            if (this.msm != null)
            {
                AxisMap axis = (sender as Control).Tag as AxisMap;
                if (axis != null)
                {
                    axis.Params.HomeOffset = (double)this.nuds[(sender as Control).TabIndex].Value;
                }
                this.ReshowOffsets();
                WindowsFormsApplication2.Framework.NotifyConfigChanged();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cancelling the close keeps the instance alive for reuse, so the form is only torn down
        /// by an explicit Dispose.
        /// </summary>
        private void FormHomeOffset_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// LoadControl must run first, because ReshowOffsets walks the nuds dictionary that
        /// LoadControl refills.
        /// </summary>
        private void FormHomeOffset_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.LoadControl();
                this.ReshowOffsets();
            }
        }

        private void InitializeComponent()
        {
            this.myPanel1 = new MyPanel();
            this.SuspendLayout();
            this.myPanel1.BackColor = Color.Gray;
            this.myPanel1.Dock = DockStyle.Fill;
            this.myPanel1.Location = new Point(0, 0);
            this.myPanel1.Name = "myPanel1";
            this.myPanel1.Size = new Size(919, 549);
            this.myPanel1.TabIndex = 0;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(919, 549);
            this.Controls.Add(this.myPanel1);
            this.Name = "FormHomeOffset";
            this.Text = "轴原点补偿";
            this.FormClosing += new FormClosingEventHandler(this.FormHomeOffset_FormClosing);
            this.VisibleChanged += new EventHandler(this.FormHomeOffset_VisibleChanged);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Rows fill a column top to bottom, then wrap to the next column 402 px to the right. With
        /// the panel at 549 px, rowsPerColumn is (549 - 25) / 45 = 11, so index 11 lands in column
        /// 1, row 0. A panel shorter than 70 px makes rowsPerColumn 0, and the division throws
        /// DivideByZeroException.
        /// </summary>
        private void LoadControl()
        {
            if (this.msm != null)
            {
                // Only controls from the previous build are removed and disposed; other children
                // of myPanel1 stay.
                foreach (Control control in this.homeOffsetControls)
                {
                    if (this.myPanel1.Controls.Contains(control))
                    {
                        this.myPanel1.Controls.Remove(control);
                    }
                    control.Dispose();
                }
                this.homeOffsetControls.Clear();
                this.nuds.Clear();
                int column = 0;
                int row = 0;
                int index = 0;
                int rowsPerColumn = (this.myPanel1.Height - 25) / 45;
                // A new AxisMap is created for every name on every rebuild. Names that yield null
                // are skipped without advancing index, so the rows stay contiguous.
                foreach (string str in this.msm.AxisMapNameList)
                {
                    AxisMap axis = this.msm.CreateAxisMap(str);
                    if (axis != null)
                    {
                        column = index / rowsPerColumn;
                        row = index % rowsPerColumn;
                        Button button = new Button {
                            Location = new Point(314 + 402 * column, 25 + 45 * row),
                            Name = "btnApplyOffset" + index,
                            Size = new Size(88, 29),
                            Tag = axis,
                            Text = "应 用",
                            TabIndex = index,
                            UseVisualStyleBackColor = true
                        };
                        button.Click += new EventHandler(this.btnApplyOffset_Click);
                        this.myPanel1.Controls.Add(button);
                        this.homeOffsetControls.Add(button);
                        NumericUpDown nud = new NumericUpDown {
                            BackColor = Color.FromArgb(255, 255, 192),
                            DecimalPlaces = 3,
                            Font = new Font("宋体", 14f),
                            Location = new Point(183 + 402 * column, 25 + 45 * row),
                            Minimum = -100,
                            Maximum = 100,
                            Name = "nudOffset" + index,
                            ReadOnly = false,
                            Size = new Size(122, 29),
                            TabIndex = index,
                            Tag = axis,
                            TextAlign = HorizontalAlignment.Right
                        };
                        this.myPanel1.Controls.Add(nud);
                        this.homeOffsetControls.Add(nud);
                        // Keyed by the same index as the button's TabIndex, and cleared with
                        // each rebuild.
                        this.nuds[index] = nud;
                        Label label = new Label {
                            AutoSize = true,
                            Font = new Font("宋体", 14f),
                            ForeColor = Color.White,
                            Location = new Point(33 + 402 * column, 25 + 45 * row),
                            Name = "lbl" + index,
                            Size = new Size(109, 19),
                            TabIndex = index,
                            Text = axis.Params.MapName + ":"
                        };
                        this.myPanel1.Controls.Add(label);
                        this.homeOffsetControls.Add(label);
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Copies each axis's HomeOffset into its NumericUpDown. An offset outside the control's
        /// -100..100 range makes the Value setter throw ArgumentOutOfRangeException.
        /// </summary>
        private void ReshowOffsets()
        {
            foreach (NumericUpDown nud in this.nuds.Values)
            {
                AxisMap axis = nud.Tag as AxisMap;
                if (axis != null)
                {
                    nud.Value = (decimal)axis.Params.HomeOffset;
                }
            }
        }
    }

    /// <summary>
    /// Shows and toggles one GPIOMap. The LED is refreshed every 200 ms, and only output points can
    /// be flipped by double-click.
    /// </summary>
    public class IOForm : Form
    {
        private GPIOMap io = null;
        private MotionSystemManager mgr = null;
        private IContainer components = null;
        private Label ledName;
        private Led led1;
        private Label lblname;
        private Timer tmrUpdateUI;

        public IOForm(GPIOMap io, MotionSystemManager mgr)
        {
            this.io = io;
            this.mgr = mgr;
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.ledName = new Label();
            this.lblname = new Label();
            this.tmrUpdateUI = new Timer(this.components);
            this.led1 = new Led();
            this.SuspendLayout();
            this.ledName.AutoSize = true;
            this.ledName.ForeColor = Color.White;
            this.ledName.Location = new Point(12, 9);
            this.ledName.Name = "ledName";
            this.ledName.Size = new Size(71, 12);
            this.ledName.TabIndex = 0;
            this.ledName.Text = "输入/输出：";
            this.lblname.AutoSize = true;
            this.lblname.ForeColor = Color.White;
            this.lblname.Location = new Point(74, 48);
            this.lblname.Name = "lblname";
            this.lblname.Size = new Size(71, 12);
            this.lblname.TabIndex = 9;
            this.lblname.Text = "输入/输出：";
            this.tmrUpdateUI.Enabled = true;
            this.tmrUpdateUI.Interval = 200;
            this.tmrUpdateUI.Tick += new EventHandler(this.tmrUpdateUI_Tick);
            this.led1.BorderColor = Color.Black;
            this.led1.Location = new Point(32, 41);
            this.led1.Name = "led1";
            this.led1.OffColor = Color.Black;
            this.led1.OnColor = Color.Lime;
            this.led1.Size = new Size(27, 26);
            this.led1.State = false;
            this.led1.TabIndex = 8;
            this.led1.Text = "led1";
            this.led1.MouseDoubleClick += new MouseEventHandler(this.led1_MouseDoubleClick);
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Gray;
            this.ClientSize = new Size(400, 95);
            this.Controls.Add(this.lblname);
            this.Controls.Add(this.led1);
            this.Controls.Add(this.ledName);
            this.MaximizeBox = false;
            this.Name = "IOForm";
            this.Text = "IO操作";
            this.VisibleChanged += new EventHandler(this.IOForm_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The labels are rewritten each time the form is shown, so a changed IOParams appears on
        /// the next display.
        /// </summary>
        private void IOForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible && this.io != null)
            {
                this.ledName.Text = this.io.Params.IOType == IOType.Input ? "输入：" : "输出：";
                this.lblname.Text = string.Format("卡号：{0}-轴号{1}-点位{2}-名称{3}", this.io.Params.CardIndex, this.io.Params.AxisIndex, this.io.Params.IOIndex, this.io.Params.MapName);
            }
        }

        /// <summary>
        /// Toggles by writing the negation of GetValue, so the value written depends on GetValue's
        /// raw == 0 reading. Input points and an uninitialized manager are ignored.
        /// </summary>
        private void led1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.io != null && this.mgr != null && this.io.Params.IOType == IOType.Output && this.mgr.IsInitialized)
            {
                this.io.Set(!this.io.GetValue());
            }
        }

        /// <summary>
        /// The timer is enabled during InitializeComponent and keeps ticking while the form is
        /// hidden; this check skips the hardware read in that case.
        /// </summary>
        private void tmrUpdateUI_Tick(object sender, EventArgs e)
        {
            if (this.Visible && this.io != null && this.mgr != null && this.mgr.IsInitialized)
            {
                this.led1.State = this.io.GetValue();
            }
        }
    }

    /// <summary>
    /// Addressing for one IO point. GPIOMap uses only IOIndex and IOType, and the other fields
    /// appear only in IOForm's caption. Every property is hidden from property grids.
    /// </summary>
    public class IOParams
    {
        private int cardIndex = 0;
        private int axisIndex = -2;
        private int ioIndex = -1;
        private string mapName = string.Empty;
        private IOType ioType = IOType.Input;

        [Browsable(false)]
        public int AxisIndex
        {
            get
            {
                return this.axisIndex;
            }
            set
            {
                this.axisIndex = value;
            }
        }

        [Browsable(false)]
        public int CardIndex
        {
            get
            {
                return this.cardIndex;
            }
            set
            {
                this.cardIndex = value;
            }
        }

        [Browsable(false)]
        public int IOIndex
        {
            get
            {
                return this.ioIndex;
            }
            set
            {
                this.ioIndex = value;
            }
        }

        [Browsable(false)]
        public IOType IOType
        {
            get
            {
                return this.ioType;
            }
            set
            {
                this.ioType = value;
            }
        }

        [Browsable(false)]
        public string MapName
        {
            get
            {
                return this.mapName;
            }
            set
            {
                this.mapName = value;
            }
        }
    }
}
