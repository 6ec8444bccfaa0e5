/*
 * Builds and owns the card's axis and IO objects from an XML file, and opens and closes the board.
 * Load reads counts from the root element's attributes and rebuilds Axes, InputIOs and OutputIOs
 * from scratch without touching the hardware. Open initializes the board once and marks the card
 * initialized, and Close releases the board only in that state.
 */
using System;
using System.IO;
using System.Xml;
using BelnoFen.Motion.Intf;
using BelnoFen.Structs;

namespace Motion.DMC
{
    public class DmcCard : ICard
    {
        int AxisInPutNumber = 0;
        int AxisNumber = 0;
        int AxisOutPutNumber = 0;
        int OutPutNumber = 0;
        int InPutNumber = 0;
        /// <summary>
        /// Starts at -1, but Load overwrites it, with 0 when the CardNo attribute is missing or not
        /// a number.
        /// </summary>
        int CardNo = -1;

        string FilePath = "";

        #region ICard成员

        public bool IsInitialized { get; set; }

        public AxisCollection Axes { get;
            set;
        } = new AxisCollection();

        public GPIOCollection InputIOs { get;
            set;
        } = new GPIOCollection();

        public GPIOCollection OutputIOs { get;
            set;
        } = new GPIOCollection();

        public void Close()
        {
            if (IsInitialized)
            {
                Dmc1380.d1000_board_close();
                
            }
            IsInitialized = false;
        }

        public void Load(string configFile)
        {
            // An empty or missing path marks the card uninitialized and throws, leaving the
            // current axes and IO lists untouched.
            if (configFile == "" || !File.Exists(configFile))
            {
                IsInitialized = false;
                throw new Exception(configFile + "文件不存在！");
            }
            //装入XML文档
            XmlDocument doc = new XmlDocument();
            doc.Load(configFile);
            XmlElement root = doc.DocumentElement;

            // A missing attribute reads as empty text, so TryParse stores 0; for example, no
            // AxisNumber attribute builds no axes.
            int.TryParse(root.GetAttribute("CardNo"), out CardNo);
            int.TryParse(root.GetAttribute("AxisInPutNumber"), out AxisInPutNumber);
            int.TryParse(root.GetAttribute("AxisNumber"), out AxisNumber);
            int.TryParse(root.GetAttribute("AxisOutPutNumber"), out AxisOutPutNumber);
            int.TryParse(root.GetAttribute("OutPutNumber"), out OutPutNumber);
            int.TryParse(root.GetAttribute("InPutNumber"), out InPutNumber);

            FilePath = root.GetAttribute("FilePath");


            foreach (IAxis axis in Axes.Axes)
            {
                // Each old axis's own IO lists are emptied before the collections are cleared, so
                // a reload starts from empty lists.
                axis.OutputIOs.Clear();
                axis.InputIOs.Clear();
            }
            Axes.Clear();
            InputIOs.Clear();
            OutputIOs.Clear();

            //add axes
            for (int i = 0; i < AxisNumber; i++)
            {
                DmcAxis axis = new DmcAxis();
                axis.CardNo = CardNo;
                axis.AxisNo = i;
                //input
                for (int j = 0; j < AxisInPutNumber; j++)
                {
                    DmcAxis axInput = new DmcAxis();
                    axInput.CardNo = CardNo;
                    axInput.AxisNo = i;
                    axis.InputIOs.Add(axInput);
                }
                //out
                for (int j = 0; j < AxisOutPutNumber; j++)
                {
                    DmcAxis axOut = new DmcAxis();
                    axOut.CardNo = CardNo;
                    axOut.AxisNo = i;
                    axis.OutputIOs.Add(axOut);
                }
                Axes.Add(axis);
            }

            //add io points
            for (int i = 0; i < InPutNumber; i++)
            {
                // IO points carry only the card number; the bit is chosen on each call through
                // bitNo.
                DmcGPIO io = new DmcGPIO();
                io.CardNo = CardNo;
                InputIOs.Add(io);
            }
            for (int i = 0; i < OutPutNumber; i++)
            {
                DmcGPIO outIo = new DmcGPIO();
                outIo.CardNo = CardNo;
                OutputIOs.Add(outIo);
            }

        }

        void LoadConfig()
        {
            if (IsInitialized)
            {
                if (FilePath != "" && File.Exists(FilePath))
                {
                   
                }
            }
        }
        public void Open()
        {
            if (!IsInitialized)
            {

                // A zero result from board init is treated as no card found. Once the card is
                // initialized, later Open calls skip init.
                if (Dmc1380.d1000_board_init() == 0)
                {
                    throw new Exception("未找到卡号为" + CardNo + "的DMC轴卡，初始化失败！");
                }
               IsInitialized = true;
            }
            LoadConfig();
        }
        #endregion
    }
}
