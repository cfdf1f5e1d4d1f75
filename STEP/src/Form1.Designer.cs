namespace STEP
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.LOGOBox = new System.Windows.Forms.PictureBox();
            this.labelModel = new System.Windows.Forms.Label();
            this.DeviceID = new System.Windows.Forms.ComboBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.SerialportNO = new System.Windows.Forms.ComboBox();
            this.CommRefresh = new System.Windows.Forms.Button();
            this.ConnectButton = new System.Windows.Forms.Button();
            this.DisConnectButton = new System.Windows.Forms.Button();
            this.SearchButton = new System.Windows.Forms.Button();
            this.pictureBox16 = new System.Windows.Forms.PictureBox();
            this.label73 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.label语言选择 = new System.Windows.Forms.Label();
            this.comboBox16 = new System.Windows.Forms.ComboBox();
            this.textBox30 = new System.Windows.Forms.TextBox();
            this.TabPage = new System.Windows.Forms.TabControl();
            this.Page_Control = new System.Windows.Forms.TabPage();
            this.Page_Para = new System.Windows.Forms.TabPage();
            this.Page_IO = new System.Windows.Forms.TabPage();
            this.Page_MultiCon = new System.Windows.Forms.TabPage();
            this.Page_Chart = new System.Windows.Forms.TabPage();
            this.labelMode = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.labelOrigin = new System.Windows.Forms.Label();
            this.comboBox17 = new System.Windows.Forms.ComboBox();
            this.buttonEnable = new System.Windows.Forms.Button();
            this.buttonDisable = new System.Windows.Forms.Button();
            this.buttonHome = new System.Windows.Forms.Button();
            this.buttonRun = new System.Windows.Forms.Button();
            this.buttonJogP = new System.Windows.Forms.Button();
            this.buttonJogN = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.dataGridSetting = new System.Windows.Forms.DataGridView();
            this.ParaAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParaName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParaRange = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParaValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParaSet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PrarNote = new System.Windows.Forms.TextBox();
            this.buttonWrite = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.labelInForce = new System.Windows.Forms.Label();
            this.labelInFunc = new System.Windows.Forms.Label();
            this.labelInState = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button2 = new System.Windows.Forms.Button();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.button3 = new System.Windows.Forms.Button();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.button6 = new System.Windows.Forms.Button();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.button5 = new System.Windows.Forms.Button();
            this.comboBox7 = new System.Windows.Forms.ComboBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.button4 = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.button8 = new System.Windows.Forms.Button();
            this.comboBox8 = new System.Windows.Forms.ComboBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.labelOut1 = new System.Windows.Forms.Label();
            this.comboBox11 = new System.Windows.Forms.ComboBox();
            this.labelOut2 = new System.Windows.Forms.Label();
            this.comboBox12 = new System.Windows.Forms.ComboBox();
            this.labelOut3 = new System.Windows.Forms.Label();
            this.comboBox10 = new System.Windows.Forms.ComboBox();
            this.labelOut4 = new System.Windows.Forms.Label();
            this.comboBox9 = new System.Windows.Forms.ComboBox();
            this.button14 = new System.Windows.Forms.Button();
            this.buttonCheck = new System.Windows.Forms.Button();
            this.button31 = new System.Windows.Forms.Button();
            this.button30 = new System.Windows.Forms.Button();
            this.labelRow = new System.Windows.Forms.Label();
            this.textBox39 = new System.Windows.Forms.TextBox();
            this.MCdataView = new System.Windows.Forms.DataGridView();
            this.MCSegment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MCCommand = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.MCParam1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MCParam2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MCParam3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MCNote = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.comboBox15 = new System.Windows.Forms.ComboBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.comboBox14 = new System.Windows.Forms.ComboBox();
            this.button9 = new System.Windows.Forms.Button();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copy = new System.Windows.Forms.ToolStripMenuItem();
            this.past = new System.Windows.Forms.ToolStripMenuItem();
            this.cut = new System.Windows.Forms.ToolStripMenuItem();
            this.delete = new System.Windows.Forms.ToolStripMenuItem();
            this.insert = new System.Windows.Forms.ToolStripMenuItem();
            this.insertcopy = new System.Windows.Forms.ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.timerserch = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MCdataView)).BeginInit();
            this.SuspendLayout();

            this.LOGOBox.Name = "LOGOBox";
            this.LOGOBox.Location = new System.Drawing.Point(8, 6);
            this.LOGOBox.Size = new System.Drawing.Size(120, 60);
            this.LOGOBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

            resources.ApplyResources(this.labelModel, "labelModel");
            this.labelModel.Name = "labelModel";
            this.labelModel.AutoSize = true;
            this.labelModel.Location = new System.Drawing.Point(140, 13);

            this.DeviceID.Name = "DeviceID";
            this.DeviceID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DeviceID.Location = new System.Drawing.Point(185, 9);
            this.DeviceID.Size = new System.Drawing.Size(100, 21);
            this.DeviceID.SelectedIndexChanged += new System.EventHandler(this.DeviceID_SelectedIndexChanged);

            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(298, 13);

            this.SerialportNO.Name = "SerialportNO";
            this.SerialportNO.Location = new System.Drawing.Point(340, 9);
            this.SerialportNO.Size = new System.Drawing.Size(120, 21);

            resources.ApplyResources(this.CommRefresh, "CommRefresh");
            this.CommRefresh.Name = "CommRefresh";
            this.CommRefresh.Location = new System.Drawing.Point(470, 8);
            this.CommRefresh.Size = new System.Drawing.Size(75, 25);
            this.CommRefresh.Click += new System.EventHandler(this.CommRefresh_Click);

            resources.ApplyResources(this.ConnectButton, "ConnectButton");
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.Location = new System.Drawing.Point(550, 8);
            this.ConnectButton.Size = new System.Drawing.Size(75, 25);
            this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);

            resources.ApplyResources(this.DisConnectButton, "DisConnectButton");
            this.DisConnectButton.Name = "DisConnectButton";
            this.DisConnectButton.Location = new System.Drawing.Point(630, 8);
            this.DisConnectButton.Size = new System.Drawing.Size(80, 25);
            this.DisConnectButton.Click += new System.EventHandler(this.DisConnectButton_Click);

            resources.ApplyResources(this.SearchButton, "SearchButton");
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Location = new System.Drawing.Point(715, 8);
            this.SearchButton.Size = new System.Drawing.Size(75, 25);
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);

            this.pictureBox16.Name = "pictureBox16";
            this.pictureBox16.Location = new System.Drawing.Point(802, 12);
            this.pictureBox16.Size = new System.Drawing.Size(16, 16);

            resources.ApplyResources(this.label73, "label73");
            this.label73.Name = "label73";
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(825, 13);

            this.panel1.Controls.Add(this.radioButton1);
            this.panel1.Controls.Add(this.radioButton2);
            this.panel1.Controls.Add(this.radioButton3);
            this.panel1.Controls.Add(this.radioButton4);
            this.panel1.Name = "panel1";
            this.panel1.Location = new System.Drawing.Point(135, 36);
            this.panel1.Size = new System.Drawing.Size(360, 28);

            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Location = new System.Drawing.Point(5, 4);
            this.radioButton1.Size = new System.Drawing.Size(80, 20);
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);

            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Location = new System.Drawing.Point(90, 4);
            this.radioButton2.Size = new System.Drawing.Size(80, 20);
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);

            resources.ApplyResources(this.radioButton3, "radioButton3");
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Location = new System.Drawing.Point(175, 4);
            this.radioButton3.Size = new System.Drawing.Size(80, 20);
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);

            resources.ApplyResources(this.radioButton4, "radioButton4");
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Location = new System.Drawing.Point(260, 4);
            this.radioButton4.Size = new System.Drawing.Size(80, 20);
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);

            resources.ApplyResources(this.label语言选择, "label语言选择");
            this.label语言选择.Name = "label语言选择";
            this.label语言选择.AutoSize = true;
            this.label语言选择.Location = new System.Drawing.Point(802, 44);

            this.comboBox16.Name = "comboBox16";
            this.comboBox16.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox16.Location = new System.Drawing.Point(870, 40);
            this.comboBox16.Size = new System.Drawing.Size(100, 21);
            this.comboBox16.Items.AddRange(new object[] { "中文", "English" });
            this.comboBox16.SelectedIndexChanged += new System.EventHandler(this.comboBox16_SelectedIndexChanged);

            this.textBox30.Name = "textBox30";
            this.textBox30.Location = new System.Drawing.Point(520, 40);
            this.textBox30.Visible = false;

            this.TabPage.Controls.Add(this.Page_Control);
            this.TabPage.Controls.Add(this.Page_Para);
            this.TabPage.Controls.Add(this.Page_IO);
            this.TabPage.Controls.Add(this.Page_MultiCon);
            this.TabPage.Controls.Add(this.Page_Chart);
            this.TabPage.Name = "TabPage";
            this.TabPage.Location = new System.Drawing.Point(8, 72);
            this.TabPage.Size = new System.Drawing.Size(984, 620);

            resources.ApplyResources(this.Page_Control, "Page_Control");
            this.Page_Control.Controls.Add(this.labelMode);
            this.Page_Control.Controls.Add(this.comboBox2);
            this.Page_Control.Controls.Add(this.labelOrigin);
            this.Page_Control.Controls.Add(this.comboBox17);
            this.Page_Control.Controls.Add(this.buttonEnable);
            this.Page_Control.Controls.Add(this.buttonDisable);
            this.Page_Control.Controls.Add(this.buttonHome);
            this.Page_Control.Controls.Add(this.buttonRun);
            this.Page_Control.Controls.Add(this.buttonJogP);
            this.Page_Control.Controls.Add(this.buttonJogN);
            this.Page_Control.Name = "Page_Control";

            resources.ApplyResources(this.Page_Para, "Page_Para");
            this.Page_Para.Controls.Add(this.listBox1);
            this.Page_Para.Controls.Add(this.dataGridSetting);
            this.Page_Para.Controls.Add(this.PrarNote);
            this.Page_Para.Controls.Add(this.buttonWrite);
            this.Page_Para.Name = "Page_Para";

            resources.ApplyResources(this.Page_IO, "Page_IO");
            this.Page_IO.Controls.Add(this.groupBox3);
            this.Page_IO.Controls.Add(this.groupBox8);
            this.Page_IO.Name = "Page_IO";

            resources.ApplyResources(this.Page_MultiCon, "Page_MultiCon");
            this.Page_MultiCon.Controls.Add(this.button14);
            this.Page_MultiCon.Controls.Add(this.buttonCheck);
            this.Page_MultiCon.Controls.Add(this.button31);
            this.Page_MultiCon.Controls.Add(this.button30);
            this.Page_MultiCon.Controls.Add(this.labelRow);
            this.Page_MultiCon.Controls.Add(this.textBox39);
            this.Page_MultiCon.Controls.Add(this.MCdataView);
            this.Page_MultiCon.Name = "Page_MultiCon";

            resources.ApplyResources(this.Page_Chart, "Page_Chart");
            this.Page_Chart.Controls.Add(this.checkBox3);
            this.Page_Chart.Controls.Add(this.comboBox15);
            this.Page_Chart.Controls.Add(this.checkBox4);
            this.Page_Chart.Controls.Add(this.comboBox14);
            this.Page_Chart.Controls.Add(this.button9);
            this.Page_Chart.Controls.Add(this.chart1);
            this.Page_Chart.Name = "Page_Chart";

            resources.ApplyResources(this.labelMode, "labelMode");
            this.labelMode.Name = "labelMode";
            this.labelMode.AutoSize = true;
            this.labelMode.Location = new System.Drawing.Point(20, 24);

            this.comboBox2.Name = "comboBox2";
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Location = new System.Drawing.Point(120, 20);
            this.comboBox2.Size = new System.Drawing.Size(180, 21);
            this.comboBox2.Tag = "100";
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.input_SelectedIndexChanged);

            resources.ApplyResources(this.labelOrigin, "labelOrigin");
            this.labelOrigin.Name = "labelOrigin";
            this.labelOrigin.AutoSize = true;
            this.labelOrigin.Location = new System.Drawing.Point(20, 60);

            this.comboBox17.Name = "comboBox17";
            this.comboBox17.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox17.Location = new System.Drawing.Point(120, 56);
            this.comboBox17.Size = new System.Drawing.Size(180, 21);
            this.comboBox17.Tag = "112";
            this.comboBox17.SelectedIndexChanged += new System.EventHandler(this.input_SelectedIndexChanged);

            resources.ApplyResources(this.buttonEnable, "buttonEnable");
            this.buttonEnable.Name = "buttonEnable";
            this.buttonEnable.Location = new System.Drawing.Point(20, 110);
            this.buttonEnable.Size = new System.Drawing.Size(100, 30);
            this.buttonEnable.Tag = "1";
            this.buttonEnable.Click += new System.EventHandler(this.ACT_Click);

            resources.ApplyResources(this.buttonDisable, "buttonDisable");
            this.buttonDisable.Name = "buttonDisable";
            this.buttonDisable.Location = new System.Drawing.Point(130, 110);
            this.buttonDisable.Size = new System.Drawing.Size(100, 30);
            this.buttonDisable.Tag = "2";
            this.buttonDisable.Click += new System.EventHandler(this.ACT_Click);

            resources.ApplyResources(this.buttonHome, "buttonHome");
            this.buttonHome.Name = "buttonHome";
            this.buttonHome.Location = new System.Drawing.Point(240, 110);
            this.buttonHome.Size = new System.Drawing.Size(100, 30);
            this.buttonHome.Tag = "3";
            this.buttonHome.Click += new System.EventHandler(this.ACT_Click);

            resources.ApplyResources(this.buttonRun, "buttonRun");
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Location = new System.Drawing.Point(350, 110);
            this.buttonRun.Size = new System.Drawing.Size(100, 30);
            this.buttonRun.Tag = "7";
            this.buttonRun.Click += new System.EventHandler(this.ACT_Click);

            resources.ApplyResources(this.buttonJogP, "buttonJogP");
            this.buttonJogP.Name = "buttonJogP";
            this.buttonJogP.Location = new System.Drawing.Point(20, 160);
            this.buttonJogP.Size = new System.Drawing.Size(100, 30);
            this.buttonJogP.Tag = "8";
            this.buttonJogP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.JOG_MouseDown);
            this.buttonJogP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.JOG_MouseUp);

            resources.ApplyResources(this.buttonJogN, "buttonJogN");
            this.buttonJogN.Name = "buttonJogN";
            this.buttonJogN.Location = new System.Drawing.Point(130, 160);
            this.buttonJogN.Size = new System.Drawing.Size(100, 30);
            this.buttonJogN.Tag = "9";
            this.buttonJogN.MouseDown += new System.Windows.Forms.MouseEventHandler(this.JOG_MouseDown);
            this.buttonJogN.MouseUp += new System.Windows.Forms.MouseEventHandler(this.JOG_MouseUp);

            this.listBox1.Name = "listBox1";
            this.listBox1.Location = new System.Drawing.Point(6, 6);
            this.listBox1.Size = new System.Drawing.Size(160, 580);
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);

            this.dataGridSetting.Name = "dataGridSetting";
            this.dataGridSetting.AllowUserToAddRows = false;
            this.dataGridSetting.RowHeadersVisible = false;
            this.dataGridSetting.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.ParaAddr, this.ParaName, this.ParaRange, this.ParaValue, this.ParaSet });
            this.dataGridSetting.Location = new System.Drawing.Point(172, 6);
            this.dataGridSetting.Size = new System.Drawing.Size(796, 430);
            this.dataGridSetting.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridSetting_CellEnter);
            // Mono raises CellValidated before it stores the typed text, so the check runs once the edit ends.
            this.dataGridSetting.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridSetting_CellValidated);
            this.dataGridSetting.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridSetting_EditingControlShowing);

            resources.ApplyResources(this.ParaAddr, "ParaAddr");
            this.ParaAddr.Name = "ParaAddr";
            this.ParaAddr.ReadOnly = true;
            this.ParaAddr.Width = 70;

            resources.ApplyResources(this.ParaName, "ParaName");
            this.ParaName.Name = "ParaName";
            this.ParaName.ReadOnly = true;
            this.ParaName.Width = 200;

            resources.ApplyResources(this.ParaRange, "ParaRange");
            this.ParaRange.Name = "ParaRange";
            this.ParaRange.ReadOnly = true;
            this.ParaRange.Width = 200;

            resources.ApplyResources(this.ParaValue, "ParaValue");
            this.ParaValue.Name = "ParaValue";
            this.ParaValue.ReadOnly = true;
            this.ParaValue.Width = 130;

            resources.ApplyResources(this.ParaSet, "ParaSet");
            this.ParaSet.Name = "ParaSet";
            this.ParaSet.Width = 130;

            this.PrarNote.Name = "PrarNote";
            this.PrarNote.Multiline = true;
            this.PrarNote.ReadOnly = true;
            this.PrarNote.Location = new System.Drawing.Point(172, 442);
            this.PrarNote.Size = new System.Drawing.Size(680, 144);

            resources.ApplyResources(this.buttonWrite, "buttonWrite");
            this.buttonWrite.Name = "buttonWrite";
            this.buttonWrite.Location = new System.Drawing.Point(868, 442);
            this.buttonWrite.Size = new System.Drawing.Size(100, 30);
            this.buttonWrite.Click += new System.EventHandler(this.buttonWrite_Click);

            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.labelInForce);
            this.groupBox3.Controls.Add(this.labelInFunc);
            this.groupBox3.Controls.Add(this.labelInState);
            this.groupBox3.Controls.Add(this.button1);
            this.groupBox3.Controls.Add(this.comboBox4);
            this.groupBox3.Controls.Add(this.pictureBox1);
            this.groupBox3.Controls.Add(this.button2);
            this.groupBox3.Controls.Add(this.comboBox5);
            this.groupBox3.Controls.Add(this.pictureBox2);
            this.groupBox3.Controls.Add(this.button3);
            this.groupBox3.Controls.Add(this.comboBox6);
            this.groupBox3.Controls.Add(this.pictureBox3);
            this.groupBox3.Controls.Add(this.button6);
            this.groupBox3.Controls.Add(this.comboBox3);
            this.groupBox3.Controls.Add(this.pictureBox4);
            this.groupBox3.Controls.Add(this.button5);
            this.groupBox3.Controls.Add(this.comboBox7);
            this.groupBox3.Controls.Add(this.pictureBox5);
            this.groupBox3.Controls.Add(this.button4);
            this.groupBox3.Controls.Add(this.comboBox1);
            this.groupBox3.Controls.Add(this.pictureBox6);
            this.groupBox3.Controls.Add(this.button8);
            this.groupBox3.Controls.Add(this.comboBox8);
            this.groupBox3.Controls.Add(this.pictureBox7);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Location = new System.Drawing.Point(10, 10);
            this.groupBox3.Size = new System.Drawing.Size(380, 330);

            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.Controls.Add(this.labelOut1);
            this.groupBox8.Controls.Add(this.comboBox11);
            this.groupBox8.Controls.Add(this.labelOut2);
            this.groupBox8.Controls.Add(this.comboBox12);
            this.groupBox8.Controls.Add(this.labelOut3);
            this.groupBox8.Controls.Add(this.comboBox10);
            this.groupBox8.Controls.Add(this.labelOut4);
            this.groupBox8.Controls.Add(this.comboBox9);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Location = new System.Drawing.Point(400, 10);
            this.groupBox8.Size = new System.Drawing.Size(320, 190);

            resources.ApplyResources(this.labelInForce, "labelInForce");
            this.labelInForce.Name = "labelInForce";
            this.labelInForce.AutoSize = true;
            this.labelInForce.Location = new System.Drawing.Point(15, 22);

            resources.ApplyResources(this.labelInFunc, "labelInFunc");
            this.labelInFunc.Name = "labelInFunc";
            this.labelInFunc.AutoSize = true;
            this.labelInFunc.Location = new System.Drawing.Point(120, 22);

            resources.ApplyResources(this.labelInState, "labelInState");
            this.labelInState.Name = "labelInState";
            this.labelInState.AutoSize = true;
            this.labelInState.Location = new System.Drawing.Point(335, 22);

            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.Location = new System.Drawing.Point(15, 45);
            this.button1.Size = new System.Drawing.Size(90, 28);
            this.button1.Tag = "440";

            this.comboBox4.Name = "comboBox4";
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.Location = new System.Drawing.Point(120, 48);
            this.comboBox4.Size = new System.Drawing.Size(200, 21);
            this.comboBox4.Tag = "400";

            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Location = new System.Drawing.Point(340, 51);
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);

            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.Location = new System.Drawing.Point(15, 83);
            this.button2.Size = new System.Drawing.Size(90, 28);
            this.button2.Tag = "441";

            this.comboBox5.Name = "comboBox5";
            this.comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox5.Location = new System.Drawing.Point(120, 86);
            this.comboBox5.Size = new System.Drawing.Size(200, 21);
            this.comboBox5.Tag = "401";

            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Location = new System.Drawing.Point(340, 89);
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);

            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.Location = new System.Drawing.Point(15, 121);
            this.button3.Size = new System.Drawing.Size(90, 28);
            this.button3.Tag = "442";

            this.comboBox6.Name = "comboBox6";
            this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox6.Location = new System.Drawing.Point(120, 124);
            this.comboBox6.Size = new System.Drawing.Size(200, 21);
            this.comboBox6.Tag = "402";

            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Location = new System.Drawing.Point(340, 127);
            this.pictureBox3.Size = new System.Drawing.Size(16, 16);

            resources.ApplyResources(this.button6, "button6");
            this.button6.Name = "button6";
            this.button6.Location = new System.Drawing.Point(15, 159);
            this.button6.Size = new System.Drawing.Size(90, 28);
            this.button6.Tag = "443";

            this.comboBox3.Name = "comboBox3";
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.Location = new System.Drawing.Point(120, 162);
            this.comboBox3.Size = new System.Drawing.Size(200, 21);
            this.comboBox3.Tag = "403";

            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Location = new System.Drawing.Point(340, 165);
            this.pictureBox4.Size = new System.Drawing.Size(16, 16);

            resources.ApplyResources(this.button5, "button5");
            this.button5.Name = "button5";
            this.button5.Location = new System.Drawing.Point(15, 197);
            this.button5.Size = new System.Drawing.Size(90, 28);
            this.button5.Tag = "444";

            this.comboBox7.Name = "comboBox7";
            this.comboBox7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox7.Location = new System.Drawing.Point(120, 200);
            this.comboBox7.Size = new System.Drawing.Size(200, 21);
            this.comboBox7.Tag = "404";

            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Location = new System.Drawing.Point(340, 203);
            this.pictureBox5.Size = new System.Drawing.Size(16, 16);

            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.Location = new System.Drawing.Point(15, 235);
            this.button4.Size = new System.Drawing.Size(90, 28);
            this.button4.Tag = "445";

            this.comboBox1.Name = "comboBox1";
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(120, 238);
            this.comboBox1.Size = new System.Drawing.Size(200, 21);
            this.comboBox1.Tag = "405";

            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Location = new System.Drawing.Point(340, 241);
            this.pictureBox6.Size = new System.Drawing.Size(16, 16);

            resources.ApplyResources(this.button8, "button8");
            this.button8.Name = "button8";
            this.button8.Location = new System.Drawing.Point(15, 273);
            this.button8.Size = new System.Drawing.Size(90, 28);
            this.button8.Tag = "446";

            this.comboBox8.Name = "comboBox8";
            this.comboBox8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox8.Location = new System.Drawing.Point(120, 276);
            this.comboBox8.Size = new System.Drawing.Size(200, 21);
            this.comboBox8.Tag = "406";

            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Location = new System.Drawing.Point(340, 279);
            this.pictureBox7.Size = new System.Drawing.Size(16, 16);

            resources.ApplyResources(this.labelOut1, "labelOut1");
            this.labelOut1.Name = "labelOut1";
            this.labelOut1.AutoSize = true;
            this.labelOut1.Location = new System.Drawing.Point(15, 34);

            this.comboBox11.Name = "comboBox11";
            this.comboBox11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox11.Location = new System.Drawing.Point(90, 30);
            this.comboBox11.Size = new System.Drawing.Size(200, 21);
            this.comboBox11.Tag = "420";

            resources.ApplyResources(this.labelOut2, "labelOut2");
            this.labelOut2.Name = "labelOut2";
            this.labelOut2.AutoSize = true;
            this.labelOut2.Location = new System.Drawing.Point(15, 72);

            this.comboBox12.Name = "comboBox12";
            this.comboBox12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox12.Location = new System.Drawing.Point(90, 68);
            this.comboBox12.Size = new System.Drawing.Size(200, 21);
            this.comboBox12.Tag = "421";

            resources.ApplyResources(this.labelOut3, "labelOut3");
            this.labelOut3.Name = "labelOut3";
            this.labelOut3.AutoSize = true;
            this.labelOut3.Location = new System.Drawing.Point(15, 110);

            this.comboBox10.Name = "comboBox10";
            this.comboBox10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox10.Location = new System.Drawing.Point(90, 106);
            this.comboBox10.Size = new System.Drawing.Size(200, 21);
            this.comboBox10.Tag = "422";

            resources.ApplyResources(this.labelOut4, "labelOut4");
            this.labelOut4.Name = "labelOut4";
            this.labelOut4.AutoSize = true;
            this.labelOut4.Location = new System.Drawing.Point(15, 148);

            this.comboBox9.Name = "comboBox9";
            this.comboBox9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox9.Location = new System.Drawing.Point(90, 144);
            this.comboBox9.Size = new System.Drawing.Size(200, 21);
            this.comboBox9.Tag = "423";

            resources.ApplyResources(this.button14, "button14");
            this.button14.Name = "button14";
            this.button14.Location = new System.Drawing.Point(6, 6);
            this.button14.Size = new System.Drawing.Size(80, 28);
            this.button14.Click += new System.EventHandler(this.button14_Click);

            resources.ApplyResources(this.buttonCheck, "buttonCheck");
            this.buttonCheck.Name = "buttonCheck";
            this.buttonCheck.Location = new System.Drawing.Point(92, 6);
            this.buttonCheck.Size = new System.Drawing.Size(80, 28);
            this.buttonCheck.Click += new System.EventHandler(this.buttonCheck_Click);

            resources.ApplyResources(this.button31, "button31");
            this.button31.Name = "button31";
            this.button31.Location = new System.Drawing.Point(178, 6);
            this.button31.Size = new System.Drawing.Size(80, 28);
            this.button31.Click += new System.EventHandler(this.button31_Click);

            resources.ApplyResources(this.button30, "button30");
            this.button30.Name = "button30";
            this.button30.Location = new System.Drawing.Point(264, 6);
            this.button30.Size = new System.Drawing.Size(80, 28);
            this.button30.Click += new System.EventHandler(this.button30_Click);

            resources.ApplyResources(this.labelRow, "labelRow");
            this.labelRow.Name = "labelRow";
            this.labelRow.AutoSize = true;
            this.labelRow.Location = new System.Drawing.Point(370, 12);

            this.textBox39.Name = "textBox39";
            this.textBox39.Location = new System.Drawing.Point(440, 9);
            this.textBox39.Size = new System.Drawing.Size(60, 21);
            this.textBox39.TextChanged += new System.EventHandler(this.textBox39_TextChanged);

            this.MCdataView.Name = "MCdataView";
            this.MCdataView.AllowUserToAddRows = false;
            this.MCdataView.RowHeadersWidth = 60;
            this.MCdataView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.MCSegment, this.MCCommand, this.MCParam1, this.MCParam2, this.MCParam3, this.MCNote });
            this.MCdataView.Location = new System.Drawing.Point(6, 40);
            this.MCdataView.Size = new System.Drawing.Size(962, 548);
            this.MCdataView.RowHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.MCdataView_RowHeaderMouseDoubleClick);
            this.MCdataView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.MCdataView_CellEndEdit);
            this.MCdataView.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Form1_MouseUp);

            resources.ApplyResources(this.MCSegment, "MCSegment");
            this.MCSegment.Name = "MCSegment";
            this.MCSegment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.MCSegment.Width = 60;

            resources.ApplyResources(this.MCCommand, "MCCommand");
            this.MCCommand.Name = "MCCommand";
            this.MCCommand.Width = 160;

            resources.ApplyResources(this.MCParam1, "MCParam1");
            this.MCParam1.Name = "MCParam1";
            this.MCParam1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.MCParam1.Width = 110;

            resources.ApplyResources(this.MCParam2, "MCParam2");
            this.MCParam2.Name = "MCParam2";
            this.MCParam2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.MCParam2.Width = 110;

            resources.ApplyResources(this.MCParam3, "MCParam3");
            this.MCParam3.Name = "MCParam3";
            this.MCParam3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.MCParam3.Width = 110;

            resources.ApplyResources(this.MCNote, "MCNote");
            this.MCNote.Name = "MCNote";
            this.MCNote.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.MCNote.Width = 300;

            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Checked = true;
            this.checkBox3.Location = new System.Drawing.Point(10, 8);
            this.checkBox3.Size = new System.Drawing.Size(75, 24);
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);

            this.comboBox15.Name = "comboBox15";
            this.comboBox15.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox15.Location = new System.Drawing.Point(90, 8);
            this.comboBox15.Size = new System.Drawing.Size(160, 21);
            this.comboBox15.SelectedIndexChanged += new System.EventHandler(this.comboBox15_SelectedIndexChanged);

            resources.ApplyResources(this.checkBox4, "checkBox4");
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Checked = true;
            this.checkBox4.Location = new System.Drawing.Point(280, 8);
            this.checkBox4.Size = new System.Drawing.Size(75, 24);
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);

            this.comboBox14.Name = "comboBox14";
            this.comboBox14.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox14.Location = new System.Drawing.Point(360, 8);
            this.comboBox14.Size = new System.Drawing.Size(160, 21);
            this.comboBox14.SelectedIndexChanged += new System.EventHandler(this.comboBox14_SelectedIndexChanged);

            resources.ApplyResources(this.button9, "button9");
            this.button9.Name = "button9";
            this.button9.Location = new System.Drawing.Point(550, 6);
            this.button9.Size = new System.Drawing.Size(90, 28);
            this.button9.Click += new System.EventHandler(this.button9_Click);

            this.chart1.Name = "chart1";
            this.chart1.BackColor = System.Drawing.Color.White;
            this.chart1.Series.Add(new System.Windows.Forms.DataVisualization.Charting.Series("实时数据1"));
            this.chart1.Series.Add(new System.Windows.Forms.DataVisualization.Charting.Series("实时数据2"));
            this.chart1.Location = new System.Drawing.Point(6, 40);
            this.chart1.Size = new System.Drawing.Size(962, 548);

            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.copy, this.past, this.cut, this.delete, this.insert, this.insertcopy });

            resources.ApplyResources(this.copy, "copy");
            this.copy.Name = "copy";
            this.copy.Click += new System.EventHandler(this.copy_Click);

            resources.ApplyResources(this.past, "past");
            this.past.Name = "past";
            this.past.Click += new System.EventHandler(this.past_Click);

            resources.ApplyResources(this.cut, "cut");
            this.cut.Name = "cut";
            this.cut.Click += new System.EventHandler(this.cut_Click);

            resources.ApplyResources(this.delete, "delete");
            this.delete.Name = "delete";
            this.delete.Click += new System.EventHandler(this.delete_Click);

            resources.ApplyResources(this.insert, "insert");
            this.insert.Name = "insert";
            this.insert.Click += new System.EventHandler(this.dgvInsert);

            resources.ApplyResources(this.insertcopy, "insertcopy");
            this.insertcopy.Name = "insertcopy";
            this.insertcopy.Click += new System.EventHandler(this.dgvInsertCopy);

            this.timer.Interval = 200;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);

            this.timerserch.Interval = 50;
            this.timerserch.Tick += new System.EventHandler(this.timerserch_Tick);

            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.LOGOBox);
            this.Controls.Add(this.labelModel);
            this.Controls.Add(this.DeviceID);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.SerialportNO);
            this.Controls.Add(this.CommRefresh);
            this.Controls.Add(this.ConnectButton);
            this.Controls.Add(this.DisConnectButton);
            this.Controls.Add(this.SearchButton);
            this.Controls.Add(this.pictureBox16);
            this.Controls.Add(this.label73);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label语言选择);
            this.Controls.Add(this.comboBox16);
            this.Controls.Add(this.textBox30);
            this.Controls.Add(this.TabPage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MCdataView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            // Mono gives a grid a current row only once its handle exists, and update_para reads
            // that row from the constructor on.
            System.IntPtr settingHandle = this.dataGridSetting.Handle;
        }

        #endregion

        private System.Windows.Forms.PictureBox LOGOBox;
        private System.Windows.Forms.Label labelModel;
        private System.Windows.Forms.ComboBox DeviceID;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.ComboBox SerialportNO;
        private System.Windows.Forms.Button CommRefresh;
        private System.Windows.Forms.Button ConnectButton;
        private System.Windows.Forms.Button DisConnectButton;
        private System.Windows.Forms.Button SearchButton;
        private System.Windows.Forms.PictureBox pictureBox16;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.Label label语言选择;
        private System.Windows.Forms.ComboBox comboBox16;
        private System.Windows.Forms.TextBox textBox30;
        private System.Windows.Forms.TabControl TabPage;
        private System.Windows.Forms.TabPage Page_Control;
        private System.Windows.Forms.TabPage Page_Para;
        private System.Windows.Forms.TabPage Page_IO;
        private System.Windows.Forms.TabPage Page_MultiCon;
        private System.Windows.Forms.TabPage Page_Chart;
        private System.Windows.Forms.Label labelMode;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label labelOrigin;
        private System.Windows.Forms.ComboBox comboBox17;
        private System.Windows.Forms.Button buttonEnable;
        private System.Windows.Forms.Button buttonDisable;
        private System.Windows.Forms.Button buttonHome;
        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.Button buttonJogP;
        private System.Windows.Forms.Button buttonJogN;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.DataGridView dataGridSetting;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParaAddr;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParaName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParaRange;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParaValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParaSet;
        private System.Windows.Forms.TextBox PrarNote;
        private System.Windows.Forms.Button buttonWrite;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label labelInForce;
        private System.Windows.Forms.Label labelInFunc;
        private System.Windows.Forms.Label labelInState;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ComboBox comboBox5;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ComboBox comboBox6;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.ComboBox comboBox7;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.ComboBox comboBox8;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.Label labelOut1;
        private System.Windows.Forms.ComboBox comboBox11;
        private System.Windows.Forms.Label labelOut2;
        private System.Windows.Forms.ComboBox comboBox12;
        private System.Windows.Forms.Label labelOut3;
        private System.Windows.Forms.ComboBox comboBox10;
        private System.Windows.Forms.Label labelOut4;
        private System.Windows.Forms.ComboBox comboBox9;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.Button buttonCheck;
        private System.Windows.Forms.Button button31;
        private System.Windows.Forms.Button button30;
        private System.Windows.Forms.Label labelRow;
        private System.Windows.Forms.TextBox textBox39;
        private System.Windows.Forms.DataGridView MCdataView;
        private System.Windows.Forms.DataGridViewTextBoxColumn MCSegment;
        private System.Windows.Forms.DataGridViewComboBoxColumn MCCommand;
        private System.Windows.Forms.DataGridViewTextBoxColumn MCParam1;
        private System.Windows.Forms.DataGridViewTextBoxColumn MCParam2;
        private System.Windows.Forms.DataGridViewTextBoxColumn MCParam3;
        private System.Windows.Forms.DataGridViewTextBoxColumn MCNote;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.ComboBox comboBox15;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.ComboBox comboBox14;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem copy;
        private System.Windows.Forms.ToolStripMenuItem past;
        private System.Windows.Forms.ToolStripMenuItem cut;
        private System.Windows.Forms.ToolStripMenuItem delete;
        private System.Windows.Forms.ToolStripMenuItem insert;
        private System.Windows.Forms.ToolStripMenuItem insertcopy;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Timer timerserch;
    }
}
