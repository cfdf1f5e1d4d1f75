/*
 * Runs the STEP form, Form1, against a stub drive process. Drive uses socat to make a linked pty
 * pair in a temp folder and starts the stub under mono on one end, with a model code and unit
 * addresses. It collects the stub's printed request lines and waits until the first unit answers.
 * One Drive is shared by the whole test class, while each test builds a new Form1 with Chinese UI
 * culture. Tests find controls by name, pump messages through Until while waiting, and compare
 * request lines taken after a Mark. Dialogs.Close closes the modal texts and returns them for
 * checking. Parallel runs are disabled because tests share the UI thread, the pty and the settings
 * file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using STEP;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The drive stand-in on a socat pty pair: Port is STEP's end; Lines holds the requests it printed.
public class Drive : IDisposable
{
    /// <summary>
    /// Four levels above the test assembly's folder; the stub and STEP build paths are built from
    /// it.
    /// </summary>
    public static readonly string Root = Path.GetDirectoryName(new Uri(typeof(Drive).Assembly.CodeBase).LocalPath) + "/../../../../";
    /// <summary>
    /// Each Drive gets its own random temp folder for the pty links. Dispose deletes it with its
    /// contents.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    /// <summary>
    /// Output events arrive on another thread, so every access takes a lock on this list.
    /// </summary>
    readonly List<string> lines = new List<string>();
    readonly Process socat, drive;
    public readonly string Port;

    /// <summary>
    /// The default stub reports model code 110 and answers as units 1 and 3.
    /// </summary>
    public Drive() : this(110, 1, 3)
    {
    }

    /// <summary>
    /// units[0] is used for the readiness probe, so at least one unit must be given.
    /// </summary>
    internal Drive(int code, params int[] units)
    {
        Port = dir + "/step";
        // socat links one pty to {dir}/drive for the stub and the other to Port for STEP.
        socat = Process.Start("socat", $"pty,raw,echo=0,link={dir}/drive pty,raw,echo=0,link={Port}");
        // socat creates the links asynchronously, so this waits until both paths exist before
        // anything opens them.
        while (!File.Exists(Port) || !File.Exists(dir + "/drive"))
        {
            Thread.Sleep(20);
        }
        // Redirecting standard output requires UseShellExecute to be false.
        drive = Process.Start(new ProcessStartInfo("mono", $"{Root}stubs/drive/bin/Debug/net48/Drive.exe {dir}/drive {code} {string.Join(" ", units)}") { UseShellExecute = false, RedirectStandardOutput = true });
        drive.OutputDataReceived += (s, e) => { lock (lines) lines.Add(e.Data); };
        drive.BeginOutputReadLine();
        var m = new STEP_Modbus_LIB.STEP_Modbus();
        m.CommConect("ModbusRTU", null, Port, 19200);
        // Polls a register of the first unit until it replies. The filter swallows failures at i =
        // 0..99, and a failure at i = 100 escapes the constructor.
        for (int i = 0; ; i++)
        {
            try
            {
                m.ReadHoldingRegisters((byte)units[0], 298, 1);
                break;
            }
            catch (Exception) when (i < 100)
            {
            }
        }
        // Disconnecting here frees the port for STEP to open.
        m.CommDisconnect();
    }

    /// <summary>
    /// Returns a snapshot copy of the lines from index mark onward. Tests record Mark before an
    /// action so they see only later requests.
    /// </summary>
    public List<string> Lines(int mark = 0)
    {
        lock (lines) return lines.Skip(mark).ToList();
    }

    public void Dispose()
    {
        drive.Kill();
        socat.Kill();
        Directory.Delete(dir, true);
    }
}

/// <summary>
/// xunit builds a new instance for each test but shares one Drive, so each test starts with a fresh
/// form on the same pty.
/// </summary>
public class StepTests : IClassFixture<Drive>, IDisposable
{
    static readonly string config = Application.ExecutablePath + ".config";
    /// <summary>
    /// Read once when the class loads, before any test can change the file. Null means the file did
    /// not exist, and Dispose then deletes it.
    /// </summary>
    static readonly byte[] saved = File.Exists(config) ? File.ReadAllBytes(config) : null;
    readonly Drive drive;
    Form1 form;

    public StepTests(Drive drive)
    {
        this.drive = drive;
        Start();
    }

    // STEP keeps its language in the settings of the running executable (here the xunit console): put them back.
    public void Dispose()
    {
        if (saved == null) File.Delete(config); else File.WriteAllBytes(config, saved);
        // Disconnecting before disposal frees the serial port for the next test's form.
        C<Button>("DisConnectButton").PerformClick();
        form.Dispose();
    }

    void Start()
    {
        // Start also runs mid-test to reopen the form, so any earlier form is disposed first.
        form?.Dispose();
        // Fixes the UI culture so the starting language does not depend on the machine's culture.
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
        Environment.CurrentDirectory = Drive.Root + "STEP/bin/Debug/net48";
        form = new Form1();
        form.Show();
    }

    /// <summary>
    /// Searches all nested controls and takes the first match. It throws if no control has that
    /// name.
    /// </summary>
    T C<T>(string name) where T : Control => (T)form.Controls.Find(name, true)[0];

    DataGridView Grid => C<DataGridView>("MCdataView");

    /// <summary>
    /// Polls every 5 ms while pumping messages, so form timers and callbacks run on this thread. It
    /// returns one last check, so a condition that becomes true at the deadline still counts.
    /// </summary>
    static bool Until(Func<bool> done, int ms = 5000)
    {
        for (var end = DateTime.Now.AddMilliseconds(ms); !done() && DateTime.Now < end; Thread.Sleep(5))
        {
            Application.DoEvents();
        }
        return done();
    }

    int Mark => drive.Lines().Count;

    bool Sent(int mark, string text, int ms = 5000) => Until(() => drive.Lines(mark).Any(l => l.Contains(text)), ms);

    // The register writes (function 6) printed since mark, as "addr A values V".
    List<string> Writes(int mark, int count) => Until(() => drive.Lines(mark).Count(l => l.Contains(" fn 6 ")) >= count) ? drive.Lines(mark).Where(l => l.Contains(" fn 6 ")).Select(l => l.Substring(l.IndexOf("addr"))).ToList() : null;

    // Raises an event by its protected On... method where no public call raises it (a mouse press, a finished edit).
    static void Raise(object target, string method, EventArgs args) => target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null).Invoke(target, new object[] { args });

    static readonly MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

    /// <summary>
    /// Compares the top-left pixel with LimeGreen. A box with no image gives null, which is not
    /// equal, so the result is false.
    /// </summary>
    bool Green(string name) => ((Bitmap)C<PictureBox>(name).Image)?.GetPixel(0, 0).ToArgb() == Color.LimeGreen.ToArgb();

    /// <summary>
    /// This only starts the connection; tests wait for the expected requests with Sent.
    /// </summary>
    void Connect()
    {
        C<ComboBox>("SerialportNO").Text = drive.Port;
        C<Button>("ConnectButton").PerformClick();
    }

    // Fills the program grid, one "command p1 p2 p3" per row, and ends the edit.
    void Program(params string[] rows)
    {
        // Cells fill columns 1 onward, leaving column 0 to the form.
        for (int r = 0; r < rows.Length; r++)
        {
            var cells = rows[r].Split(' ');
            for (int c = 0; c < cells.Length; c++)
            {
                Grid[c + 1, r].Value = cells[c];
            }
        }
        // One end-edit event on cell (1,0) stands for the whole fill, and Program() with no rows
        // raises only this.
        Raise(Grid, "OnCellEndEdit", new DataGridViewCellEventArgs(1, 0));
        // On the SM-110 page list, index 3 is Page_MultiCon.
        C<TabControl>("TabPage").SelectedIndex = 3;
    }

    /// <summary>
    /// Joins columns 0–4 with single spaces, and null cells become empty, so an empty row reads as
    /// four spaces.
    /// </summary>
    List<string> Rows(int count) => Enumerable.Range(0, count).Select(r => string.Join(" ", Enumerable.Range(0, 5).Select(c => Grid[c, r].Value))).ToList();

    // Types a set value into its cell and leaves the cell, as a person does.
    List<string> Edit(int row, string value)
    {
        var g = C<DataGridView>("dataGridSetting");
        return Dialogs.Close(() =>
        {
            // Moving the current cell back to column 0 ends the edit and commits the value, and
            // with it any validation dialog, which the call returns.
            g.CurrentCell = g[4, row];
            g.BeginEdit(true);
            g.EditingControl.Text = value;
            g.CurrentCell = g[0, row];
        });
    }

    // Types the file name into Mono's file dialog and accepts it.
    static Action<Form> Type(string file) => f =>
    {
        // The file-name box is the dialog's one editable drop-down combo box.
        f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
        ((Button)f.AcceptButton).PerformClick();
    };

    List<string> Click(string button, Action<Form> answer = null) => Dialogs.Close(() => C<Button>(button).PerformClick(), answer);

    [Fact]
    public void Start_Shows_Title_Models_And_Ports()
    {
        Assert.Equal("STEP v1.0.0.0", form.Text);
        Assert.Equal(new[] { "SM-110", "SM-310" }, C<ComboBox>("DeviceID").Items.Cast<string>());
        Assert.Equal(SerialPort.GetPortNames(), C<ComboBox>("SerialportNO").Items.Cast<string>());
        Assert.Equal("语言", C<Label>("label语言选择").Text);
    }

    [Fact]
    public void Refresh_Lists_The_Ports_Or_Says_There_Are_None()
    {
        var box = C<ComboBox>("SerialportNO");
        box.Items.Clear();
        var texts = Click("CommRefresh");
        // The expected result depends on whether the machine has any serial ports at all.
        if (SerialPort.GetPortNames().Length == 0)
        {
            Assert.Equal(new[] { "没有检测可用端口，请插入相关设备或者检查有关驱动是否安装？" }, texts);
        }
        else
        {
            Assert.Empty(texts);
            Assert.Equal(SerialPort.GetPortNames(), box.Items.Cast<string>());
        }
    }

    [Fact]
    public void Connect_Reads_Every_Parameter_And_Disconnect_Ends_It()
    {
        int mark = Mark;
        Connect();
        Assert.Equal("设备已连接", C<Label>("label73").Text);
        Assert.True(Green("pictureBox16"));
        // Fifteen holding-register reads are expected from unit 1 after connecting.
        Assert.All(new[] { 100, 101, 102, 103, 110, 111, 112, 113, 298, 299, 400, 406, 420, 423, 430 }, a => Assert.True(Sent(mark, $"unit 1 fn 3 addr {a} ")));
        Assert.Equal("0", C<DataGridView>("dataGridSetting")[3, 3].Value);
        // Index 1 of comboBox16 switches to English, which is why the later labels and messages
        // are in English. The check after it shows the switch sends only reads.
        C<ComboBox>("comboBox16").SelectedIndex = 1;
        Assert.DoesNotContain(drive.Lines(mark), l => !l.Contains(" fn 3 "));
        C<Button>("DisConnectButton").PerformClick();
        Assert.Equal("Disconnected", C<Label>("label73").Text);
        Assert.False(Green("pictureBox16"));
        C<ComboBox>("SerialportNO").Text = "";
        Assert.Equal(new[] { "Please select a valid port!" }, Click("ConnectButton"));
    }

    /// <summary>
    /// Waits up to 30 s for the Connect button to become enabled again, and returns the dialog
    /// texts the search raised.
    /// </summary>
    List<string> Search(Drive d)
    {
        C<ComboBox>("SerialportNO").Text = d.Port;
        return Dialogs.Close(() =>
        {
            C<Button>("SearchButton").PerformClick();
            Until(() => C<Button>("ConnectButton").Enabled, 30000);
        });
    }

    [Fact]
    public void Search_Finds_The_Unit_At_Address_3_And_Stops()
    {
        using (var d = new Drive(110, 3))
        {
            Assert.Equal(new[] { "找到设备！" }, Search(d));
            // Only unit 3 exists, and its reply at addr 150 with code 110 is the last request, so
            // the search stops there.
            Assert.Equal("unit 3 fn 3 addr 150 values 110", d.Lines().Last());
        }
    }

    [Fact]
    public void Search_Reports_None_When_No_Unit_Has_The_Model_Code()
    {
        using (var d = new Drive(999, Enumerable.Range(1, 250).ToArray()))
        {
            Assert.Equal(new[] { "没有找到设备！" }, Search(d));
            // Every unit answers with code 999, so the search probes all 250 and ends at unit 250.
            Assert.Equal("unit 250 fn 3 addr 150 values 999", d.Lines().Last());
        }
    }

    /// <summary>
    /// One digit per control, in the listed order, with 1 for enabled.
    /// </summary>
    string Enabled() => string.Concat("comboBox4 comboBox5 comboBox6 comboBox3 comboBox7 comboBox1 comboBox8 button1 button2 button3 button6 button5 button4 button8 comboBox11 comboBox12 comboBox10 comboBox9".Split(' ').Select(n => C<Control>(n).Enabled ? 1 : 0));

    string Axes() => string.Concat("panel1 radioButton1 radioButton2 radioButton3 radioButton4".Split(' ').Select(n => C<Control>(n).Visible ? 1 : 0));

    [Fact]
    public void Model_Switch_Changes_Pages_IO_Controls_And_Axes_And_Back()
    {
        var pages = C<TabControl>("TabPage").TabPages;
        C<ComboBox>("DeviceID").SelectedIndex = 1;
        Assert.Equal(new[] { "Page_Control", "Page_Para", "Page_IO" }, pages.Cast<TabPage>().Select(p => p.Name));
        // Trace: comboBox4/5/6/3 are on, comboBox7/1/8 are off, button1/2/3/6 are on, button5/4/8
        // are off, comboBox11/12 are on and comboBox10/9 are off.
        Assert.Equal("111100011110001100", Enabled());
        // For SM-310, panel1 and radioButton1–3 show, and radioButton4 stays hidden.
        Assert.Equal("11110", Axes());
        Assert.Equal(2, C<ComboBox>("comboBox2").Items.Count);
        C<ComboBox>("DeviceID").SelectedIndex = 0;
        Assert.Equal(new[] { "Page_Control", "Page_Para", "Page_IO", "Page_MultiCon", "Page_Chart" }, pages.Cast<TabPage>().Select(p => p.Name));
        Assert.Equal("111111111111111111", Enabled());
        Assert.Equal("00000", Axes());
        Assert.Equal(3, C<ComboBox>("comboBox2").Items.Count);
    }

    [Fact]
    public void Axis_Button_Reads_From_Its_Unit()
    {
        // Switches models three times, so the checks run after a round trip back to SM-310.
        C<ComboBox>("DeviceID").SelectedIndex = 1;
        C<ComboBox>("DeviceID").SelectedIndex = 0;
        C<ComboBox>("DeviceID").SelectedIndex = 1;
        int mark = Mark;
        Connect();
        // The default Drive answers only as units 1 and 3, so the read of unit 2 is printed as
        // silent.
        Assert.True(Sent(mark, "unit 2 fn 3 addr 100: silent"));
        C<RadioButton>("radioButton2").Checked = true;
        // Choosing radioButton2 moves the reads to unit 3.
        Assert.True(Sent(mark, "unit 3 fn 3 addr 430 "));
        C<ListBox>("listBox1").SelectedIndex = 2;
        // Group 2 row 0 is register 298, which reads "3" from unit 3.
        Assert.Equal("3", C<DataGridView>("dataGridSetting")[3, 0].Value);
    }

    [Fact]
    public void Language_Switch_Converts_Texts_Keeps_Choices_And_Is_Read_At_Next_Start()
    {
        Program("速度 100", "段落结束", "延时 200");
        C<ListBox>("listBox1").SelectedIndex = 2;
        C<ComboBox>("comboBox2").SelectedIndex = 1;
        // Index 1 switches to English, and the grid commands, lists, labels and chart series
        // convert.
        C<ComboBox>("comboBox16").SelectedIndex = 1;
        Assert.Equal("Languages", C<Label>("label语言选择").Text);
        Assert.Equal("Disconnected", C<Label>("label73").Text);
        // After the end row, column 0 shows 1 instead of 0.
        Assert.Equal(new[] { "0 Speed 100  ", "0 Program end   ", "1 Delay 200  " }, Rows(3));
        Assert.Equal("P3 Communication", C<ListBox>("listBox1").SelectedItem);
        Assert.Equal("Modbus", C<ComboBox>("comboBox2").SelectedItem);
        Assert.Equal("Address", C<DataGridView>("dataGridSetting")[1, 0].Value);
        Assert.Equal(new[] { "Real-time data 1", "Real-time data 2" }, C<Chart>("chart1").Series.Select(s => s.Name));
        // A command typed in English stays as typed after the edit ends.
        Grid[1, 0].Value = "Delay";
        Program();
        Assert.Equal(new[] { "0 Delay 100  ", "0 Program end   ", "1 Delay 200  " }, Rows(3));
        // The reopened form shows English despite the zh-CN culture, because the switch was stored
        // in the settings.
        Start();
        Assert.Equal("Languages", C<Label>("label语言选择").Text);
        Assert.Equal("English", C<ComboBox>("comboBox16").SelectedItem);
    }

    [Fact]
    public void Parameters_Show_Group_And_Write_Sends_Only_Changed_Values()
    {
        Connect();
        C<TabControl>("TabPage").SelectedIndex = 1;
        C<ListBox>("listBox1").SelectedIndex = 2;
        var g = C<DataGridView>("dataGridSetting");
        g.CurrentCell = g[4, 1];
        Assert.Equal("4800、9600、14400、19200、38400、57600、115200", C<TextBox>("PrarNote").Text);
        // Each row reads as address, name, range, read value and set value.
        Assert.Equal(new[] { "298 通信地址 1～250 1 1", "299 波特率 4800～115200 0 0" }, g.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))));
        Assert.Empty(Edit(1, "115200"));
        Assert.Equal(Color.Yellow, g[4, 1].Style.BackColor);
        int mark = Mark;
        Assert.Empty(Click("buttonWrite"));
        // 115200 = 1 × 65536 + 49664, so it goes out in one function-16 write as low word 49664
        // and high word 1.
        Assert.True(Sent(mark, "unit 1 fn 16 addr 299 values 49664 1"));
        // Exactly one request in this span is not a read, so the unchanged row 298 is not written.
        Assert.Single(drive.Lines(mark), l => !l.Contains(" fn 3 "));
        Assert.Equal("115200", g[3, 1].Value);
        Assert.Equal(Color.White, g[4, 1].Style.BackColor);
    }

    [Fact]
    public void Parameter_Write_Keeps_The_Next_Parameter_On_The_Drive()
    {
        Connect();
        C<TabControl>("TabPage").SelectedIndex = 1;
        C<ListBox>("listBox1").SelectedIndex = 0;
        var g = C<DataGridView>("dataGridSetting");
        Edit(2, "4000");
        Click("buttonWrite");
        Edit(1, "1600");
        int mark = Mark;
        Assert.Empty(Click("buttonWrite"));
        // This single function-6 write changes only addr 101. The check after it shows row 2 keeps
        // the 4000 written earlier.
        Assert.True(Sent(mark, "unit 1 fn 6 addr 101 values 1600"));
        Assert.Equal(new[] { "1600", "4000" }, new[] { g[3, 1].Value, g[3, 2].Value });
    }

    [Fact]
    public void Parameter_Out_Of_Range_Or_Not_Standard_Or_Not_A_Number_Keeps_The_Old_Set_Value()
    {
        C<ListBox>("listBox1").SelectedIndex = 2;
        var g = C<DataGridView>("dataGridSetting");
        // This test never connects; validation alone rejects 300 against the range 1–250.
        Assert.Equal(new[] { "参数范围：1 ～ 250" }, Edit(0, "300"));
        Assert.Equal("1", g[4, 0].Value);
        Assert.Equal(Color.White, g[4, 0].Style.BackColor);
        Assert.Empty(Edit(1, "9600"));
        Assert.Equal(new[] { "通信波特率必须设定为标准值！" }, Edit(1, "12345"));
        Assert.Equal("9600", g[4, 1].Value);
        Assert.Equal(new[] { "请输入有效的数字！" }, Edit(1, "abc"));
        Assert.Equal("9600", g[4, 1].Value);
        // The cell stays yellow because 9600 still differs from the read value.
        Assert.Equal(Color.Yellow, g[4, 1].Style.BackColor);
    }

    [Fact]
    public void IO_Functions_And_Forced_Inputs_Write_And_Leds_Follow_The_Drive()
    {
        Connect();
        int mark = Mark;
        C<ComboBox>("comboBox4").SelectedIndex = 2;
        C<ComboBox>("comboBox11").SelectedIndex = 3;
        Raise(C<Button>("button1"), "OnMouseDown", left);
        Raise(C<Button>("button1"), "OnMouseUp", left);
        // Trace: comboBox4 index 2 writes 2 to 400, comboBox11 index 3 writes 3 to 420, and the
        // press and release write 1 and then 0 to 440.
        Assert.Equal(new[] { "addr 400 values 2", "addr 420 values 3", "addr 440 values 1", "addr 440 values 0" }, Writes(mark, 4));
        Assert.False(Green("pictureBox1"));
        var m = new STEP_Modbus_LIB.STEP_Modbus();
        m.CommConect("ModbusRTU", null, drive.Port, 19200);
        // A second client writes 5, binary 101, to register 430 on the stub.
        m.WriteSingleRegister(1, 430, 5);
        m.CommDisconnect();
        Assert.True(Until(() => Green("pictureBox1")));
        // With 5, pictureBox1 and pictureBox3 turn green, giving "1010000".
        Assert.Equal("1010000", string.Concat(Enumerable.Range(1, 7).Select(i => Green("pictureBox" + i) ? 1 : 0)));
    }

    [Fact]
    public void Control_Buttons_And_Modes_Write_Their_Registers()
    {
        Connect();
        int mark = Mark;
        foreach (var name in new[] { "buttonEnable", "buttonDisable", "buttonHome", "buttonRun" })
        {
            C<Button>(name).PerformClick();
        }
        foreach (var name in new[] { "buttonJogP", "buttonJogN" })
        {
            Raise(C<Button>(name), "OnMouseDown", left);
            Raise(C<Button>(name), "OnMouseUp", left);
        }
        C<ComboBox>("comboBox2").SelectedIndex = 2;
        C<ComboBox>("comboBox17").SelectedIndex = 3;
        // Trace: the four clicks write 1, 2, 3 and 7. The jog presses and releases write 8, 6, 9
        // and 6. The two combo boxes then write 2 to 100 and 3 to 112.
        Assert.Equal(new[] { 1, 2, 3, 7, 8, 6, 9, 6 }.Select(v => "addr 323 values " + v).Concat(new[] { "addr 100 values 2", "addr 112 values 3" }), Writes(mark, 10));
        C<Button>("DisConnectButton").PerformClick();
        // After disconnecting, a jog release shows the send-failure message.
        Assert.Equal(new[] { "命令发送失败，请重新连接" }, Dialogs.Close(() => Raise(C<Button>("buttonJogP"), "OnMouseUp", left)));
    }

    [Fact]
    public void Program_Grid_Context_Menu_Action_Editor_And_Go_To_Row()
    {
        Program("速度 100", "延时 200", "段落结束");
        // The menu is read through reflection from a private field.
        var menu = (ContextMenuStrip)typeof(Form1).GetField("contextMenuStrip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        Action<int, string> pick = (row, item) =>
        {
            Grid.ClearSelection();
            Grid.Rows[row].Selected = true;
            // Mono counts only cells selected one by one as selected cells.
            foreach (DataGridViewCell c in Grid.Rows[row].Cells) c.Selected = true;
            Assert.Empty(Dialogs.Close(() => menu.Items[item].PerformClick()));
        };
        Grid.Rows[0].Selected = true; // as the double-click's first press does
        // Double-clicking row 0's header opens an editor titled with the row's command. The answer
        // sets its number to 42 and accepts, so row 0 becomes 速度 42.
        Assert.Equal(new[] { "速度" }, Dialogs.Close(() => Raise(Grid, "OnRowHeaderMouseDoubleClick", new DataGridViewCellMouseEventArgs(-1, 0, 0, 0, left)), f =>
        {
            f.Controls.OfType<NumericUpDown>().First().Value = 42;
            ((Button)f.AcceptButton).PerformClick();
        }));
        pick(1, "copy");
        pick(3, "past");
        // Pasting row 1's copy at row 3 gives "1 延时 200", because it falls after the end row.
        Assert.Equal(new[] { "0 速度 42  ", "0 延时 200  ", "0 段落结束   ", "1 延时 200  " }, Rows(4));
        pick(1, "insert");
        pick(1, "delete");
        pick(3, "cut");
        pick(0, "insertcopy");
        // Trace: insert at 1 adds an empty row, delete at 1 removes it, cut at 3 takes 延时 200, and
        // insertcopy at 0 puts that row first.
        Assert.Equal(new[] { "0 延时 200  ", "0 速度 42  ", "0 延时 200  ", "0 段落结束   ", "    " }, Rows(5));
        // Inserting and deleting leave the grid at 64 rows.
        Assert.Equal(64, Grid.Rows.Count);
        Clipboard.SetText("4\t0\t速度\r\n5\t0\t延时\r\n");
        pick(4, "past");
        // Two tab-separated clipboard lines pasted at row 4 fill rows 4 and 5.
        Assert.Equal(new[] { "1 速度 0  ", "1 延时 0  " }, Rows(6).Skip(4));
        C<TextBox>("textBox39").Text = "5";
        // Typing a row number into textBox39 selects that row alone.
        Assert.Equal(5, Grid.SelectedRows.Cast<DataGridViewRow>().Single().Index);
    }

    [Fact]
    public void Program_Write_Read_Save_And_Open_Give_The_Same_Program()
    {
        Connect();
        Program("相对运动 100000", "速度 -300", "加减速选择 2", "延时 1000", "加速度 500", "条件跳转 2 5 3", "循环 1 10", "段落结束", "减速停止");
        int mark = Mark;
        Assert.Equal(new[] { "多段数据写入成功！" }, Click("buttonCheck"));
        // Trace: each command code is followed by its values. 100000 = 1 × 65536 + 34464 gives 1
        // 34464 1, and -300 is sent as 65536 − 300 = 65236. The three jump values end in 773 = 3 ×
        // 256 + 5. Sixteen words go to 1024, and the rest go to 1040.
        Assert.True(Sent(mark, "unit 1 fn 16 addr 1024 values 1 34464 1 2 65236 3 2 4 1000 5 500 6 2 773 7 1"));
        Assert.True(Until(() => drive.Lines(mark).Contains("unit 1 fn 16 addr 1040 values 10 8 9 0")));
        Assert.Equal(new[] { "addr 323 values 14", "addr 323 values 15" }, Writes(mark, 2));
        Grid.Rows.Clear();
        Assert.Equal(new[] { "多段数据读取成功！" }, Click("button14"));
        // The speed comes back as the unsigned word LoadMCData decodes.
        var program = new[] { "0 相对运动 100000  ", "0 速度 65236  ", "0 加减速选择 2  ", "0 延时 1000  ", "0 加速度 500  ", "0 条件跳转 2 5 3", "0 循环 1 10 ", "0 段落结束   ", "1 减速停止   ", "    " };
        Assert.Equal(program, Rows(10));
        string file = drive.Port + ".dat";
        // Saves to a file whose name is typed into the file dialog.
        Click("button30", Type(file));
        Grid.Rows.Clear();
        // The first text is the file dialog's title, answered by Type. The second text is the
        // completion message.
        Assert.Equal(new[] { "打开文件", "数据导入完成！" }, Click("button31", Type(file)));
        Assert.Equal(program, Rows(10));
        var m = new STEP_Modbus_LIB.STEP_Modbus();
        m.CommConect("ModbusRTU", null, drive.Port, 19200);
        // Addr 1041 held the end code 8. Writing 99 there makes the read stop after the loop row,
        // so only seven rows return.
        m.WriteSingleRegister(1, 1041, 99);
        m.CommDisconnect();
        Assert.Equal(new[] { "多段数据读取成功！" }, Click("button14"));
        Assert.Equal(program.Take(7).Concat(new[] { "    " }), Rows(8));
    }

    [Fact]
    public void Program_Write_Stops_At_A_Row_Out_Of_Range_And_Sends_Nothing()
    {
        Connect();
        Program("速度 100", "延时 0", "段落结束");
        int mark = Mark;
        Assert.Equal(new[] { "多段数据格式错误或超范围，请重新检查" }, Click("buttonCheck"));
        // Row 1, 延时 0, fails the check and ends up selected.
        Assert.Equal(1, Grid.SelectedRows.Cast<DataGridViewRow>().Single().Index);
        Assert.False(Until(() => drive.Lines(mark).Any(l => !l.Contains(" fn 3 ")), 500));
    }

    // Mono stores a command list closed without a choice as "": that row ends the program, as an empty one does.
    [Fact]
    public void Program_Ends_At_An_Empty_Command_Cell()
    {
        Connect();
        Program("速度 100", "", "延时 200");
        // Rows after the empty command show an empty column 0.
        Assert.Equal(new[] { "0 速度 100  ", "    ", " 延时 200  " }, Rows(3));
        int mark = Mark;
        Assert.Equal(new[] { "多段数据写入成功！" }, Click("buttonCheck"));
        // Only the speed row is written before the terminating 0.
        Assert.True(Until(() => drive.Lines(mark).Contains("unit 1 fn 16 addr 1024 values 2 100 0")));
    }

    [Fact]
    public void Open_Rejects_More_Than_60_Lines_And_An_Unknown_Command()
    {
        Program("速度 100");
        string file = drive.Port + "2.dat";
        var gb2312 = System.Text.Encoding.GetEncoding("gb2312");
        // 61 lines, one over the limit, are rejected, and the grid keeps its program.
        File.WriteAllText(file, string.Concat(Enumerable.Repeat("0\t延时\t5\t\t\t\n", 61)), gb2312);
        Assert.Equal(new[] { "打开文件", "无效数据！" }, Click("button31", Type(file)));
        Assert.Equal("0 速度 100  ", Rows(1)[0]);
        File.WriteAllText(file, "0\t延时\t5\t\t\t\n0\t跳舞\t1\t\t\t\n", gb2312);
        Assert.Equal(new[] { "打开文件", "无效数据！" }, Click("button31", Type(file)));
        // The valid first line is loaded before the unknown command stops the import, and the row
        // after it ends up empty.
        Assert.Equal(new[] { "0 延时 5  ", "    " }, Rows(2));
    }

    [Fact]
    public void Chart_Samples_The_Chosen_Signals_Hides_And_Pauses()
    {
        Connect();
        C<TabControl>("TabPage").SelectedIndex = 4;
        C<ComboBox>("comboBox15").SelectedIndex = 2;
        C<ComboBox>("comboBox14").SelectedIndex = 1;
        int mark = Mark;
        // Selecting the signals starts two-word reads of addr 500 along with reads of addr 110.
        Assert.True(Sent(mark, "unit 1 fn 3 addr 500 values 0 0"));
        Assert.True(Sent(mark, "unit 1 fn 3 addr 110 "));
        C<CheckBox>("checkBox3").Checked = false;
        Assert.False(C<Chart>("chart1").Series["实时数据1"].Enabled);
        C<Button>("button9").PerformClick();
        Assert.Equal("继续显示", C<Button>("button9").Text);
        mark = Mark;
        // While paused, polling of addr 430 goes on, but addr 500 is not read within 600 ms.
        Assert.True(Sent(mark, "addr 430"));
        Assert.False(Sent(mark, "addr 500", 600));
    }
}
