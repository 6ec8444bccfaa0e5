/*
 * Manages a motion-control setup: it reads an XML file of card, axis and IO entries, loads each
 * card's driver from an assembly, and hands out axis and IO wrappers and forms looked up by name.
 * Load fills the parameter collections and then calls LoadController, which closes and rebuilds
 * the live card objects. The Create and Get methods only search those collections, so they find
 * nothing until Load has run. Save writes the same three collections back in the format Load
 * reads.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;

using BelnoFen.Structs;
using BelnoFen.Motion.Intf;

namespace BelnoFen.Motion.Manage
{
    public class MotionSystemManager : IMotionSystem
    {
        /// <summary>
        /// Cached form instances; each getter builds its form once and then returns the same object
        /// on every later call.
        /// </summary>
        private SettingForm mngForm = null;
        private HomeOffsetForm homeOffsetForm = null;
        private LedShowForm ledForm = null;

        /// <summary>
        /// Set by Load, even when the file turns out not to exist, and used by SaveToCurrentFile.
        /// </summary>
        private string FilePath = "";

        /// <summary>
        /// Entries are kept in file order and names may repeat; every lookup by name returns the
        /// first entry that resolves to a loaded card.
        /// </summary>
        private List<AxisParams> axisParamsMaps = new List<AxisParams>();
        /// <summary>
        /// Holds the names callers have asked for through CreateAxisMap and CreateIOMap, not the
        /// names in the file, and is emptied at the start of each Load.
        /// </summary>
        private List<string> axisMapNameList = new List<string>();
        private List<string> inPutMapNameList = new List<string>();
        private List<string> outPutMapNameList = new List<string>();

        private List<IOParams> ioMaps = new List<IOParams>();

        /// <summary>
        /// Keyed by card index, and each key equals its entry's CardIndex because both Load and
        /// AddNewCard assign them together.
        /// </summary>
        private Dictionary<int, CardParams> cardParamsMaps = new Dictionary<int, CardParams>();
        /// <summary>
        /// Holds only cards whose module loaded; axis and IO entries pointing at any other card
        /// index are skipped by the Create methods.
        /// </summary>
        private Dictionary<int, CardMap> cardMaps = new Dictionary<int, CardMap>();


        #region 属性
        /// <summary>
        /// These properties return the live collections rather than copies, so edits made through
        /// them change what lookups find and what Save writes.
        /// </summary>
        public List<string> AxisMapNameList
        {
            get { return axisMapNameList; }
        }

        public List<string> InPutMapNameList
        {
            get { return inPutMapNameList; }
        }

        public List<string> OutPutMapNameList
        {
            get { return outPutMapNameList; }
        }

        public List<AxisParams> AxisParamsMaps
        {
            get { return axisParamsMaps; }
        }

        public List<IOParams> IoMaps
        {
            get { return ioMaps; }
        }

        public Dictionary<int, CardParams> CardParamsMaps
        {
            get { return cardParamsMaps; }
        }

        public Dictionary<int, CardMap> CardMaps
        {
            get { return cardMaps; }
        }
        #endregion 属性


        #region
        /// <summary>
        /// Static, so one value is shared by every manager instance and written to the file by
        /// whichever instance saves.
        /// </summary>
        private static double globalVelocityScale = 1;
        public static double GlobalVelocityScale
        {
            get { return globalVelocityScale; }
            set
            {
                // Clamps to the range 0.1 to 10: 0.05 becomes 0.1, 12 becomes 10 and 3 stays 3;
                // NaN fails both comparisons and becomes 0.1.
                globalVelocityScale = (value >= 0.1 ? (value <= 10 ? value : 10) : 0.1);
            }
        }
        #endregion 


        #region 实现IMotionSystem

        /// <summary>
        /// Appends a card entry one past the highest existing index: an empty map gets card 0, and
        /// keys 0, 1 and 3 give card 4. No driver is loaded for it until ReLoad or Load runs.
        /// </summary>
        internal void AddNewCard()
        {
            CardParams card = new CardParams();
            if (cardParamsMaps.Count <= 0)
            {
                card.CardIndex = 0;
                cardParamsMaps[0] = card;
            }
            else
            {
                //获取最大的控制卡编号
                int maxIndex = 0;
                foreach (int key in cardParamsMaps.Keys)
                {
                    if (key > maxIndex)
                    {
                        maxIndex = key;
                    }
                }

                card.CardIndex = maxIndex + 1;
                cardParamsMaps[maxIndex + 1] = card;
            }
        }

        /// <summary>
        /// Closes every loaded card; the CardMap objects stay in cardMaps until LoadController
        /// clears them.
        /// </summary>
        public void Close()
        {
            foreach (CardMap cardMap in cardMaps.Values)
            {
                cardMap.Close();
            }
        }

        /// <summary>
        /// Records the name even when no entry matches, so the name list can hold names that have
        /// no axis. An empty name returns null without being recorded.
        /// </summary>
        public AxisMap CreateAxisMap(string mapName)
        {
            if (mapName != "")
            {
                if (!AxisMapNameList.Contains(mapName))
                {
                    AxisMapNameList.Add(mapName);
                }

                foreach (AxisParams axisParams in AxisParamsMaps)
                {
                    if (mapName.Equals(axisParams.MapName) && cardMaps.ContainsKey(axisParams.CardIndex))
                    {
                        ICard tmpCard = cardMaps[axisParams.CardIndex].Card;
                        // An axis index past the card's axis count skips this entry and lets the
                        // search move on to the next entry with the same name.
                        if (tmpCard.Axes.Count > axisParams.AxisIndex)
                        {
                            return new AxisMap(tmpCard.Axes[axisParams.AxisIndex], axisParams);
                        }
                        
                    }
                }
                return null; 
            }
            return null;
        }
        
        /// <summary>
        /// Uses the same lookup as CreateIOMap and wraps the result in a form, but does not record
        /// the name in the input or output name list.
        /// </summary>
        public Form CreateIOForm(string mapName, IOType ioType)
        {
            foreach (IOParams ioParams in IoMaps)
            {
                if (mapName.Equals(ioParams.MapName) && ioType == ioParams.IOType && cardMaps.ContainsKey(ioParams.CardIndex))
                {
                    ICard tmpCard = cardMaps[ioParams.CardIndex].Card;
                    // An AxisIndex of -1 selects the card's own IO collections; any other value
                    // selects the IO collections of that axis on the card.
                    if (ioParams.AxisIndex == -1)
                    {
                        GPIOCollection ios = ioParams.IOType == IOType.Input ? tmpCard.InputIOs : tmpCard.OutputIOs;
                        // Some cards or axes may have no IO collection, so a null collection
                        // counts as no match, just like an IO index out of range.
                        if (ios != null && ios.Count > ioParams.IOIndex)
                        {
                            return new IOForm(new GPIOMap(ios[ioParams.IOIndex], ioParams), this);
                        }                        
                    }
                    else
                    {
                        if (tmpCard.Axes.Count > ioParams.AxisIndex)
                        {
                            GPIOCollection ios = ioParams.IOType == IOType.Input ? tmpCard.Axes[ioParams.AxisIndex].InputIOs : tmpCard.Axes[ioParams.AxisIndex].OutputIOs;
                            if (ios != null && ios.Count > ioParams.IOIndex)
                            {
                                return new IOForm(new GPIOMap(ios[ioParams.IOIndex], ioParams), this);
                            }

                        }
                    }
                }
            }
            return null;
        }
        
        public GPIOMap CreateIOMap(string mapName, IOType ioType)
        {
            if (mapName != "")
            {
                // Each name is recorded in the list for its own IO type, so the same name can
                // appear in both the input and the output list.
                if (ioType == IOType.Input && !InPutMapNameList.Contains(mapName))
                {
                    InPutMapNameList.Add(mapName);
                }
                if (ioType == IOType.Output && !OutPutMapNameList.Contains(mapName))
                {
                    OutPutMapNameList.Add(mapName);
                }

                foreach (IOParams ioParams in IoMaps)
                {
                    if (mapName.Equals(ioParams.MapName) && ioType == ioParams.IOType && cardMaps.ContainsKey(ioParams.CardIndex))
                    {
                        ICard tmpCard = cardMaps[ioParams.CardIndex].Card;
                        if (ioParams.AxisIndex == -1)
                        {
                            GPIOCollection ios= ioParams.IOType == IOType.Input ? tmpCard.InputIOs : tmpCard.OutputIOs ;
                            if (ios != null && ios.Count > ioParams.IOIndex)
                            {
                                return new GPIOMap(ios[ioParams.IOIndex], ioParams);
                            }
                        }
                        else
                        {
                            if (tmpCard.Axes.Count > ioParams.AxisIndex)
                            {
                                GPIOCollection ios= ioParams.IOType == IOType.Input ? tmpCard.Axes[ioParams.AxisIndex].InputIOs : tmpCard.Axes[ioParams.AxisIndex].OutputIOs;
                                if (ios != null && ios.Count > ioParams.IOIndex)
                                {
                                    return new GPIOMap(ios[ioParams.IOIndex], ioParams);
                                }
                            }
                        }
                    }
                }

                return null;
            }
            return null;
        }

        public Form CreateJogForm(string mapName)
        {
            // The form opens for the first axis with this name that resolves to a loaded card.
            foreach (AxisParams axisParams in AxisParamsMaps)
            {
                if (mapName.Equals(axisParams.MapName) && cardMaps.ContainsKey(axisParams.CardIndex))
                {
                    ICard tmpCard =  cardMaps[axisParams.CardIndex].Card;
                    if (tmpCard.Axes.Count > axisParams.AxisIndex)
                    {
                        // The form gets the manager itself so it can work with the rest of the
                        // configuration.
                        return new JogForm(new AxisMap(tmpCard.Axes[axisParams.AxisIndex], axisParams), this);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Removes the entry with the highest key and then rebuilds all card drivers, so the
        /// removed card's driver is closed together with the others.
        /// </summary>
        internal void DeleteLastCard()
        {
            if (cardParamsMaps.Count > 0)
            {
                //获取最大的控制卡编号
                int maxIndex = 0;
                foreach (int key in cardParamsMaps.Keys)
                {
                    if (key > maxIndex)
                    {
                        maxIndex = key;
                    }
                }
                cardParamsMaps.Remove(maxIndex);
                ReLoad();
            }
        }

        /// <summary>
        /// These checks test only the parameter entries, not whether the card is loaded, so they
        /// match entries whose driver failed to load.
        /// </summary>
        internal bool ExistsAxisMap(int cardIndex, int axisIndex)
        {
            return GetAxisMap(cardIndex, axisIndex) != null;
        }

        internal bool ExistsIOMap(int cardIndex, int axisIndex, int ioIndex, IOType ioType)
        {
            return GetIOMap(cardIndex, axisIndex, ioIndex, ioType) != null;
        }

        /// <summary>
        /// Returns the first entry for the card and axis pair, or null when there is none.
        /// </summary>
        internal AxisParams GetAxisMap(int cardIndex, int axisIndex)
        {
            foreach (AxisParams tmpAxisParams in axisParamsMaps)
            {
                if (tmpAxisParams.CardIndex == cardIndex && tmpAxisParams.AxisIndex == axisIndex)
                {
                    return tmpAxisParams;
                }
            }
            return null;
        }

        public Form GetHomeOffSetForm()
        {
            if (homeOffsetForm == null)
            {
                homeOffsetForm = new HomeOffsetForm(this);
            }
            return homeOffsetForm;
        }

        internal IOParams GetIOMap(int cardIndex, int axisIndex, int ioIndex, IOType ioType)
        {
            foreach (IOParams tmpIOParams in IoMaps)
            {
                if (tmpIOParams.CardIndex == cardIndex && tmpIOParams.AxisIndex == axisIndex && tmpIOParams.IOIndex == ioIndex && tmpIOParams.IOType == ioType)
                {
                    return tmpIOParams;
                }
            }
            return null;
        }
                
        /// <summary>
        /// The running flag is pushed onto the cached form on every call, not only when the form is
        /// first created.
        /// </summary>
        public Form GetLedShowForm(bool machineIsRunning)
        {
            if (ledForm == null)
            {
                ledForm = new LedShowForm(this);
            }
            ledForm.MachineIsRunning = machineIsRunning;
            return ledForm;
        }
        
        public Form GetManageForm()
        {
            if (mngForm == null)
            {
                mngForm = new SettingForm(this);
            }
            return mngForm;
        }

        /// <summary>
        /// Checks only the file entries, so a name can count as alive here while CreateAxisMap
        /// still returns null because its card is not loaded.
        /// </summary>
        internal bool IsAliveAxisName(string mapName)
        {
            if (mapName != "")
            {
                foreach (AxisParams axisParams in axisParamsMaps)
                {
                    if (axisParams.MapName == mapName)
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A name counts as alive only for its own IO type: an input entry does not make the same
        /// name alive as an output.
        /// </summary>
        internal bool IsAliveIOName(string mapName, IOType ioType)
        {
            if (mapName != "")
            {
                foreach (IOParams ioParams in IoMaps)
                {
                    if (ioParams.MapName == mapName && ioParams.IOType == ioType)
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                return false;
            }

        }

        public void Load(String file)
        {
            // The requested-name lists are emptied before the file check, so they are empty even
            // when the file is missing and Load throws.
            axisMapNameList.Clear();
            inPutMapNameList.Clear();
            outPutMapNameList.Clear();

            FilePath = file;

            if (!File.Exists(file))
            {
                //如果运动配置文件不存在则抛出异常
                throw new Exception(file + "文件不存在！");
            }

            else
            {
                // doc.Load runs before the collections are cleared, so a file that is not valid
                // XML throws and leaves the previous card, axis and IO entries in place.
                XmlDocument doc = new XmlDocument();
                doc.Load(file);

                axisParamsMaps.Clear();
                ioMaps.Clear();
                cardParamsMaps.Clear();
                
                XmlElement root = doc.DocumentElement;

                // TryParse gives 0 when the attribute is missing or not a number, and the setter's
                // clamp turns that into 0.1.
                double scale;
                double.TryParse(root.GetAttribute("GlobalVelocityScale"), out scale);
                GlobalVelocityScale = scale;

                // Children are read in any order, and elements with other names are ignored.
                foreach (XmlNode node in root.ChildNodes)
                {
                    if ("CardMap".Equals(node.Name))
                    {
                        XmlElement xe = node as XmlElement;
                        // CardIndex is parsed outside the try block, so a missing or non-numeric
                        // value throws out of Load.
                        int cardIndex = int.Parse(xe.GetAttribute("CardIndex"));
                        CardParams cardMap = new CardParams();
                        try
                        {
                            cardMap.CardIndex = cardIndex;
                            // GetAttribute returns an empty string for a missing attribute, and an
                            // empty ModuleFile makes LoadController skip the card.
                            cardMap.ModuleFile = xe.GetAttribute("ModuleFile");
                            cardMap.ModuleConfigFile = xe.GetAttribute("ModuleConfigFile");
                        }
                        catch
                        {

                        }
                        // A repeated CardIndex replaces the earlier entry, so only the last card
                        // element with that index is kept.
                        cardParamsMaps[cardIndex] = cardMap;
                     }
                    else if ("AxisMap".Equals(node.Name))
                    {
                        XmlElement xe = node as XmlElement;
                        AxisParams axisMap = new AxisParams();
                        // The first attribute that fails to parse stops the rest, but the entry is
                        // still added: fields already set keep their parsed values and the rest
                        // keep whatever the new object held.
                        try
                        {
                            axisMap.AxisIndex = int.Parse(xe.GetAttribute("AxisIndex"));
                            axisMap.MapName = xe.GetAttribute("MapName");
                            axisMap.CardIndex = int.Parse(xe.GetAttribute("CardIndex"));
                            axisMap.Scale = double.Parse(xe.GetAttribute("Scale"));
                            // Only the exact text "1" means reversed; "0", "true" or a missing
                            // attribute all give false.
                            axisMap.DirRvs= "1".Equals(xe.GetAttribute("DirRvs"));
                            axisMap.StartVel= double.Parse(xe.GetAttribute("StartVel"));
                            axisMap.MaxSpeed= double.Parse(xe.GetAttribute("MaxSpeed"));
                            axisMap.Vel= double.Parse(xe.GetAttribute("Vel"));
                            axisMap.Acc= double.Parse(xe.GetAttribute("Acc"));
                            axisMap.Dec= double.Parse(xe.GetAttribute("Dec"));
                            axisMap.JogScale= double.Parse(xe.GetAttribute("JogScale"));
                            // Any value other than exactly "CW" becomes CCW; Save writes the enum
                            // name, so a saved CW reads back as CW.
                            axisMap.HomeDir = "CW".Equals(xe.GetAttribute("HomeDir")) ? Direction.CW : Direction.CCW;
                            axisMap.HomeMode= int.Parse(xe.GetAttribute("HomeMode"));
                            axisMap.HomeScale= double.Parse(xe.GetAttribute("HomeScale"));
                            string tmpHomeOffset = xe.GetAttribute("HomeOffset");
                            // A missing HomeOffset attribute reads as 0 instead of failing the
                            // parse and stopping the try block.
                            axisMap.HomeOffset = double.Parse(tmpHomeOffset == "" ? "0" : tmpHomeOffset);
                        }
                        catch
                        {

                        }
                        axisParamsMaps.Add(axisMap);                      
                    }
                    else if ("IOMap".Equals(node.Name))
                    {
                        XmlElement xe = node as XmlElement;
                        // IO entries have no try block, so a missing or bad attribute, or an
                        // IOType name the enum lacks, throws out of Load.
                        IOParams ioMap = new IOParams
                        {
                            AxisIndex = int.Parse(xe.GetAttribute("AxisIndex")),
                            CardIndex = int.Parse(xe.GetAttribute("CardIndex")),
                            IOIndex = int.Parse(xe.GetAttribute("IOIndex")),
                            MapName = xe.GetAttribute("MapName"),
                            IOType = (IOType)Enum.Parse(typeof(IOType), xe.GetAttribute("IOType"))
                        };
                        ioMaps.Add(ioMap);
                    }
                }

                // Drivers are built only after every entry is read, so all cards load from the
                // finished card map.
                LoadController();
            }
        }

        private void LoadController()
        {
            // The cards are rebuilt from scratch. Existing CardMap objects are closed first, so
            // their drivers are released.
            Close();
            cardMaps.Clear();
            // Each card index maps to at most one CardMap; cards with an empty ModuleFile get
            // none.
            foreach (int cardIndex in cardParamsMaps.Keys)
            {
                CardParams cardParams = cardParamsMaps[cardIndex];
                if (cardParams.ModuleFile != "")
                {
                    // GetFullPath resolves a relative ModuleFile against the process's current
                    // directory, and LoadFile needs a full path.
                    var assembly = System.Reflection.Assembly.LoadFile(System.IO.Path.GetFullPath(cardParams.ModuleFile));
                    foreach (var t in assembly.GetTypes())
                    {
                        // Only public, concrete classes that implement ICard are created, and each
                        // needs a constructor that takes no arguments for CreateInstance.
                        if (t.IsClass && !t.IsAbstract && t.IsPublic && typeof(ICard).IsAssignableFrom(t))
                        {
                            var card = Activator.CreateInstance(t) as ICard;
                            if (card != null)
                            {
                                CardMap cardMap = new CardMap(card, cardParams);
                                // The CardMap is loaded before it is stored, so a Load that throws
                                // leaves no entry for this card.
                                cardMap.Load();
                                cardMaps[cardIndex] = cardMap;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens each card loaded by the last LoadController; cards added since then have no
        /// CardMap and are not opened.
        /// </summary>
        public void Open()
        {
            foreach (CardMap map in cardMaps.Values)
            {
                map.Open();
            }
        }

        /// <summary>
        /// Rebuilds the drivers from the current card entries without reading the file again, so
        /// in-memory changes take effect.
        /// </summary>
        public void ReLoad()
        {
            LoadController();
        }

        public void Save(String file)
        {
            if (!File.Exists(file))
            {
                // The empty file is created and its handle released before the document is
                // written.
                File.Create(file).Dispose();
            }

            XmlDocument doc = new XmlDocument();
            // The document is built from scratch, so anything in the old file besides these three
            // kinds of element is not kept.
            doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><MotionManage></MotionManage>");
            XmlElement root = doc.DocumentElement;

            // Numbers are written with ToString and read back with Parse, and both use the current
            // culture; the read-back values depend on that culture.
            root.SetAttribute("GlobalVelocityScale", globalVelocityScale.ToString());

            foreach (int cardIndex in cardParamsMaps.Keys)
            {
                XmlElement xe = doc.CreateElement("CardMap");
                CardParams cardMap = cardParamsMaps[cardIndex];
                xe.SetAttribute("CardIndex", cardMap.CardIndex.ToString());
                xe.SetAttribute("ModuleFile", cardMap.ModuleFile);
                xe.SetAttribute("ModuleConfigFile", cardMap.ModuleConfigFile);
                root.AppendChild(xe);
            }
            foreach (AxisParams axisParams in AxisParamsMaps)
            {
                XmlElement xe = doc.CreateElement("AxisMap");
                xe.SetAttribute("CardIndex", axisParams.CardIndex.ToString());
                xe.SetAttribute("AxisIndex", axisParams.AxisIndex.ToString());
                xe.SetAttribute("MapName", axisParams.MapName);
                xe.SetAttribute("Scale", axisParams.Scale.ToString());
                xe.SetAttribute("DirRvs", axisParams.DirRvs ? "1" : "0");
                xe.SetAttribute("StartVel", axisParams.StartVel.ToString());
                xe.SetAttribute("MaxSpeed", axisParams.MaxSpeed.ToString());
                xe.SetAttribute("Vel", axisParams.Vel.ToString());
                xe.SetAttribute("Acc", axisParams.Acc.ToString());
                xe.SetAttribute("Dec", axisParams.Dec.ToString());
                xe.SetAttribute("JogScale", axisParams.JogScale.ToString());
                // This writes the enum name, which Load compares against "CW".
                xe.SetAttribute("HomeDir", axisParams.HomeDir.ToString());
                xe.SetAttribute("HomeMode", axisParams.HomeMode.ToString());
                xe.SetAttribute("HomeScale", axisParams.HomeScale.ToString());
                xe.SetAttribute("HomeOffset", axisParams.HomeOffset.ToString());
                root.AppendChild(xe);
            }

            foreach (IOParams ioParams in IoMaps)
            {
                XmlElement xe = doc.CreateElement("IOMap");
                xe.SetAttribute("CardIndex", ioParams.CardIndex.ToString());
                xe.SetAttribute("AxisIndex", ioParams.AxisIndex.ToString());
                xe.SetAttribute("IOIndex", ioParams.IOIndex.ToString());
                xe.SetAttribute("MapName", ioParams.MapName);
                // The enum name is written, which is the form Enum.Parse in Load expects.
                xe.SetAttribute("IOType", ioParams.IOType.ToString());
                root.AppendChild(xe);
            }

            doc.Save(file);
        }
        
        public void SaveToCurrentFile()
        {
            // Does nothing until Load has set a path.
            if (FilePath != "")
            {
                Save(FilePath);
            }
        }

        #endregion 实现IMotionSystem

        #region 属性
        /// <summary>
        /// False when no card driver is loaded; otherwise true only when every loaded CardMap
        /// reports itself initialized.
        /// </summary>
        public bool IsInitialized
        {
            get 
            {
                if(cardMaps.Count == 0)
                {
                    return false;
                }

                bool isInitialized = true;
                foreach (var cardMap in cardMaps.Values)
                {
                    isInitialized &= cardMap.IsInitialized;
                }
                return isInitialized;
            }
        }
        #endregion 属性
    }
}
