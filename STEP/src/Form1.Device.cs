/*
 * Connects the form to Modbus devices over a serial port, finds a device's address, configures the
 * form for the device type chosen from a SQLite database, and sends control values to the device.
 * The constructor fills the port list and the device list from the "device" table. Picking a
 * device reads its row to show or hide tabs, enable only the listed I/O channels and set up the
 * axis buttons. Connecting and searching go through ModbusCom, and every later write targets
 * Deviceinfo.CurrentDeviceAddr. Each I/O control stores its register address in its Tag, and
 * WriteTagRegister sends the control's value there. languages selects the message texts: 0 gives
 * Chinese, any other value English.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;

namespace STEP
{
    public partial class Form1 : Form
    {
        private int MaxReadCount = 8;
        private string str = "";
        private int Multimaxcount = 64;
        private ushort[] MultiControlData = new ushort[512];
        private ushort readcount = 32;
        /// <summary>
        /// Database helper opened on MySQLite.db; it backs every device lookup and the MData
        /// queries in this file.
        /// </summary>
        private SQLiteHelper.SQliteHelper helper = new SQLiteHelper.SQliteHelper("MySQLite.db");
        /// <summary>
        /// Address being probed by the search timer; SearchButton_Click sets it to 1 and each tick
        /// adds one, up to 250.
        /// </summary>
        private byte addrstart = 1;
        /// <summary>
        /// Search state: 0 while timerserch is still probing addresses, 1 once the search has ended
        /// because a device was found or the range ran out.
        /// </summary>
        private byte addrsearchend = 1;
        /// <summary>
        /// Modbus library object used for connect, disconnect, the search reads and all register
        /// writes in this file.
        /// </summary>
        private STEP_Modbus_LIB.STEP_Modbus ModbusCom = new STEP_Modbus_LIB.STEP_Modbus();
        /// <summary>
        /// Serial port opened directly only on CommConect's non-library path, where an NModbus RTU
        /// master is built over it.
        /// </summary>
        private System.IO.Ports.SerialPort mySerialPort = new System.IO.Ports.SerialPort();
        private AutoResetEvent exitEvent = new AutoResetEvent(false);
        private bool axis_one = true;
        /// <summary>
        /// Combo boxes, buttons and check boxes from groupBox3 and groupBox8, in collection order;
        /// a control's position here is its index into delegate_bool.
        /// </summary>
        private List<Control> con_arr = new List<Control>();
        /// <summary>
        /// Parallel to con_arr: true while this code has attached that control's handlers, so they
        /// are never attached or detached twice.
        /// </summary>
        private List<bool> delegate_bool = new List<bool>();
        private List<CmdTable> CmdList = new List<CmdTable>();
        private List<MBTable> MBList = new List<MBTable>();
        private long[] MBValue = new long[1024];
        private long[] MBDTValue = new long[1024];
        private List<string[,]> ParaSetList = new List<string[,]>();
        /// <summary>
        /// Compared with com_status_Control in CurrentDeviceAddr_Set, so device data is read only
        /// while the connection flag equals this value.
        /// </summary>
        private bool connected = true;
        /// <summary>
        /// Register that ACT_Click writes its button's command value to.
        /// </summary>
        private ushort FuncAddr = 323;
        private int[] Dispvalue1 = new int[50];
        private int[] Dispvalue2 = new int[50];
        private bool Disp_EN = true;
        private List<DataToSee> DataList = new List<DataToSee>();
        /// <summary>
        /// 0 picks the Chinese message and item texts; comboBox16_SelectedIndexChanged sets 0 or 1.
        /// </summary>
        private int languages;
        /// <summary>
        /// Backing field of com_status_Control; input_SelectedIndexChanged reads it directly to
        /// skip writes while disconnected.
        /// </summary>
        private bool comstatus;
        private bool ModbusErr;
        private Modbus.Device.ModbusSerialMaster modbusmaster;
        /// <summary>
        /// Used as the NModbus transport ReadTimeout in milliseconds when CommConect opens the port
        /// directly.
        /// </summary>
        private int datalength = 50;
        private int valuecount;
        private int Dispindex1, Dispindex2;
        /// <summary>
        /// Selected device's real name, code and current Modbus address; the code is matched during
        /// search and the address is the target of every write.
        /// </summary>
        private StepDeviceInfo Deviceinfo;
        /// <summary>
        /// Address found by the last search, or 0 if none was found; SearchButton_Click resets it
        /// to 0.
        /// </summary>
        private byte Deviceaddr;
        /// <summary>
        /// When true, input and output combo changes are not written to the device.
        /// </summary>
        private bool console_update;
        /// <summary>
        /// Builds the form, loads the optional logo and icon, sets the title, fills the port and
        /// device lists, loads the first MC data and the chart page, and starts the timer.
        /// </summary>
        public Form1()
        {
            InitializeComponent();

            // Turns off WinForms' cross-thread access check for every control in the process.
            Control.CheckForIllegalCrossThreadCalls = false;

            SetCmdTable();
            // Logo and icon are optional: if either file is missing or unreadable, the empty catch
            // leaves the default image and icon in place and start-up continues.
            try
            {
                string startPath = System.Windows.Forms.Application.StartupPath;
                string path1 = startPath + "/LOGO.png";
                string path2 = startPath + "/ICON.ico";

                FileStream fStream1 = new FileStream(path1, FileMode.Open, FileAccess.Read);
                // The image is copied into a new Bitmap, because an image made by Image.FromStream
                // needs its stream to stay open. The copy lets the stream be closed on the next
                // line.
                Image I1 = new Bitmap(Image.FromStream(fStream1));
                LOGOBox.Image = I1;
                fStream1.Close();

                Icon = new Icon(path2);
            }
            catch { };

            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
            string version = fvi.FileVersion;
            this.Text = ((AssemblyTitleAttribute)System.Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute), false)).Title + " v" + version;
            // Passing false fills the port list without a message box when no port exists.
            CheckAvailablePorts(false);
            // Puts the buttons, status image and label into the disconnected state; this also
            // stops the timer, which is started again at the end of the constructor.
            com_status_Control = false;
            DeviceID.Items.Clear();
            // The device combo lists the user_version column of the device table; with no rows it
            // stays empty and nothing is selected.
            List<string> sl = helper.Query_Table_Column_Data("device", "user_version", false);
            DeviceID.Items.AddRange(sl.ToArray());
            if (DeviceID.Items.Count > 0)
            {
                DeviceID.SelectedIndex = 0;
            }
            LoadMCData(0);
            Page_Chart_Init();
            timer.Start();
        }

        /// <summary>
        /// Refills the port combo from the ports the system reports and selects the first one. The
        /// missing-port message appears only when showMessage is true and no port exists.
        /// </summary>
        private void CheckAvailablePorts(bool showMessage)
        {
            String[] Port = System.IO.Ports.SerialPort.GetPortNames();
            SerialportNO.Items.Clear();
            if (Port.Length > 0)
            {
                SerialportNO.Items.AddRange(Port);
                SerialportNO.SelectedIndex = 0;
            }
            else
            {
                if (showMessage)
                {
                    if (languages == 0)
                    {
                        MessageBox.Show("没有检测可用端口，请插入相关设备或者检查有关驱动是否安装？");
                    }
                    else
                    {
                        MessageBox.Show("No ports are detected, please plug in the relevant device or check if the relevant driver is installed?");
                    }
                }
            }
        }

        /// <summary>
        /// Opens the selected port at 19200 baud. With dll true it uses the Modbus library:
        /// failures only show a message, and the result is whatever GetComStatus reports
        /// afterwards, so an empty port name or an open error gives the library's current status.
        /// With dll false it opens mySerialPort as 8 data bits, no parity, and wraps it in an
        /// NModbus RTU master with 2 retries; it returns false after showing the error text. Every
        /// caller in this file passes true.
        /// </summary>
        private bool CommConect(bool dll)
        {
            string SerialPortNo = SerialportNO.Text;
            if (dll)
            {
                if (!string.IsNullOrEmpty(SerialPortNo))
                {
                    try
                    {
                        ModbusCom.CommConect("ModbusRTU", null, SerialPortNo, 19200);
                    }
                    catch
                    {
                        if (languages == 0)
                        {
                            MessageBox.Show("无法打开端口！");
                        }
                        else
                        {
                            MessageBox.Show("Unable to open port!");
                        }
                    }
                }
                else
                {
                    if (languages == 0)
                    {
                        MessageBox.Show("请选择有效端口！");
                    }
                    else
                    {
                        MessageBox.Show("Please select a valid port!");
                    }
                }
                return (ModbusCom.GetComStatus());
            }
            else
            {
                mySerialPort.PortName = SerialPortNo;
                mySerialPort.BaudRate = 19200;
                mySerialPort.DataBits = 8;
                mySerialPort.Parity = System.IO.Ports.Parity.None;
                try
                {
                    mySerialPort.Open();
                    modbusmaster = Modbus.Device.ModbusSerialMaster.CreateRtu(mySerialPort);
                    modbusmaster.Transport.Retries = 2;
                    modbusmaster.Transport.ReadTimeout = datalength;
                    return true;
                }
                catch (Exception err)
                {
                    System.Windows.Forms.MessageBox.Show("Error: " + err.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Probes one address per tick. The timer is stopped on entry and restarted only while
        /// addrsearchend is 0, so a slow read cannot overlap the next tick.
        /// </summary>
        private void timerserch_Tick(object sender, EventArgs e)
        {
            timerserch.Stop();
            try
            {
                // Writes go through Deviceinfo.CurrentDeviceAddr, so the search leaves it at the
                // last address probed: the found address on success, 250 if nothing answered.
                Deviceinfo.CurrentDeviceAddr = addrstart;
                ushort[] regs = ModbusCom.ReadHoldingRegisters(addrstart, 298, 1);
                // A device counts as found only when register 298 echoes the probed address and
                // register 150 equals the selected device's code from the database. For example,
                // with the device at address 3 and code 7, ticks for 1 and 2 fail or mismatch, and
                // tick 3 reads 3 and then 7.
                if (regs[0] == addrstart)
                {
                    regs = ModbusCom.ReadHoldingRegisters(addrstart, 150, 1);
                    if (regs[0] == Deviceinfo.CurrentDeviceCode)
                    {
                        Console.WriteLine("Find Device at" + addrstart.ToString());
                        Deviceaddr = addrstart;
                        addrsearchend = 1;
                    }
                }
            }
            catch
            {
                // A timeout or error at one address is only logged, and the search moves on to the
                // next address.
                Console.WriteLine("Error At: " + addrstart.ToString());
            }
            if (addrsearchend == 0)
            {
                addrstart += 1;
                // addrstart is a byte, but it stops at 251, so it never wraps.
                if (addrstart > 250)
                {
                    addrsearchend = 1;
                }
            }
            if (addrsearchend == 1)
            {
                // The search always disconnects when it ends. The user must press Connect
                // afterwards, and Deviceaddr tells whether anything was found.
                ModbusCom.CommDisconnect();
                if (Deviceaddr == 0)
                {
                    if (languages == 0)
                    {
                        MessageBox.Show("没有找到设备！");
                    }
                    else
                    {
                        MessageBox.Show("No device found!");
                    }
                }
                else
                {
                    if (languages == 0)
                    {
                        MessageBox.Show("找到设备！");
                    }
                    else
                    {
                        MessageBox.Show("Find the device!");
                    }
                }
                ConnectButton.Enabled = true;
                DeviceID.Enabled = true;
                SerialportNO.Enabled = true;
                CommRefresh.Enabled = true;
            }
            else
            {
                timerserch.Start();
            }
        }

        /// <summary>
        /// Rebuilds con_arr from the two group boxes. delegate_bool is filled with false only the
        /// first time, so later calls assume the same controls in the same order and keep their
        /// attachment flags.
        /// </summary>
        private void Start_Control_List()
        {
            con_arr.Clear();
            foreach (Control c in groupBox3.Controls)
            {
                if (c is ComboBox || c is Button || c is CheckBox)
                {
                    con_arr.Add(c);
                }
            }
            foreach (Control c in groupBox8.Controls)
            {
                if (c is ComboBox || c is Button || c is CheckBox)
                {
                    con_arr.Add(c);
                }
            }
            if (delegate_bool.Count == 0)
            {
                for (int i = 0; i < con_arr.Count; i++)
                {
                    delegate_bool.Add(false);
                }
            }
        }

        /// <summary>
        /// Disables every collected combo and button, hides every collected check box, and detaches
        /// the handlers whose flag is set. Removing with a new delegate works because delegates
        /// compare equal by target and method. A combo's Tag below 420 selects the input handler,
        /// otherwise the output handler, matching how Control_Set attached them.
        /// </summary>
        private void Control_Set_Null()
        {
            foreach (Control c in con_arr)
            {
                if (c is ComboBox)
                {
                    ComboBox temp = (ComboBox)c;
                    temp.Enabled = false;
                    int index = con_arr.IndexOf(temp);
                    if (delegate_bool[index] == true)
                    {
                        if (Convert.ToInt16(temp.Tag) < 420)
                        {
                            temp.SelectedIndexChanged -= new System.EventHandler(input_SelectedIndexChanged);
                        }
                        else
                        {
                            temp.SelectedIndexChanged -= new System.EventHandler(output_SelectedIndexChanged);
                        }
                        delegate_bool[index] = false;
                    }
                }
                else if (c is Button)
                {
                    Button temp = (Button)c;
                    temp.Enabled = false;
                    int index = con_arr.IndexOf(temp);
                    if (delegate_bool[index] == true)
                    {
                        temp.MouseDown -= new System.Windows.Forms.MouseEventHandler(Port_button_MouseDown);
                        temp.MouseUp -= new System.Windows.Forms.MouseEventHandler(Port_button_MouseUp);
                        delegate_bool[index] = false;
                    }
                }
                else if (c is CheckBox)
                {
                    CheckBox temp = (CheckBox)c;
                    temp.Visible = false;
                    int index = con_arr.IndexOf(temp);
                    if (delegate_bool[index] == true)
                    {
                        temp.CheckedChanged -= new System.EventHandler(checkBoxout1_CheckedChanged);
                        delegate_bool[index] = false;
                    }
                }
            }
        }

        /// <summary>
        /// Enables the given combos and buttons, shows the given check boxes, and attaches their
        /// write handlers once. Each control passed must be in con_arr, because its position there
        /// selects its flag in delegate_bool.
        /// </summary>
        private void Control_Set(params Control[] c_arr)
        {
            foreach (Control c in c_arr)
            {
                if (c is ComboBox)
                {
                    ComboBox temp = (ComboBox)c;
                    temp.Enabled = true;
                    int index = con_arr.IndexOf(temp);
                    if (delegate_bool[index] == false)
                    {
                        if (Convert.ToInt16(temp.Tag) < 420)
                        {
                            temp.SelectedIndexChanged += new System.EventHandler(input_SelectedIndexChanged);
                        }
                        else
                        {
                            temp.SelectedIndexChanged += new System.EventHandler(output_SelectedIndexChanged);
                        }
                        delegate_bool[index] = true;
                    }
                }
                else if (c is Button)
                {
                    Button temp = (Button)c;
                    temp.Enabled = true;
                    int index = con_arr.IndexOf(temp);
                    if (delegate_bool[index] == false)
                    {
                        temp.MouseDown += new System.Windows.Forms.MouseEventHandler(Port_button_MouseDown);
                        temp.MouseUp += new System.Windows.Forms.MouseEventHandler(Port_button_MouseUp);
                        delegate_bool[index] = true;
                    }
                }
                else if (c is CheckBox)
                {
                    CheckBox temp = (CheckBox)c;
                    temp.Visible = true;
                    int index = con_arr.IndexOf(temp);
                    if (delegate_bool[index] == false)
                    {
                        temp.CheckedChanged += new EventHandler(checkBoxout1_CheckedChanged);
                        delegate_bool[index] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Turns two comma lists of channel numbers into controls and enables them: inputs "1" to
        /// "7" each add a combo and a button, and outputs "1" to "4" each add a combo. Entries are
        /// trimmed, and unknown ones are ignored. For example, input "1, 3" and output "2" enable
        /// comboBox4, button1, comboBox6, button3 and comboBox12. No check box is added here.
        /// </summary>
        private void IO_Control_Set(string input, string output)
        {
            string[] in_arr = input.Split(',');
            string[] out_arr = output.Split(',');
            List<Control> c_lst = new List<Control>();

            for (int i = 0; i < in_arr.Length; i++)
            {
                string v = in_arr[i].Trim();
                switch (v)
                {
                    case "1":
                        c_lst.Add(comboBox4);
                        c_lst.Add(button1);
                        break;
                    case "2":
                        c_lst.Add(comboBox5);
                        c_lst.Add(button2);
                        break;
                    case "3":
                        c_lst.Add(comboBox6);
                        c_lst.Add(button3);
                        break;
                    case "4":
                        c_lst.Add(comboBox3);
                        c_lst.Add(button6);
                        break;
                    case "5":
                        c_lst.Add(comboBox7);
                        c_lst.Add(button5);
                        break;
                    case "6":
                        c_lst.Add(comboBox1);
                        c_lst.Add(button4);
                        break;
                    case "7":
                        c_lst.Add(comboBox8);
                        c_lst.Add(button8);
                        break;
                }
            }
            for (int i = 0; i < out_arr.Length; i++)
            {
                string v = out_arr[i].Trim();
                switch (v)
                {
                    case "1":
                        c_lst.Add(comboBox11);
                        break;
                    case "2":
                        c_lst.Add(comboBox12);
                        break;
                    case "3":
                        c_lst.Add(comboBox10);
                        break;
                    case "4":
                        c_lst.Add(comboBox9);
                        break;
                }
            }
            Control_Set(c_lst.ToArray());
        }

        /// <summary>
        /// Applies the chosen device type to the whole form. textBox30 holds the last applied
        /// device name, and the early return skips the reload when the same name is picked again.
        /// </summary>
        private void DeviceID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (textBox30.Text == DeviceID.SelectedItem.ToString())
                return;
            Cursor.Current = Cursors.WaitCursor;
            if (languages == 0)
            {
                // Item lists are loaded by key: plain keys for languages 0 and "_en" keys for 1.
                // Any other value leaves the item lists unchanged.
                language_Items("control", new ComboBox[] { comboBox2 });
                language_Items("orign", new ComboBox[] { comboBox17 });
                language_Items("signame", new ComboBox[] { comboBox14, comboBox15 });
                language_Items("input", new ComboBox[] { comboBox1, comboBox3, comboBox4, comboBox5, comboBox6, comboBox7, comboBox8 });
                language_Items("output", new ComboBox[] { comboBox9, comboBox10, comboBox11, comboBox12 });
                language_Items("list", new ListBox[] { listBox1 });
                DataGridViewComboBoxColumn dataGridViewComboBox = (DataGridViewComboBoxColumn)MCdataView.Columns[1];
                language_Items("view", new DataGridViewComboBoxColumn[] { dataGridViewComboBox });
            }
            else if (languages == 1)
            {
                language_Items("control_en", new ComboBox[] { comboBox2 });
                language_Items("orign_en", new ComboBox[] { comboBox17 });
                language_Items("signame_en", new ComboBox[] { comboBox14, comboBox15 });
                language_Items("input_en", new ComboBox[] { comboBox1, comboBox3, comboBox4, comboBox5, comboBox6, comboBox7, comboBox8 });
                language_Items("output_en", new ComboBox[] { comboBox9, comboBox10, comboBox11, comboBox12 });
                language_Items("list_en", new ListBox[] { listBox1 });
                DataGridViewComboBoxColumn dataGridViewComboBox = (DataGridViewComboBoxColumn)MCdataView.Columns[1];
                language_Items("view_en", new DataGridViewComboBoxColumn[] { dataGridViewComboBox });
            }

            SQLiteDataAdapter dataAdapter = helper.GetAdapter("select * from device where user_version = '" + SqlText(DeviceID.Text) + "'");
            DataSet dataSet = new DataSet();
            dataAdapter.Fill(dataSet);
            // The multicontrol and monitoring columns of the device row decide the tabs: "0"
            // removes a tab and "1" adds it back. Any other value leaves the tab as it is.
            string IsMultiControl = dataSet.Tables[0].Rows[0]["multicontrol"].ToString().Trim();
            string IsDataChart = dataSet.Tables[0].Rows[0]["monitoring"].ToString().Trim();
            bool MultiControlTabPageEN = false;
            bool DataChartTabPageEN = false;
            // Tabs are matched by their Text, and presence is checked again after the removals so
            // the insert step sees the current set.
            foreach (TabPage tabPage in TabPage.TabPages)
            {
                if (tabPage.Text == Page_MultiCon.Text)
                {
                    MultiControlTabPageEN = true;
                }
                if (tabPage.Text == Page_Chart.Text)
                {
                    DataChartTabPageEN = true;
                }
            }
            if (IsMultiControl == "0")
            {
                if (MultiControlTabPageEN == true)
                {
                    TabPage.TabPages.Remove(Page_MultiCon);
                }
            }
            if (IsDataChart == "0")
            {
                if (DataChartTabPageEN == true)
                {
                    TabPage.TabPages.Remove(Page_Chart);
                }
            }
            MultiControlTabPageEN = false;
            DataChartTabPageEN = false;
            foreach (TabPage tabPage in TabPage.TabPages)
            {
                if (tabPage.Text == Page_MultiCon.Text)
                {
                    MultiControlTabPageEN = true;
                }
                if (tabPage.Text == Page_Chart.Text)
                {
                    DataChartTabPageEN = true;
                }
            }
            if (IsMultiControl == "1")
            {
                if (MultiControlTabPageEN == false)
                {
                    if (DataChartTabPageEN == true)
                    {
                        // The multi-control tab goes at index 3 when the chart tab is present, so
                        // it stays before the chart. Otherwise it goes at the end, and a missing
                        // chart tab is then appended after it.
                        TabPage.TabPages.Insert(3, Page_MultiCon);
                    }
                    else
                    {
                        TabPage.TabPages.Insert(TabPage.TabPages.Count, Page_MultiCon);
                    }
                }
            }
            if (IsDataChart == "1")
            {
                if (DataChartTabPageEN == false)
                {
                    TabPage.TabPages.Insert(TabPage.TabPages.Count, Page_Chart);
                }
            }
            string Axis_Num = dataSet.Tables[0].Rows[0]["axis_num"].ToString().Trim();
            string inctrl = helper.Query_Row_Column_Value("MData", "user_version", DeviceID.Text, "input_control")[0].Trim();
            string outctrl = helper.Query_Row_Column_Value("MData", "user_version", DeviceID.Text, "output_control")[0].Trim();
            // The order matters: collect controls, disable and detach all of them, then enable
            // only the channels listed in the device's MData row.
            Start_Control_List();
            Control_Set_Null();
            IO_Control_Set(inctrl, outctrl);
            switch (Axis_Num)
            {
                // A single-axis device hides the axis panel and uses address 1. radioButton1 is
                // unchecked here, so choosing a multi-axis device later changes its state and
                // raises its CheckedChanged.
                case "1":
                    axis_one = true;
                    panel1.Visible = false;
                    radioButton1.Checked = false;
                    CurrentDeviceAddr_Set(1);
                    break;
                // Multi-axis devices show one radio button per extra axis: "2" hides radioButton3
                // and radioButton4, "3" hides only radioButton4, and any other value shows all
                // four. Checking radioButton1 selects address 2 through
                // radioButton1_CheckedChanged when its state changes.
                case "2":
                    axis_one = false;
                    panel1.Visible = true;
                    radioButton3.Visible = false;
                    radioButton4.Visible = false;
                    radioButton1.Checked = true;
                    break;
                case "3":
                    axis_one = false;
                    panel1.Visible = true;
                    radioButton3.Visible = true;
                    radioButton4.Visible = false;
                    radioButton1.Checked = true;
                    break;
                default:
                    axis_one = false;
                    panel1.Visible = true;
                    radioButton3.Visible = true;
                    radioButton4.Visible = true;
                    radioButton1.Checked = true;
                    break;
            }
            Deviceinfo.CurrentDeviceName = FindRealName(DeviceID.Text);
            // The code column is parsed as a ushort and is the value timerserch_Tick expects in
            // register 150.
            Deviceinfo.CurrentDeviceCode = Convert.ToUInt16(FindCode(DeviceID.Text));
            SetMTable(Deviceinfo.CurrentDeviceName);
            SetParaList(Deviceinfo.CurrentDeviceName);
            settingviewupdate();
            // Records the applied device so that reselecting it returns early.
            textBox30.Text = DeviceID.SelectedItem.ToString();
            Cursor.Current = Cursors.Arrow;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal; for example A'B
        /// becomes A''B. null passes through unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns real_version from the first device row whose user_version matches; a name with
        /// no row throws.
        /// </summary>
        public string FindRealName(string userdefname)
        {
            string sql = "select * from device where user_version='" + SqlText(userdefname) + "' ";
            SQLiteDataAdapter dataAdapter = helper.GetAdapter(sql);
            DataSet dataSet = new DataSet();
            dataAdapter.Fill(dataSet);
            return dataSet.Tables[0].Rows[0]["real_version"].ToString();
        }

        /// <summary>
        /// Reverse lookup: returns user_version from the first device row whose real_version
        /// matches.
        /// </summary>
        public string FindUserName(string realname)
        {
            string sql = "select * from device where real_version='" + SqlText(realname) + "' ";
            SQLiteDataAdapter dataAdapter = helper.GetAdapter(sql);
            DataSet dataSet = new DataSet();
            dataAdapter.Fill(dataSet);
            return dataSet.Tables[0].Rows[0]["user_version"].ToString();
        }

        /// <summary>
        /// Returns the device code from the first matching row as text;
        /// DeviceID_SelectedIndexChanged converts it to ushort.
        /// </summary>
        public string FindCode(string userdefname)
        {
            string sql = "select * from device where user_version='" + SqlText(userdefname) + "' ";
            SQLiteDataAdapter dataAdapter = helper.GetAdapter(sql);
            DataSet dataSet = new DataSet();
            dataAdapter.Fill(dataSet);
            return dataSet.Tables[0].Rows[0]["code"].ToString();
        }

        /// <summary>
        /// Connection flag whose setter also drives the UI. Connected disables Connect, the device
        /// and port combos and Refresh, enables Disconnect, shows the green image and starts the
        /// timer. Disconnected does the reverse and stops the timer.
        /// </summary>
        private bool com_status_Control
        {
            get
            {
                return comstatus;
            }
            set
            {
                comstatus = value;
                if (comstatus)
                {
                    ConnectButton.Enabled = false;
                    DisConnectButton.Enabled = true;
                    DeviceID.Enabled = false;
                    SerialportNO.Enabled = false;
                    CommRefresh.Enabled = false;
                    pictureBox16.Image = STEP.Properties.Resources.green;
                    if (languages == 0)
                    {
                        label73.Text = "设备已连接";
                    }
                    else
                    {
                        label73.Text = "Connected";
                    }
                    timer.Start();
                }
                else
                {
                    ConnectButton.Enabled = true;
                    DisConnectButton.Enabled = false;
                    DeviceID.Enabled = true;
                    SerialportNO.Enabled = true;
                    CommRefresh.Enabled = true;
                    pictureBox16.Image = STEP.Properties.Resources.red;
                    if (languages == 0)
                    {
                        label73.Text = "设备未连接";
                    }
                    else
                    {
                        label73.Text = "Disconnected";
                    }
                    timer.Stop();
                }
            }
        }

        /// <summary>
        /// Opens the parameter editor for a program row. A row with no command shows a message, and
        /// end or stop commands in either language have no parameters, so nothing opens. Read-only
        /// parameter cells are passed as 0, and the modal editor's TransfEvent hands the values
        /// back through frm_TransfEvent.
        /// </summary>
        private void MCdataView_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int rowIndex = e.RowIndex;
            if (MCdataView.Rows[rowIndex].Cells[1].Value == null)
            {
                if (languages == 0)
                {
                    MessageBox.Show("请先选定需要编辑的命令！");
                    return;
                }
                else
                {
                    MessageBox.Show("Please select the command you want to edit first!");
                    return;
                }
            }
            string cmdname = MCdataView.Rows[rowIndex].Cells[1].Value.ToString();
            if (cmdname == "段落结束" || cmdname == "减速停止" || cmdname == "Program end" || cmdname == "Stop")
            {
                return;
            }
            int v1 = 0;
            int v2 = 0;
            int v3 = 0;
            if (MCdataView.Rows[rowIndex].Cells[2].ReadOnly == false)
            {
                v1 = Convert.ToInt32(MCdataView.Rows[rowIndex].Cells[2].Value);
            }
            if (MCdataView.Rows[rowIndex].Cells[3].ReadOnly == false)
            {
                v2 = Convert.ToInt32(MCdataView.Rows[rowIndex].Cells[3].Value);
            }
            if (MCdataView.Rows[rowIndex].Cells[4].ReadOnly == false)
            {
                v3 = Convert.ToInt32(MCdataView.Rows[rowIndex].Cells[4].Value);
            }
            FormActionEditor MyForm = new FormActionEditor(cmdname, v1, v2, v3);
            MyForm.TransfEvent += new TransfDelegate(frm_TransfEvent);
            MyForm.StartPosition = FormStartPosition.CenterParent;
            MyForm.ShowDialog();
        }

        /// <summary>
        /// Writes the edited values into the first selected row and skips cells that are read-only,
        /// so the zeros passed for those cells never overwrite them.
        /// </summary>
        private void frm_TransfEvent(int para_1, int para_2, int para_3)
        {
            if (MCdataView.SelectedRows[0].Cells[2].ReadOnly == false)
            {
                MCdataView.SelectedRows[0].Cells[2].Value = para_1.ToString();
            }
            if (MCdataView.SelectedRows[0].Cells[3].ReadOnly == false)
            {
                MCdataView.SelectedRows[0].Cells[3].Value = para_2.ToString();
            }
            if (MCdataView.SelectedRows[0].Cells[4].ReadOnly == false)
            {
                MCdataView.SelectedRows[0].Cells[4].Value = para_3.ToString();
            }
        }

        /// <summary>
        /// Switches the UI language. The early returns skip the work when the choice matches the
        /// current language: index 0 while languages is 0, or index 1 while the label already reads
        /// "Languages".
        /// </summary>
        private void comboBox16_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (languages == 0)
            {
                if (comboBox16.SelectedIndex == 0)
                {
                    return;
                }
            }
            else
            {
                if (comboBox16.SelectedIndex == 1 && this.label语言选择.Text == "Languages")
                {
                    return;
                }
            }
            Cursor.Current = Cursors.WaitCursor;
            int v1 = 1;
            int v2 = 1;
            // Hidden tabs are inserted before lan_china or lan_en runs and removed again
            // afterwards; v1 or v2 set to 0 marks a tab that was hidden and must be removed.
            if (Page_MultiCon.Parent == null)
            {
                TabPage.TabPages.Insert(3, Page_MultiCon);
                v1 = 0;
            }
            if (Page_Chart.Parent == null)
            {
                TabPage.TabPages.Insert(TabPage.TabPages.Count, Page_Chart);
                v2 = 0;
            }
            if (comboBox16.SelectedIndex == 0)
            {
                languages = 0;
                lan_china();
            }
            else
            {
                languages = 1;
                lan_en();
            }
            if (v1 == 0)
            {
                TabPage.TabPages.Remove(Page_MultiCon);
            }
            if (v2 == 0)
            {
                TabPage.TabPages.Remove(Page_Chart);
            }
            Cursor.Current = Cursors.Arrow;
        }

        /// <summary>
        /// Sets the target address for all reads and writes. Only while connected does it reread
        /// the device's data, refresh the settings view and the displayed values, and then pause
        /// the UI thread for 100 ms.
        /// </summary>
        private void CurrentDeviceAddr_Set(byte DeviceAddr)
        {
            Deviceinfo.CurrentDeviceAddr = DeviceAddr;
            if (com_status_Control == connected)
            {
                Cursor.Current = Cursors.WaitCursor;
                ReadMData(0, true);
                UpdateMData(0, true);
                settingviewupdate();
                updateDTValue();
                System.Threading.Thread.Sleep(100);
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// The axis radio buttons map to addresses 2 to 5; address 1 is used only for single-axis
        /// devices.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                CurrentDeviceAddr_Set(2);
            }
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton2.Checked)
            {
                CurrentDeviceAddr_Set(3);
            }
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton3.Checked)
            {
                CurrentDeviceAddr_Set(4);
            }
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton4.Checked)
            {
                CurrentDeviceAddr_Set(5);
            }
        }

        private void ACT_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // Each action button's Tag holds the command value written to the function register
            // FuncAddr (323). A write failure is logged to the console and shown.
            ushort data = Convert.ToUInt16(button.Tag);
            try
            {
                WriteSingleModbusData(FuncAddr, data);
            }
            catch (Exception err)
            {
                Console.WriteLine(System.DateTime.Now.ToString() + " " + err.Message);
                if (languages == 0)
                {
                    MessageBox.Show("命令发送失败，请重新连接");
                }
                else
                {
                    MessageBox.Show("Command failed to send, please reconnect");
                }
            }
        }

        /// <summary>
        /// Returns every row of the named table; the name passes through SqlText and sits inside
        /// quotes.
        /// </summary>
        private DataSet select_table(string tablename)
        {
            SQLiteDataAdapter dataAdapter = helper.GetAdapter("select * from '" + SqlText(tablename) + "'");
            DataSet dataSet = new DataSet();
            dataAdapter.Fill(dataSet);
            return dataSet;
        }

        /// <summary>
        /// Returns the column value from the current device's row split on commas; the parts are
        /// not trimmed.
        /// </summary>
        private string[] select_device_col(string colname)
        {
            string list = helper.Query_Row_Column_Value("device", "user_version", DeviceID.Text, colname)[0];
            return list.Split(',');
        }

        /// <summary>
        /// Only the exact text "0" gives false; "1", any other text or an empty value gives true.
        /// The device row is queried again on every call.
        /// </summary>
        private bool bolmul_mon(string mul_mon)
        {
            bool bol;
            SQLiteDataAdapter dataAdapter = helper.GetAdapter("select * from device where user_version ='" + SqlText(DeviceID.Text) + "'");
            DataSet dataSet = new DataSet();
            dataAdapter.Fill(dataSet);
            if (dataSet.Tables[0].Rows[0][mul_mon].ToString() == "0")
            {
                bol = false;
            }
            else
            {
                bol = true;
            }
            return bol;
        }

        /// <summary>
        /// Appends one MBTable per usable row; MBList is not cleared here. rowCount counts rows
        /// over all tables, while rows are read from the first table. A row is skipped if any of
        /// length, min, max, valueindex, disptype, _default or sign is empty.
        /// </summary>
        private void addmblist(DataSet dataSet)
        {
            int rowCount = 0;
            foreach (DataTable dt in dataSet.Tables)
            {
                rowCount += dt.Rows.Count;
            }
            for (int i = 0; i < rowCount; i++)
            {
                string address = dataSet.Tables[0].Rows[i]["addr"].ToString();
                string console = dataSet.Tables[0].Rows[i]["console"].ToString();
                string length = dataSet.Tables[0].Rows[i]["length"].ToString();
                string valueindex = dataSet.Tables[0].Rows[i]["valueindex"].ToString();
                string min = dataSet.Tables[0].Rows[i]["min"].ToString();
                string max = dataSet.Tables[0].Rows[i]["max"].ToString();
                string disptype = dataSet.Tables[0].Rows[i]["disptype"].ToString();
                string defaultVal = dataSet.Tables[0].Rows[i]["_default"].ToString();
                string sign = dataSet.Tables[0].Rows[i]["sign"].ToString();
                if (length != "" && min != "" && max != "" && valueindex != "" && disptype != "" && defaultVal != "" && sign != "")
                {
                    if (console == "")
                    {
                        MBList.Add(new MBTable { console = null, addr = Convert.ToUInt16(address), length = Convert.ToUInt16(length), valueindex = Convert.ToUInt16(valueindex), Min = Convert.ToInt64(min), Max = Convert.ToInt64(max), Disptype = Convert.ToInt32(disptype), Default = Convert.ToInt64(defaultVal), sign = Convert.ToInt32(sign) });
                    }
                    else
                    {
                        // console is a comma list of control names, found recursively on the form.
                        // The type is chosen by the name containing textBox, comboBox or
                        // pictureBox, and names matching none of these are skipped. A listed name
                        // with no such control throws.
                        string[] con_cell = console.Split(',');
                        List<object> consol = new List<object>();
                        bool multi=false;
                        for (int j = 0; j < con_cell.Length; j++)
                        {
                            if (con_cell[j].IndexOf("textBox") > -1)
                            {
                                // When the device's multicontrol flag is "0", multicon decides
                                // each text box; a true result leaves that box out of the row's
                                // controls.
                                if (!bolmul_mon("multicontrol"))
                                {
                                    multi = multicon(con_cell[j]);
                                    if (!multi)
                                    {
                                        TextBox temp = (TextBox)this.Controls.Find(con_cell[j], true)[0];
                                        consol.Add(temp);
                                    }
                                }
                                else
                                {
                                    TextBox temp = (TextBox)this.Controls.Find(con_cell[j], true)[0];
                                    consol.Add(temp);
                                }
                            }
                            else if (con_cell[j].IndexOf("comboBox") > -1)
                            {
                                ComboBox temp = (ComboBox)this.Controls.Find(con_cell[j], true)[0];
                                consol.Add(temp);
                            }
                            else if (con_cell[j].IndexOf("pictureBox") > -1)
                            {
                                PictureBox temp = (PictureBox)this.Controls.Find(con_cell[j], true)[0];
                                consol.Add(temp);
                            }
                        }
                        object[] cons = consol.ToArray();
                        MBList.Add(new MBTable { console = cons, addr = Convert.ToUInt16(address), length = Convert.ToUInt16(length), valueindex = Convert.ToUInt16(valueindex), Disptype = Convert.ToInt32(disptype), Default = Convert.ToInt64(defaultVal), Min = Convert.ToInt64(min), Max = Convert.ToInt64(max), sign = Convert.ToInt32(sign) });
                    }
                }
            }
        }

        /// <summary>
        /// On success the error flag is cleared and the connected state is set first, because
        /// CurrentDeviceAddr_Set reads the device only while connected.
        /// </summary>
        private void ConnectButton_Click(object sender, EventArgs e)
        {
            if (CommConect(true))
            {
                ModbusErr = false;
                com_status_Control = true;
                CurrentDeviceAddr_Set(Deviceinfo.CurrentDeviceAddr);
            }
        }

        private void DisConnectButton_Click(object sender, EventArgs e)
        {
            ModbusCom.CommDisconnect();
            com_status_Control = false;
        }

        private void CommRefresh_Click(object sender, EventArgs e)
        {
            CheckAvailablePorts(true);
        }

        /// <summary>
        /// Resets the search state and starts timerserch only if the port opened. The connection
        /// controls stay disabled until timerserch_Tick ends the search.
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            Deviceaddr = 0;
            addrstart = 1;
            addrsearchend = 0;
            if (CommConect(true))
            {
                ConnectButton.Enabled = false;
                DeviceID.Enabled = false;
                SerialportNO.Enabled = false;
                CommRefresh.Enabled = false;
                timerserch.Start();
            }
        }

        /// <summary>
        /// Every single-register write targets Deviceinfo.CurrentDeviceAddr, so it goes to
        /// whichever axis or found address was set last.
        /// </summary>
        private void WriteSingleModbusData(ushort addr, ushort value)
        {
            ModbusCom.WriteSingleRegister(Deviceinfo.CurrentDeviceAddr, addr, value);
        }

        /// <summary>
        /// Multi-register counterpart of WriteSingleModbusData, also aimed at
        /// Deviceinfo.CurrentDeviceAddr.
        /// </summary>
        private void WriteMultiModbusData(ushort addr, ushort[] values)
        {
            ModbusCom.WriteMultipleRegisters(Deviceinfo.CurrentDeviceAddr, addr, values);
        }

        /// <summary>
        /// 把值写入控件Tag中的寄存器，写入失败只记录到控制台
        /// </summary>
        private void WriteTagRegister(Control control, int value)
        {
            try
            {
                // The Tag is the register address, and the value is cast to 16 bits; callers pass
                // 0, 1 or a combo index.
                WriteSingleModbusData(Convert.ToUInt16(control.Tag), (ushort)value);
            }
            catch (Exception err)
            {
                Console.WriteLine(DateTime.Now.ToString() + " " + err.Message);
            }
        }

        /// <summary>
        /// Writes the chosen item's index to the register in the combo's Tag. Nothing is sent while
        /// disconnected, and a cleared selection (index -1) is skipped.
        /// </summary>
        private void input_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox temp = (ComboBox)sender;
            // Only a choice made on the combo is written, not a value the program shows in it.
            if (comstatus && !console_update && temp.SelectedIndex >= 0)
            {
                WriteTagRegister(temp, temp.SelectedIndex);
            }
        }

        /// <summary>
        /// Output combos write in the same way. This separate handler is the one Control_Set
        /// attaches when a combo's Tag is 420 or more.
        /// </summary>
        private void output_SelectedIndexChanged(object sender, EventArgs e)
        {
            input_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Pressing an I/O button writes 1 and releasing it writes 0, so the register is 1 only
        /// while the button is held. Unlike the combo handler, there is no connection check here.
        /// </summary>
        private void Port_button_MouseDown(object sender, MouseEventArgs e)
        {
            WriteTagRegister((Control)sender, 1);
        }

        private void Port_button_MouseUp(object sender, MouseEventArgs e)
        {
            WriteTagRegister((Control)sender, 0);
        }

        /// <summary>
        /// Writes 1 for checked and 0 for unchecked to the register in the check box's Tag;
        /// failures are only logged.
        /// </summary>
        private void checkBoxout1_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox temp = (CheckBox)sender;
            WriteTagRegister(temp, temp.Checked ? 1 : 0);
        }
    }
}
