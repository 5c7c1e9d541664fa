/*
 * Runs an editor for a network diagram: device, router and root nodes drawn as icons with labels
 * and connecting lines, all held in the GScenario GNetwork. A scan searches the local interface
 * whose address matches the host address, asks each matching device for its wireless state over
 * HTTP, and adds one router node per new SSID plus a device node linked to it. The mouse handlers
 * share the press position, press time and drag index to move nodes or snap line ends, and every
 * repaint redraws all nodes from GNetwork. Export writes the first Obj.Total nodes and a
 * Background path element to XML, and import appends nodes from such a file and reloads its
 * background, keeping the last folder in the per-user registry.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Advantech.Adam;
using Advantech.Common;
using Advantech.Graph;

using System.Net;
using System.Threading;

namespace WISEStudio
{
    public partial class FormMonitorEditMode : Form
    {
        /// <summary>
        /// Labels are drawn this many pixels right of and below a node's bottom-left corner (see
        /// AddText with UseOffset true).
        /// </summary>
        public static int XTextPixelOffset = 5;
        public static int YTextPixelOffset = 5;
        /// <summary>
        /// Static defaults for node size; the constructor replaces them with the image list's size,
        /// and since they are static every open instance uses the size set last.
        /// </summary>
        public static int ImageWidth = 40;
        public static int ImageHeight = 60;
        /// <summary>
        /// Target of the JSON answer from a device's wlan_value request; JavaScriptSerializer fills
        /// the properties whose names match the JSON keys.
        /// </summary>
        public class WISEwlanvalue
        {
            public int Rssi { get; set; }
            public string IWId { get; set; }
            public string AMac { get; set; }
            public string ISSID { get; set; }
        }
        public enum SearchType
        {
            UDPSearch = 1,
            RemoteSearch = 2,
            DiagAnywhereSearch = 3
        }

        /// <summary>
        /// Node capacity handed to GNetwork.SetTotalObj in the constructor.
        /// </summary>
        const int Nmax = 255;
        /// <summary>
        /// Milliseconds the button must be held before a release counts as a drag (checked in
        /// PanelTopology_MouseUp).
        /// </summary>
        int DragTimeMin = 100;

        public GScenario GNetwork = new GScenario();

        /// <summary>
        /// Index into GNetwork.GObjects of the node under the mouse; set on press, on hover and on
        /// double-click, and read on release.
        /// </summary>
        int CurrObjDragIndx = 0;
        /// <summary>
        /// Press position, overwritten by hover while no drag is in progress.
        /// </summary>
        int Xdown = 0;
        int Ydown = 0;
        /// <summary>
        /// Press time; a double-click sets it to DateTime.MaxValue so the release that follows
        /// gives a negative span and does not move anything.
        /// </summary>
        DateTime Tdown;
        bool Dragging = false;

        internal const int ADAMTCP_BUFSIZE = 1200;
        internal const int ADAMCONFIG_PORT = 5048;

        private ArrayList adamList;
        private ArrayList adamNetList;
        /// <summary>
        /// Only the local interface whose address equals this string is searched for devices.
        /// </summary>
        string HostIPAddr;

        int DefaultPort = 80;
        /// <summary>
        /// Number of wlan_value attempts per device, with a 50 ms pause after each failure.
        /// </summary>
        int RESTful_Retry = 2;
        /// <summary>
        /// Used as both the connect and the read/write timeout of each HTTP request, in
        /// milliseconds.
        /// </summary>
        int HTTPTimeout = 1000;

        /// <summary>
        /// Name of the root node; routers are created with this as their root so lines run from
        /// them to it.
        /// </summary>
        string root = "PC050416";
        /// <summary>
        /// Credentials sent with each wlan_value request and copied into every node AddGObject
        /// creates; the login dialog can replace them during a scan.
        /// </summary>
        string account = "root";
        string password = "00000000";
        /// <summary>
        /// Path of the current background image; written to exported XML and set again on import.
        /// </summary>
        string ImgPath = "";
        CommonControl Common = new CommonControl();

        public FormMonitorEditMode(System.Net.IPAddress HostIP)
        {
            ModernUISample.metro.MetroUI.Style.DarkStyle = true;
            HostIPAddr = HostIP.ToString();
            // The image sizes below are read after InitializeComponent, because ObjImageList
            // exists only from then on.
            InitializeComponent();

            GNetwork.Clear();
            // Resets the scenario with Nmax slots and Obj.Total zero; import and export rely on
            // Obj.Total to count the nodes in use.
            GNetwork.SetTotalObj(Nmax, 0, 0);
            Obj.Total = 0;
            adamList = new ArrayList();
            adamNetList = new ArrayList();
            ImageHeight = ObjImageList.ImageSize.Height;
            ImageWidth = ObjImageList.ImageSize.Width;
        }

        private void ScanBtn_Click(object sender, EventArgs e)
        {
            // Starts a fresh diagram: the list and scenario are emptied and the current index
            // reset before a new scan lays out nodes.
            adamList.Clear();
            GNetwork.Clear();
            GScenario.CurrObjIndx = 0;
            StartTopology();
        }

        /// <summary>
        /// Ensures the root node exists, then for each matching device found on the host's
        /// interface adds a router per new SSID and a device node. Layout: root at (280,200), the
        /// n-th new router at (400, 200+120n), and the device at list position k at (280+60(k+1),
        /// 320), so k=2 lands at (460,320).
        /// </summary>
        private void StartTopology()
        {
            int devicesFound = 0;
            bool Added = false;
            int routersAdded = 0;
            int startX = 280;
            int startY = 200;
            bool useForAll = false;
            AdamInformation Adam = new AdamInformation();
            WISEwlanvalue value = new WISEwlanvalue();

            // The root and routers are looked up by name with flag 1, devices by MAC with flag 0,
            // so a second scan does not add duplicates.
            if (!GNetwork.FindGObjectExistByMacOrName(root, 1))
            {
                AddGObject(startX, startY,
                        "Root", null, root
                        , null, null, null, null);
            }

            string[] local;
            if (AdamSocket.GetLocalNetwork(out local))
            {
                foreach (var ip in local)
                {
                    // Other local interfaces are skipped; only the one equal to the address passed
                    // to the constructor is searched.
                    if (ip == HostIPAddr)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        ArrayList AdamSearchList;
                        AdamSocket.GetAdamDeviceList(1000, ip, out AdamSearchList);

                        if (AdamSearchList.Count > 0)
                        {
                            for (int k = 0; k < AdamSearchList.Count; k++)
                            {
                                Adam = (AdamInformation)AdamSearchList[k];
                                // Only entries whose first device ID byte is one of these three
                                // values are placed; others are ignored and do not count in
                                // devicesFound.
                                if (Adam.DeviceID[0] == 0x6A || Adam.DeviceID[0] == 0x6B || Adam.DeviceID[0] == 0x6C)
                                {
                                    String MAC, IPStr, ISSID, Model;
                                    long moduleType;
                                    string device;
                                    bool NoWlanRoot;
                                    // The login dialog appears only for the first placed device;
                                    // if it is cancelled, the current account and password stay in
                                    // use and useForAll stays false.
                                    if (devicesFound == 0)
                                    {
                                        FormMonitorLoginCheck Dlg = new FormMonitorLoginCheck();
                                        if (Dlg.ShowDialog() == DialogResult.OK)
                                        {
                                            account = Dlg.UsrValue;
                                            password = Dlg.PwdValue;
                                            useForAll = Dlg.Use;
                                        }
                                    }

                                    // BitConverter formats the MAC bytes as dash-separated hex
                                    // pairs; this string is the key used to detect a device
                                    // already present.
                                    MAC = BitConverter.ToString(Adam.Mac);

                                    IPStr = String.Format("{0}.{1}.{2}.{3}", Adam.IP[0], Adam.IP[1], Adam.IP[2], Adam.IP[3]);
                                    String GateWayStr = String.Format("{0}.{1}.{2}.{3}", Adam.Gateway[0], Adam.Gateway[1], Adam.Gateway[2], Adam.Gateway[3]);
                                    String SubnetStr = String.Format("{0}.{1}.{2}.{3}", Adam.Subnet[0], Adam.Subnet[1], Adam.Subnet[2], Adam.Subnet[3]);

                                    // First byte as a character, then hex fields: bytes 0x41,
                                    // 0x01, 0x05, 0x02 give "A1.05 B02".
                                    String FW_VerStr = ((char)Adam.FwVer[0]).ToString() + String.Format("{0:X}.{1:X2} B{2:X2}", Adam.FwVer[1], Adam.FwVer[2], Adam.FwVer[3]);
                                    {
                                        // Combines the two ID bytes as high and low byte: {0x6A,
                                        // 0x01} gives 106*256+1 = 27137, which is then mapped to a
                                        // model string.
                                        moduleType = Convert.ToInt32(Adam.DeviceID[0].ToString(), 10) * (long)Math.Pow(2, 8) + Convert.ToInt32(Adam.DeviceID[1].ToString(), 10);
                                        Console.WriteLine(moduleType.ToString());
                                        device = Common.GetWise4000ModuleString((CommonControl.Wise4000Type)moduleType);
                                        NoWlanRoot = true;
                                        // The device's wireless info is tried up to RESTful_Retry
                                        // times; on success a router node for its SSID is added
                                        // unless one with that name exists, and the loop stops.
                                        for (int i = 0; i < RESTful_Retry; i++)
                                        {
                                            if (QueryWlan(IPStr, ref value))
                                            {
                                                if (!GNetwork.FindGObjectExistByMacOrName(value.ISSID, 1) && value.ISSID != null)
                                                {
                                                    // Routers stack downward in a column 120 pixels
                                                    // right of the root, one row per router added in
                                                    // this scan.
                                                    AddGObject(startX + 120, startY + 120 * routersAdded,
                                                        "Router", null, value.ISSID
                                                        , null, null, root, null);
                                                    Added = true;
                                                    routersAdded++;
                                                }
                                                NoWlanRoot = false;
                                                break;
                                            }
                                            else
                                            {
                                                Thread.Sleep(50);
                                            }
                                        }
                                        // With a WLAN answer the device's root is the SSID, so
                                        // DrawObj links it to that router; without one the root is
                                        // null and no line is drawn.
                                        if (!NoWlanRoot)
                                        {
                                            if (!GNetwork.FindGObjectExistByMacOrName(MAC, 0))
                                            {
                                                // Devices share one row 120 pixels below the root,
                                                // spaced 60 pixels by their index in the search
                                                // list.
                                                AddGObject(startX + 60 * (k + 1), startY + 120,
                                                    GetSeries(device), device, Adam.DeviceName
                                                    , IPStr, MAC, value.ISSID, FW_VerStr);
                                                Added = true;
                                            }
                                        }
                                        else
                                        {
                                            if (!GNetwork.FindGObjectExistByMacOrName(MAC, 0))
                                            {
                                                AddGObject(startX + 60 * (k + 1), startY + 120,
                                                    GetSeries(device), device, Adam.DeviceName
                                                    , IPStr, MAC, null, FW_VerStr);
                                                Added = true;
                                            }
                                        }
                                        Console.WriteLine(Adam.DeviceName);
                                        // Unless the dialog's "use for all" choice was set, the
                                        // credentials are cleared after the first device, so later
                                        // devices are queried and stored with empty ones.
                                        if (!useForAll && devicesFound == 0)
                                        {
                                            account = string.Empty;
                                            password = string.Empty;
                                        }

                                        devicesFound++;
                                    }
                                }
                            }
                        }
                    }
                }
                Console.WriteLine("Search End");
            }
            // Nodes are drawn only if the scan added something; Invalidate(true) then repaints the
            // form and its child controls.
            if (Added)
            {
                ReDrawAll();
                Console.WriteLine("ReDraw");
            }
            Cursor.Current = Cursors.Default;
            Invalidate(true);
        }

        /// <summary>
        /// Maps a model string to an image series by substring, testing 42, 44, 46 and then 40;
        /// "WISE-4012" gives "WISE-4000", and a string matching none also gives "WISE-4000".
        /// </summary>
        private string GetSeries(string ID)
        {
            if (ID.IndexOf("WISE-42") >= 0)
            {
                return "WISE-4200";
            }
            else if (ID.IndexOf("WISE-44") >= 0)
            {
                return "WISE-4400";
            }
            else if (ID.IndexOf("WISE-46") >= 0)
            {
                return "WISE-4600";
            }
            else if (ID.IndexOf("WISE-40") >= 0)
            {
                return "WISE-4000";
            }
            else
            {
                return "WISE-4000";
            }
        }

        /// <summary>
        /// add graph object
        /// </summary>
        public void AddGObject(int x1, int y1, string ObjType,
          string ObjModel, string ObjName, string IPAddr, string MAC, string AP,
          string FWVer)
        {
            Graphics g = PanelTopology.CreateGraphics();
            GObject CurrObject = new GObject();

            Rectangle currRect = new Rectangle();
            Pen curPen = new Pen(Color.Blue);
            Image curImg = FindGObjectTypeImage(ObjType);

            currRect.X = x1;
            currRect.Y = y1;
            currRect.Height = ImageHeight;
            currRect.Width = ImageWidth;

            CurrObject.x1 = x1;
            CurrObject.y1 = y1;
            CurrObject.x2 = x1 + currRect.Width;
            CurrObject.y2 = y1 + currRect.Height;
            CurrObject.Name = ObjName;
            CurrObject.Model = ObjModel;
            // Series holds the type ("Root", "Router" or a series string) that
            // FindGObjectTypeImage uses to choose the icon.
            CurrObject.Series = ObjType;

            CurrObject.IPAddress = IPAddr;
            CurrObject.MAC = MAC;
            CurrObject.root = AP;
            CurrObject.FWVer = FWVer;

            CurrObject.UserName = account;
            CurrObject.Password = password;

            GNetwork.AddGObject(ref CurrObject);
        }

        /// <summary>
        /// Returns the image list entry for a type name, matching the key order set in the
        /// designer; an unknown type gives null.
        /// </summary>
        private Image FindGObjectTypeImage(string ObjType)
        {
            Image img = null;

            switch (ObjType)
            {
                case "WISE-4000":
                    img = ObjImageList.Images[0];
                    break;
                case "WISE-4200":
                    img = ObjImageList.Images[1];
                    break;
                case "WISE-4400":
                    img = ObjImageList.Images[2];
                    break;
                case "WISE-4600":
                    img = ObjImageList.Images[3];
                    break;
                case "Root":
                    img = ObjImageList.Images[4];
                    break;
                case "Router":
                    img = ObjImageList.Images[5];
                    break;
                default:
                    break;
            }

            return img;
        }

        /// <summary>
        /// add graph text
        /// </summary>
        private void AddText(Int32 Xbase, Int32 Ybase, string Msg, bool UseOffset)
        {
            Graphics g = PanelTopology.CreateGraphics();
            Font myFont = new Font("Roboto", 9.25F);

            Int32 xx = 0;
            Int32 yy = 0;
            if (UseOffset)
            {
                xx = Xbase + XTextPixelOffset;
                yy = Ybase + YTextPixelOffset;
            }
            else
            {
                xx = Xbase;
                yy = Ybase;
            }
            g.DrawString(Msg, myFont, Brushes.Black, xx, yy);
            myFont.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Draws indices 0 up to the count GetTotalExistNode returns; Paint calls it, so each
        /// Refresh repaints every node.
        /// </summary>
        private void ReDrawAll()
        {
            for (int i = 0; i < GNetwork.GetTotalExistNode(); i++)
            {
                DrawObj(i);
            }
        }

        /// <summary>
        /// Draws one node's icon at its top-left corner, its label under it, and a blue line to the
        /// node whose name equals its root field, if that node is found.
        /// </summary>
        private void DrawObj(int index)
        {
            Graphics g = PanelTopology.CreateGraphics();
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            GObject RootObject = new GObject();

            Rectangle currRect = new Rectangle();
            Pen curPen = new Pen(Color.Blue);

            currRect.X = GNetwork.GObjects[index].x1;
            currRect.Y = GNetwork.GObjects[index].y1;
            currRect.Width = ObjImageList.ImageSize.Width;
            currRect.Height = ObjImageList.ImageSize.Height;

            String ObjMessage;
            Image img = FindGObjectTypeImage(GNetwork.GObjects[index].Series);
            g.DrawImage(img, currRect);

            // Label is "Name(IPAddress)" when an address is set, otherwise just the name, as for
            // the root and routers.
            if ((GNetwork.GObjects[index].IPAddress != null) && GNetwork.GObjects[index].IPAddress.Length > 0)
                ObjMessage = String.Format(GNetwork.GObjects[index].Name + "(" + GNetwork.GObjects[index].IPAddress + ")");
            else
                ObjMessage = GNetwork.GObjects[index].Name;
            // Label sits under the icon, at its left edge plus the text offset.
            AddText(GNetwork.GObjects[index].x1, GNetwork.GObjects[index].y2, ObjMessage, true);

            // Line end points come from FindGObjectPosX and FindGObjectPosY, each given the two
            // nodes in both orders, one call pair per end.
            if ((GNetwork.GObjects[index].root != null) && GNetwork.GObjects[index].root.Length > 0 &&
                GNetwork.FindGObjectByName(GNetwork.GObjects[index].root, ref RootObject))
                g.DrawLine(curPen, GNetwork.FindGObjectPosX(GNetwork.GObjects[index], RootObject)
                                 , GNetwork.FindGObjectPosY(GNetwork.GObjects[index], RootObject)
                                 , GNetwork.FindGObjectPosX(RootObject, GNetwork.GObjects[index])
                                 , GNetwork.FindGObjectPosY(RootObject, GNetwork.GObjects[index]));
            curPen.Dispose();
            g.Dispose();

        }

        /// <summary>
        /// Opens the node dialog in mode 0 with no node selected; the panel is repainted only when
        /// it returns OK.
        /// </summary>
        private void AddObjBtn_Click(object sender, EventArgs e)
        {
            FormMonitortObjInfo Dlg = new FormMonitortObjInfo(GNetwork, null, this, 0);
            Dlg.ShowDialog();
            if (Dlg.DialogResult == DialogResult.Cancel)
            {
                Console.WriteLine("Cancel");
                return;
            }
            else if (Dlg.DialogResult == DialogResult.OK)
            {
                Console.WriteLine("OK");
                this.Refresh();
            }
            else
                return;
        }

        /// <summary>
        /// Records where and when the button went down; if a node is hit, a drag begins on it and
        /// the hand cursor is shown.
        /// </summary>
        private void PanelTopology_MouseDown(object sender, MouseEventArgs e)
        {
            Xdown = e.X;
            Ydown = e.Y;

            Tdown = System.DateTime.Now;

            GObject obj = new GObject();
            int ObjIndx = GNetwork.FindContainerObject(Xdown, Ydown, ref obj, false);
            if (ObjIndx > -1) {
                Dragging = true;
                System.Windows.Forms.Cursor.Current = Cursors.Hand;
                CurrObjDragIndx = ObjIndx;
            }
        }

        /// <summary>
        /// On release after a held drag, a node whose Model is "Line" dropped over another node has
        /// its nearer end snapped to that node's centre and linked to it by name. Any other node is
        /// moved so its top-left is the release point with size unchanged: (340,320)-(380,380)
        /// released at (500,200) becomes (500,200)-(540,260), and lines linked to it are adjusted.
        /// </summary>
        private void PanelTopology_MouseUp(object sender, MouseEventArgs e)
        {
            int objW = 0;
            int objH = 0;
            GObject CandidateLinked = new GObject();
            GObject Selected = GNetwork.GObjects[CurrObjDragIndx];
            double DistEnd2 = 0;
            TimeSpan span = System.DateTime.Now.Subtract(Tdown);

            // A release sooner than DragTimeMin after the press, or after a double-click that set
            // Tdown to MaxValue, counts as a click and moves nothing.
            if (Dragging && (span.TotalMilliseconds > DragTimeMin))
            {
                if (GNetwork.GObjects[CurrObjDragIndx].Model == "Line" && GNetwork.FindContainerObject(e.X, e.Y, ref CandidateLinked, true) > -1)
                {
                    Double DistEnd1 = GScenario.distance(Xdown, Ydown, Selected.x1, Selected.y1);
                    DistEnd2 = GScenario.distance(Xdown, Ydown, Selected.x2, Selected.y2);

                    // The end nearer to the press point is the one moved; on a tie the first end
                    // is used.
                    if (DistEnd1 <= DistEnd2)
                    {
                        Selected.x1 = (CandidateLinked.x1 + CandidateLinked.x2) / 2;
                        Selected.y1 = (CandidateLinked.y1 + CandidateLinked.y2) / 2;
                        Selected.Lnk1 = CandidateLinked.Name;
                    }
                    else
                    {
                        Selected.x2 = (CandidateLinked.x1 + CandidateLinked.x2) / 2;
                        Selected.y2 = (CandidateLinked.y1 + CandidateLinked.y2) / 2;
                        Selected.Lnk2 = CandidateLinked.Name;
                    }
                }
                else
                {
                    objW = Selected.x2 - Selected.x1; //get Width
                    objH = Selected.y2 - Selected.y1; //get Height
                    Selected.x1 = e.X;
                    Selected.y1 = e.Y;
                    Selected.x2 = e.X + objW;
                    Selected.y2 = e.Y + objH;
                    GNetwork.AdjustLinkedTo(Selected.Name);
                }
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                this.Refresh();
            }
            // Reset in every case so the next press starts a new drag.
            Dragging = false;
        }

        private void PanelTopology_MouseMove(object sender, MouseEventArgs e)
        {
            // While a drag lasts, Xdown and Ydown keep the press position, so the object found
            // below stays the one dragged.
            if (!Dragging)
            {
                Xdown = e.X;
                Ydown = e.Y;
            }

            GObject obj = new GObject();
            // Hover hit test; it also updates CurrObjDragIndx, which the next release reads.
            int ObjIndx = GNetwork.FindContainerObject(Xdown, Ydown, ref obj, false);
            if (ObjIndx > -1) {
                System.Windows.Forms.Cursor.Current = Cursors.Hand;
                CurrObjDragIndx = ObjIndx;
            }
            else {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                obj = null;
            }
        }

        private void PanelTopology_Paint(object sender, PaintEventArgs e)
        {
            ReDrawAll();
        }

        /// <summary>
        /// Appends nodes from a chosen XML file after the Obj.Total already present: with 3 nodes
        /// and 4 in the file, they go to indices 3 to 6 and Obj.Total becomes 7. Then the
        /// background path is read from the file and loaded, and the folder is remembered.
        /// </summary>
        private void OpenXmlBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            GScenario newScenario = new GScenario();

            string Path = "c:\\";
            // The out parameter is always assigned, so when nothing is stored the initial
            // directory becomes an empty string.
            GetxmlFileInitialPath(out Path);
            openFileDialog1.InitialDirectory = Path;
            openFileDialog1.Filter = "xml files (*.xml)|*.xml";
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;

            try
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The serializer type is that of GNetwork.GObjects, which matches what
                    // SaveXmlBtn_Click writes.
                    var serializer = new System.Xml.Serialization.XmlSerializer(this.GNetwork.GObjects.GetType());
                    var stream = File.Open(openFileDialog1.FileName, FileMode.Open);

                    newScenario.GObjects = (GObject[])serializer.Deserialize(stream);

                    for (int i = 0; i < newScenario.GObjects.Length; i++) {
                        GNetwork.GObjects[i + Obj.Total] = newScenario.GObjects[i];
                    }
                    stream.Close();
                    Obj.Total += newScenario.GObjects.Length;
                    // Nodes are merged and repainted before the background is read, so a file
                    // without a usable Background element still adds its nodes; the exception is
                    // only logged and the folder is not saved.
                    this.Refresh();

                    System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                    // With no resolver set, loading the document fetches no external entities or
                    // DTDs.
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(openFileDialog1.FileName);
                    System.Xml.XmlNodeList backgroundNodes = xmldoc.GetElementsByTagName("Background");
                    // Export stores XCData text as InnerText, so the markup is escaped and
                    // InnerXml holds "&lt;![CDATA[path]]&gt;"; removing both markers leaves the
                    // path.
                    string background = backgroundNodes[0].InnerXml.Replace("&lt;![CDATA[", "").Replace("]]&gt;", "");
                    PanelTopology.BackgroundImage = Image.FromFile(background);
                    // ImageLayout.None draws the image at the panel's top-left at its own size, so
                    // node coordinates match the picture.
                    PanelTopology.BackgroundImageLayout = ImageLayout.None;
                    ImgPath = background;

                    FileInfo file = new FileInfo(openFileDialog1.FileName);
                    SetxmlFileInitialPath(file.DirectoryName);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Exports the first Obj.Total nodes as an XML array, adds a Background element holding the
        /// image path in CDATA, and writes the file; success and failure are both reported in a
        /// message box.
        /// </summary>
        private void SaveXmlBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            GScenario newScenario = new GScenario();

            if (PanelTopology.BackgroundImage != null)
                Convert.ToBase64String(imageToByteArray(PanelTopology.BackgroundImage));

            // Sizes the new scenario for exactly the nodes in use, so only indices 0 to
            // Obj.Total-1 are copied.
            newScenario.SetTotalObj(Obj.Total, Obj.ShowX, Obj.ShowY);

            string Path = "c:\\";
            GetxmlFileInitialPath(out Path);
            saveFileDialog1.InitialDirectory = Path;
            saveFileDialog1.Filter = "xml files (*.xml)|*.xml";
            saveFileDialog1.FilterIndex = 2;
            saveFileDialog1.RestoreDirectory = true;

            try
            {
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    var serializer = new System.Xml.Serialization.XmlSerializer(this.GNetwork.GObjects.GetType());
                    var stream = File.Open(saveFileDialog1.FileName, FileMode.Create);

                    for (int i = 0; i < Obj.Total; i++)
                    {
                        newScenario.GObjects[i] = GNetwork.GObjects[i];
                    }

                    MemoryStream memoryStream = new MemoryStream();
                    // Serialized to memory first so the result can be loaded as an XmlDocument and
                    // extended before it reaches the file.
                    serializer.Serialize(memoryStream, newScenario.GObjects);

                    System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    xmldoc.Load(memoryStream);

                    System.Xml.Linq.XCData data = new System.Xml.Linq.XCData(ImgPath);
                    System.Xml.XmlNode backgroundNode = xmldoc.CreateNode(System.Xml.XmlNodeType.Element, "Background", null);
                    // Assigning InnerText escapes the CDATA text, which is why OpenXmlBtn_Click
                    // strips the escaped markers; with no background chosen the path is empty and
                    // import fails when loading the image.
                    backgroundNode.InnerText = data.ToString();
                    xmldoc.DocumentElement.AppendChild(backgroundNode);

                    xmldoc.Save(stream);
                    stream.Close();

                    FileInfo file = new FileInfo(saveFileDialog1.FileName);

                    SetxmlFileInitialPath(file.DirectoryName);

                    MsgBox Msg = new MsgBox("Download Xml File Success", "Please check the xml file in ViewMode", BtnType.BtnOk, this);
                    Msg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MsgBox Msg = new MsgBox("Download Xml File Fail", "Please try again", BtnType.BtnOk, this);
                Msg.ShowDialog();
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Encodes the image as GIF into memory and returns the bytes.
        /// </summary>
        public byte[] imageToByteArray(Image imageIn)
        {
            using (var ms = new MemoryStream())
            {
                imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reads the last XML folder from a value under the current user's registry key; returns
        /// false, with an empty path, if the key or value is missing or empty.
        /// </summary>
        private bool GetxmlFileInitialPath(out string szPath)
        {
            string GENERIC_KEY = @"Software\Advantech\WISE Studio";

            szPath = "";

            Microsoft.Win32.RegistryKey rkMode = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(GENERIC_KEY, false);
            if (rkMode != null)
            {
                szPath = (string)rkMode.GetValue("xmlFileInitialPath", "");
            }
            if (szPath.Length == 0) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the folder to the same registry value, creating the key when it does not exist
        /// yet; returns false only if the key still cannot be opened.
        /// </summary>
        private bool SetxmlFileInitialPath(string szPath)
        {
            string GENERIC_KEY = @"Software\Advantech\WISE Studio";

            Microsoft.Win32.RegistryKey rkMode = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(GENERIC_KEY, true);
            if (rkMode != null)
            {
                rkMode.SetValue("xmlFileInitialPath", szPath);
                return true;
            }

            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(GENERIC_KEY);
            rkMode = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(GENERIC_KEY, true);
            if (rkMode != null)
            {
                rkMode.SetValue("xmlFileInitialPath", szPath);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Double-click on a node opens the node dialog in mode 1 for that node and repaints on OK;
        /// Tdown is set so the release that follows is not taken as a drag.
        /// </summary>
        private void PanelTopology_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Xdown = e.X;
            Ydown = e.Y;

            Tdown = System.DateTime.MaxValue;

            GObject obj = new GObject();
            int ObjIndx = GNetwork.FindContainerObject(Xdown, Ydown, ref obj, false);
            if (ObjIndx > -1)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Hand;
                CurrObjDragIndx = ObjIndx;

                FormMonitortObjInfo Dlg = new FormMonitortObjInfo(GNetwork, obj, this, 1);
                Dlg.ShowDialog();
                if (Dlg.DialogResult == DialogResult.Cancel)
                {
                    Console.WriteLine("Cancel");
                    return;
                }
                else if (Dlg.DialogResult == DialogResult.OK)
                {
                    Console.WriteLine("OK");
                    this.Refresh();
                }
                else
                    return;
            }
        }

        /// <summary>
        /// Loads any chosen file as the panel background at its natural size and keeps its path for
        /// export; if the file is not an image, the error is only logged.
        /// </summary>
        private void BackGroundBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            string Path = "c:\\";
            openFileDialog1.InitialDirectory = Path;
            openFileDialog1.RestoreDirectory = true;

            try
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    PanelTopology.BackgroundImage = Image.FromFile(openFileDialog1.FileName);
                    PanelTopology.BackgroundImageLayout = ImageLayout.None;
                    ImgPath = openFileDialog1.FileName;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private bool QueryWlan(string WebIP, ref WISEwlanvalue wlanvalue)
        {
            HttpWebRequest requestGet1 = (HttpWebRequest)WebRequest.Create(GetURL(WebIP, DefaultPort, "wlan_value"));

            requestGet1.Method = "GET";
            requestGet1.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(account + ":" + password)));
            requestGet1.ContentType = "application/json";
            requestGet1.KeepAlive = false;
            requestGet1.Credentials = CredentialCache.DefaultCredentials;
            requestGet1.ReadWriteTimeout = HTTPTimeout;
            requestGet1.Timeout = HTTPTimeout;
            requestGet1.Proxy = null;
            try
            {
                HttpWebResponse response = (HttpWebResponse)requestGet1.GetResponse();
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        string strJson = sr.ReadToEnd();
                        response.Close();

                        // The whole object is replaced, so fields from an earlier device do not
                        // carry over after a successful query.
                        wlanvalue = ParserJsonToObj<WISEwlanvalue>(strJson);
                        return true;
                    }
                    else if (response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        wlanvalue.Rssi = 6;
                        return false;
                    }
                    else
                    {
                        Console.Write(string.Format("Http error with {0}", response.StatusCode.ToString()));
                        response.Close();
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Write("{0} at {1}", ex.Message, WebIP);
                wlanvalue.Rssi = 5;
                return false;
            }
            finally
            {
                // Runs on every path so the request is abandoned even after an error.
                requestGet1.Abort();
            }
        }

        /// <summary>
        /// Deserializes a JSON string into T with JavaScriptSerializer.
        /// </summary>
        public static T ParserJsonToObj<T>(string jsonifyString)
        {
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            return jsonSerializer.Deserialize<T>(jsonifyString);
        }

        private string GetURL(string ip, int port, string requestUri)
        {
            string url = "http://" + ip + ":" + port.ToString() + "/" + requestUri;
            return url;
        }
    }
}
