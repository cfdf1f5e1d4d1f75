/*
 * Loads the selected drive's parameter table, shows its settings grid, handles the jog buttons,
 * and polls the drive over Modbus for the status controls and the two-series real-time chart.
 * SetMTable fills MBList from the database and seeds two shared arrays: MBValue holds what was
 * last read from the drive, and MBDTValue holds the value shown and edited in the grid.
 * pslparameter builds ParaSetList, and settingviewupdate turns the rows of the selected list tab
 * into grid rows through DTConvert. Grid edits change only MBDTValue, and a cell is yellow while
 * it differs from MBValue. buttonWrite_Click sends those differences, reads everything back and
 * copies it into MBDTValue. timer_Tick polls display type 1 values and, when its tab is open, the
 * chart.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Linq;
using System.Data;
using System.Drawing;
using STEP_Modbus_LIB;

namespace STEP
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// One Modbus-mapped drive value, built from the device's database table and looked up by
        /// register address.
        /// </summary>
        public struct MBTable
        {
            // 以下为各字段
            internal object[] console; // Console转发指令字段
            /// <summary>
            /// Register address on the drive; FindMValueByAddr and the grid's first column key on
            /// it.
            /// </summary>
            internal ushort addr; // 地址
            /// <summary>
            /// Register count: 1 is read as one 16-bit word, and any other count is read as two
            /// words with the low word first.
            /// </summary>
            internal ushort length; // 寄存器长度
            /// <summary>
            /// Slot in MBValue and MBDTValue that holds this value.
            /// </summary>
            internal ushort valueindex; // 数组索引
            /// <summary>
            /// Display type: 0 marks settings that buttonWrite_Click writes, and 1 marks values
            /// that timer_Tick polls.
            /// </summary>
            internal int Disptype; // 显示类型
            internal long Min; // 最小值
            internal long Max; // 最大值
            internal long Default; // 出厂值
            /// <summary>
            /// 1 makes ReadMData decode the register(s) as signed, and any other value decodes them
            /// as unsigned.
            /// </summary>
            internal int sign; // 符号
        }

        /// <summary>
        /// One command entry from the database "cmd" table, filled by SetCmdTable.
        /// </summary>
        public struct CmdTable
        {
            internal ushort code;
            internal string cmdstring;
            internal string cmdstring_en;
            internal string kind;
        }

        /// <summary>
        /// Selected drive; CurrentDeviceAddr is the Modbus unit address that ReadMData reads from.
        /// </summary>
        private struct StepDeviceInfo
        {
            public string CurrentDeviceName;
            public ushort CurrentDeviceCode;
            public byte CurrentDeviceAddr;
            public bool Encoder_EN;
        }

        /// <summary>
        ///multicon功能::查找页面中是否存在指定名称的控件
        /// </summary>
        bool multicon(string str)
        {
            // The scan does not stop at the first match, so the result is just whether any match
            // exists.
            bool bFoundProperty = false;
            //遍历主页下的所有控件
            foreach (Control c in Page_MultiCon.Controls)
            {
                // Controls inside a GroupBox are searched one level deep, and deeper nesting is
                // not reached.
                if (c is GroupBox)//组控件
                {
                    foreach (Control c1 in c.Controls)
                    {
                        if (c1.Name == str)
                        {
                            bFoundProperty = true;
                        }
                    }
                }
                else//非组控件
                {
                    if (c.Name == str)
                    {
                        bFoundProperty = true;
                    }
                }
            }
            return bFoundProperty;
        }

        /// <summary>
        /// 根据选择的设备，将对应该设备上的参数对象列表插入到MBList和MBValue中，方便后续对数据查找操作
        /// </summary>
        void SetMTable(string devicename)
        {
            MBList.Clear();
            // The lookup is keyed by the text of DeviceID.
            DataSet Dt = select_table(DeviceID.Text);
            addmblist(Dt);
            foreach (MBTable s in MBList)
            {
                // Both arrays start at the factory default, so the grid shows no pending changes
                // until the drive is read or the user edits.
                MBDTValue[s.valueindex] = MBValue[s.valueindex] = s.Default;
            }
        }
        /// <summary>
        /// 通过地址查找对应参数对象
        /// </summary>
        MBTable FindMValueByAddr(ushort addr)
        {
            // MBTable is a struct, so an unknown address returns a zeroed entry (valueindex 0, Min
            // and Max 0) instead of null.
            return MBList.FirstOrDefault(M => M.addr == addr);
        }

        private void numinput(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus on like Tab, so the edit is committed and validated.
            if (e.KeyChar == '\r')
            {
                // 向Control发送Tab
                SendKeys.Send("{TAB}" + "\u00A0");
            }
            // Only digits, Backspace (8) and '-' (45) reach the cell, and every other key is
            // swallowed.
            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (char)8 && e.KeyChar != (char)45)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 设置当前选择设备的参数表
        /// </summary>
        void pslparameter()
        {
            // 判断有多少Module
            DataSet Dt = select_table(DeviceID.Text);
            // Sums the rows of every table in the set, while the loop below reads rows from the
            // first table only.
            int TableNo = 0;
            foreach (DataTable dt in Dt.Tables)
                TableNo += dt.Rows.Count;
            for (int i = 0; i < TableNo; i++)
            {
                string conststr = Dt.Tables[0].Rows[i]["addr"].ToString();
                string consttype = "";
                // Rows missing any Chinese or English name, description or tab text are left out
                // of the settings list.
                if (Dt.Tables[0].Rows[i]["content_para"].ToString() != "" &&
                    Dt.Tables[0].Rows[i]["content_para_en"].ToString() != "" &&
                    Dt.Tables[0].Rows[i]["declare_para"].ToString() != "" &&
                    Dt.Tables[0].Rows[i]["declare_para_en"].ToString() != "" &&
                    Dt.Tables[0].Rows[i]["kind_para"].ToString() != "" &&
                    Dt.Tables[0].Rows[i]["kind_para_en"].ToString() != "")
                {
                    if (languages == 0)
                    {
                        consttype = Dt.Tables[0].Rows[i]["content_para"].ToString();
                    }
                    else
                    {
                        consttype = Dt.Tables[0].Rows[i]["content_para_en"].ToString();
                    }
                    string constpoint = "";
                    if (languages == 0)
                    {
                        constpoint = Dt.Tables[0].Rows[i]["declare_para"].ToString();
                    }
                    else
                    {
                        constpoint = Dt.Tables[0].Rows[i]["declare_para_en"].ToString();
                    }
                    string consttab = "";
                    if (languages == 0)
                    {
                        consttab = Dt.Tables[0].Rows[i]["kind_para"].ToString();
                    }
                    else
                    {
                        consttab = Dt.Tables[0].Rows[i]["kind_para_en"].ToString();
                    }
                    // Row layout used by DTConvert and update_para: 0 address, 1 name, 2 unit
                    // suffix (empty here), 3 unused, 4 description, 5 tab label matched against
                    // listBox1 items.
                    string[,] consttemp = {
                    {
                        conststr, consttype, "", "", constpoint, consttab
                    } };
                    ParaSetList.Add(consttemp);
                }
            }
        }

        /// <summary>
        ///设置对应设备的参数列表
        /// </summary>
        public void SetParaList(string deviceName)
        {
            // Cleared first, because pslparameter only appends.
            ParaSetList.Clear();
            pslparameter();
            // Setting index 0 raises SelectedIndexChanged when the index changes, which builds the
            // grid, so listBox1 needs at least one item.
            listBox1.SelectedIndex = 0;
        }
        /// <summary>
        ///DT值更新模块
        /// </summary>
        public void updateDTValue()
        {
            foreach (MBTable M in MBList)
            {
                // Discards any pending grid edits, so every cell then matches the drive and loses
                // its yellow mark.
                MBDTValue[M.valueindex] = MBValue[M.valueindex];
            }
            settingviewupdate();
        }

        /// <summary>
        /// 参数值到数据表的转换
        /// </summary>
        public void DTConvert(DataGridView dataview, string[,] Arrays)
        {
            // The grid's first col cells are copied from the row array, so the grid can have at
            // most six columns.
            int col = dataview.ColumnCount; //列
            dataview.Rows.Add(1);
            int k = dataview.Rows.Count - 1;
            for (int i = 0; i < col; i++)
            {
                dataview.Rows[k].Cells[i].Value = Arrays[0, i];
            }
            ushort constshort = Convert.ToUInt16(Arrays[0, 0]);
            MBTable M = FindMValueByAddr(constshort);
            // Range text such as "0～100", with the unit suffix after each bound.
            dataview.Rows[k].Cells[2].Value = M.Min.ToString() + Arrays[0, 2] + "～" + M.Max.ToString() + Arrays[0, 2];
            // Column 3 shows the value last read from the drive, and column 4 shows the edited
            // value.
            long constint = MBValue[M.valueindex];
            dataview.Rows[k].Cells[3].Value = constint.ToString();
            constint = MBDTValue[M.valueindex];
            dataview.Rows[k].Cells[4].Value = constint.ToString();
            // Yellow marks a value edited but not yet written; buttonWrite_Click sends only these.
            if (MBValue[M.valueindex] != MBDTValue[M.valueindex])
            {
                dataGridSetting[4, k].Style.BackColor = Color.Yellow;
            }
            else
            {
                dataGridSetting[4, k].Style.BackColor = Color.White;
            }
        }
        /// <summary>
        /// 小标签改变后更新整个设在量
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            settingviewupdate();
            update_para();
        }

        /// <summary>
        /// 更新参数描述文本
        /// </summary>
        void update_para()
        {
            if (dataGridSetting.Rows.Count != 0)
            {
                // Uses the current row rather than the entered cell, so the note follows row
                // changes.
                int cellrow = dataGridSetting.CurrentRow.Index;
                if (listBox1.SelectedIndex >= 0)
                {
                    for (int i = 0; i < ParaSetList.Count; i++)
                    {
                        // Both sides are object-typed, so == compares references rather than text.
                        if (dataGridSetting.Rows[cellrow].Cells[0].Value == ParaSetList[i][0, 0])
                        {
                            // Column 4 of the entry holds the parameter description in the active
                            // language.
                            PrarNote.Text = ParaSetList[i][0, 4];
                            return;
                        }
                    }
                }
            }
            else
            {
                PrarNote.Text = "";
            }
        }
        /// <summary>
        /// DataGridview单元格激活
        /// </summary>
        private void dataGridSetting_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            update_para();
        }
        /// <summary>
        /// 修改DataGridview单元格值后更新数据
        /// </summary>
        private void dataGridSetting_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;
            // Only column 4 (the edited value) is validated; other columns are left as they are.
            if (col == 4)
            {
                ushort addr = Convert.ToUInt16(dataGridSetting.Rows[row].Cells[0].Value);
                MBTable M = FindMValueByAddr(addr);
                string str = dataGridSetting.Rows[row].Cells[col].Value.ToString();
                long constint = 0;
                try
                {
                    // Text that is not an integer or that overflows Int32 throws, and the catch
                    // below restores the previous value.
                    constint = Convert.ToInt32(str);
                    // Example: Min 0 and Max 100 with input 150 shows the range message and keeps
                    // the old MBDTValue.
                    if (constint > M.Max || constint < M.Min)
                    {
                        if (languages == 0)
                        {
                            MessageBox.Show("参数范围：" + M.Min.ToString() + " ～ " + M.Max.ToString(), "请检查输入参数的范围！");
                        }
                        else
                        {
                            MessageBox.Show("Parameters:" + M.Min.ToString() + " ～ " + M.Max.ToString(), "Check the range of input parameters!");
                        }
                        constint = MBDTValue[M.valueindex];
                    }
                    else if (M.addr == 299) // 判断是否为通信波特率
                    {
                        switch (constint)
                        {
                            case 4800:
                            case 9600:
                            case 14400:
                            case 19200:
                            case 38400:
                            case 57600:
                            case 115200:
                                break;
                            default:
                                if (languages == 0)
                                {
                                    MessageBox.Show("通信波特率必须设定为标准值！");
                                }
                                else
                                {
                                    MessageBox.Show("The communication baud rate must be set to a standard value!");
                                }
                                constint = MBDTValue[M.valueindex];
                                break;
                        }
                    }
                }
                catch
                {
                    if (languages == 0)
                    {
                        MessageBox.Show("请输入有效的数字！");
                    }
                    else
                    {
                        MessageBox.Show("Please enter a valid number!");
                    }
                    constint = MBDTValue[M.valueindex];
                }
                // After any rejection this writes back the old value, so the cell always shows a
                // valid MBDTValue.
                MBDTValue[M.valueindex] = constint;
                dataGridSetting.Rows[row].Cells[col].Value = MBDTValue[M.valueindex].ToString();
                // The highlight is recomputed here because the edit may have made the cell match
                // the drive again.
                if (MBValue[M.valueindex] != MBDTValue[M.valueindex])
                {
                    dataGridSetting[4, row].Style.BackColor = Color.Yellow;
                }
                else
                {
                    dataGridSetting[4, row].Style.BackColor = Color.White;
                }
            }
        }
        /// <summary>
        /// 单元格输入控制
        /// </summary>
        private void dataGridSetting_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The numeric key filter is attached only to the column 4 editor.
            if (dataGridSetting.CurrentCell.ColumnIndex == 4)
            {
                //先清除再添加
                e.Control.KeyPress -= new KeyPressEventHandler(numinput);
                // The grid reuses its editing control, so the handler is removed before it is
                // added to keep it from firing twice per key.
                e.Control.KeyPress += new KeyPressEventHandler(numinput);
            }
        }

        /// <summary>
        /// 对应小标签下的参数显示与更新
        /// </summary>
        private void settingviewupdate()
        {
            // The grid is rebuilt from scratch on every call, so earlier rows and their colours
            // are dropped.
            dataGridSetting.Rows.Clear();
            if (listBox1.SelectedIndex >= 0)
            {
                string str = listBox1.SelectedItem.ToString();
                // Reads the second character of the tab label as a digit; for example, "P3…" gives
                // 3, and the label must be at least two characters long.
                int constnum = Convert.ToInt32(str[1]) - 48;
                // The digit must be between 1 and the list count, and rows are then chosen by
                // exact label match in column 5.
                if (constnum <= ParaSetList.Count && constnum > 0)
                {
                    for (int i = 0; i < ParaSetList.Count; i++)
                    {
                        string class_num = ParaSetList[i][0, 5];
                        if (class_num == str)
                        {
                            DTConvert(dataGridSetting, ParaSetList[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// JOG按键事件处理区（扫描响应）
        /// </summary>
        /// <summary>
        /// 按下按键事件
        /// </summary>
        private void JOG_MouseDown(object sender, MouseEventArgs e) //泛型处理
        {
            // Each jog button's Tag holds the command word that pressing it writes to FuncAddr.
            Button button = (Button)sender;
            ushort data = Convert.ToUInt16(button.Tag);
            try
            {
                WriteSingleModbusData(FuncAddr, data);  // 功能码z自动发
            }
            catch (Exception err)
            {
                // A failed press is only logged, unlike release, which also tells the user.
                System.Console.WriteLine(DateTime.Now.ToString() + " " + err.Message);
            }
        }

        /// <summary>
        /// 松开按键事件
        /// </summary>
        private void JOG_MouseUp(object sender, MouseEventArgs e)     //泛型处理
        {
            try
            {
                // Release always writes 6 to the same address, whichever button was pressed. The
                // button's Tag does not affect it.
                WriteSingleModbusData(FuncAddr, 6);  // 功能码z自动发
            }
            catch (Exception err)
            {
                // The drive may still be jogging, so the user is told.
                System.Console.WriteLine(DateTime.Now.ToString() + " " + err.Message);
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
        private void comboBox15_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selects which DataList signal Page_Chart_Read samples into chart series 1.
            Dispindex1 = comboBox15.SelectedIndex;
        }

        private void comboBox14_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selects which DataList signal Page_Chart_Read samples into chart series 2.
            Dispindex2 = comboBox14.SelectedIndex;
        }

        /// <summary>
        /// A signal that the chart can sample, loaded from the "DLparameter" table.
        /// </summary>
        public struct DataToSee
        {
            public string signame;
            public ushort addr;
            public byte length;
            /// <summary>
            /// 0 means unsigned for a single register, and any other value means signed.
            /// </summary>
            public byte type;
            public int max;
            public int min;

        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            // The series name depends on the display language, so each language has its own
            // branch.
            if (checkBox3.Checked)
            {
                if (languages == 0)
                {
                    chart1.Series["实时数据1"].Enabled = true;
                }
                else
                {
                    chart1.Series["Real-time data 1"].Enabled = true;
                }
            }
            else
            {
                if (languages == 0)
                {
                    chart1.Series["实时数据1"].Enabled = false;
                }
                else
                {
                    chart1.Series["Real-time data 1"].Enabled = false;
                }
            }
        }

        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox4.Checked)
            {
                if (languages == 0)
                {
                    chart1.Series["实时数据2"].Enabled = true;
                }
                else
                {
                    chart1.Series["Real-time data 2"].Enabled = true;
                }
            }
            else
            {
                if (languages == 0)
                {
                    chart1.Series["实时数据2"].Enabled = false;
                }
                else
                {
                    chart1.Series["Real-time data 2"].Enabled = false;
                }
            }
        }

        private void button9_Click(object sender, EventArgs e)
        {
            // The text names the action the next click will take: it reads "Continue" while paused
            // and "Stop" while running.
            if (Disp_EN)
            {
                if (languages == 0)
                {
                    button9.Text = "继续显示";
                }
                else
                {
                    button9.Text = "Continue";
                }
            }
            else
            {
                if (languages == 0)
                {
                    button9.Text = "暂停显示";
                }
                else
                {
                    button9.Text = "Stop";
                }
            }
            // Page_Chart_Read returns at once while this is false, so the chart freezes on its
            // last samples.
            Disp_EN = !Disp_EN;
        }

        void Page_Chart_Init()
        {
            DataList.Clear();
            DataSet Dt = select_table("DLparameter");
            int TableNo = 0;
            foreach (DataTable dt in Dt.Tables)
                TableNo += dt.Rows.Count;
            for (int i = 0; i < TableNo; i++)
            {
                string signame = Dt.Tables[0].Rows[i]["signame"].ToString();
                ushort addr = Convert.ToUInt16(Dt.Tables[0].Rows[i]["addr"].ToString());
                byte length = Convert.ToByte(Dt.Tables[0].Rows[i]["length"].ToString());
                byte type = Convert.ToByte(Dt.Tables[0].Rows[i]["type"].ToString());
                // Min and max are parsed as Int16, so table values outside -32768..32767 throw.
                int min = Convert.ToInt16(Dt.Tables[0].Rows[i]["min"].ToString());
                int max = Convert.ToInt16(Dt.Tables[0].Rows[i]["max"].ToString());
                DataList.Add(new DataToSee() { signame = signame, addr = addr, length = length, type = type, min = min, max = max });
            }
            // Index 1 for the second series means the table needs at least two rows before the
            // chart is read.
            Dispindex1 = 0;
            Dispindex2 = 1;
        }

        void Page_Chart_Read()
        {
            if (!Disp_EN)
                return;
            try
            {
                int constint = 0;
                int constint1 = 0;
                ushort constushort = DataList[Dispindex1].addr;
                ushort constushort1 = DataList[Dispindex1].length;
                byte constbyte = DataList[Dispindex1].type;
                // The chart always reads from unit address 1, not from
                // Deviceinfo.CurrentDeviceAddr.
                ushort[] regs = ModbusCom.ReadHoldingRegisters(1, constushort, constushort1);
                if (constushort1 == 1)
                {
                    if (constbyte == 0)
                    {
                        // Type 0 treats the single register as unsigned, so 0xFFFF becomes 65535.
                        // Any other type treats it as signed, so the same bits become -1.
                        constint = regs[0];
                    }
                    else
                    {
                        constint = (short)regs[0];
                    }
                }
                else
                    constint = regs[0] | (regs[1] << 16);
                constushort = DataList[Dispindex2].addr;
                constushort1 = DataList[Dispindex2].length;
                constbyte = DataList[Dispindex2].type;
                ushort[] regs1 = ModbusCom.ReadHoldingRegisters(1, constushort, constushort1);
                if (constushort1 == 1)
                {
                    if (constbyte == 0)
                    {
                        constint1 = regs1[0];
                    }
                    else
                    {
                        constint1 = (short)regs1[0];
                    }
                }
                else
                    constint1 = regs1[0] | (regs1[1] << 16);
                // The buffer fills from the front until it holds datalength samples, and then
                // becomes a sliding window.
                if (valuecount < datalength)
                {
                    Dispvalue1[valuecount] = constint;
                    Dispvalue2[valuecount++] = constint1;
                }
                else
                {
                    // Shifts every sample left by one, dropping the oldest, so the newest sample
                    // is always last.
                    for (int i = 1; i < datalength; i++)
                    {
                        Dispvalue1[i - 1] = Dispvalue1[i];
                        Dispvalue2[i - 1] = Dispvalue2[i];
                    }
                    Dispvalue1[datalength - 1] = constint;
                    Dispvalue2[datalength - 1] = constint1;
                }
            }
            catch (Exception err)
            {
                System.Console.WriteLine(DateTime.Now.ToString() + " " + err.Message);
                // Any read failure ends the sample and raises the shared ModbusErr flag.
                ModbusErr = true;
            }
        }
        void Page_Chart_Update()
        {
            if (languages == 0)
            {
                // The whole buffers are rebound each tick, so the chart always shows datalength
                // points.
                chart1.Series["实时数据1"].Points.DataBindY(Dispvalue1);
                chart1.Series["实时数据2"].Points.DataBindY(Dispvalue2);
            }
            else
            {
                chart1.Series["Real-time data 1"].Points.DataBindY(Dispvalue1);
                chart1.Series["Real-time data 2"].Points.DataBindY(Dispvalue2);
            }
        }

        /// <summary>
        /// 从数据库cmd表读取多段指令列表
        /// </summary>
        void SetCmdTable()
        {
            CmdList.Clear();
            DataSet Dt = select_table("cmd");
            // One entry per row of the first table, and Convert throws if a code is empty or does
            // not fit in a ushort.
            foreach (DataRow row in Dt.Tables[0].Rows)
            {
                CmdList.Add(new CmdTable { code = Convert.ToUInt16(row["code"].ToString()), cmdstring = row["cmdstring"].ToString(), cmdstring_en = row["cmdstring_en"].ToString(), kind = row["kind"].ToString() });
            }
        }

        /// <summary>
        /// 从设备读取参数到MBValue，all为true时读取全部，否则只读取显示类型为disptype的参数
        /// </summary>
        void ReadMData(int disptype, bool all)
        {
            foreach (MBTable M in MBList)
            {
                if (all || M.Disptype == disptype)
                {
                    try
                    {
                        ushort[] regs = ModbusCom.ReadHoldingRegisters(Deviceinfo.CurrentDeviceAddr, M.addr, M.length);
                        if (M.length == 1)
                        {
                            // Example: 0xFFFF becomes -1 when sign is 1, and 65535 otherwise.
                            MBValue[M.valueindex] = M.sign == 1 ? (long)(short)regs[0] : regs[0];
                        }
                        else
                        {
                            // Low word first, as LoadMCData decodes.
                            int value = regs[0] | (regs[1] << 16);
                            // Unsigned 32-bit values go through uint, so 0xFFFFFFFF becomes
                            // 4294967295 instead of -1.
                            MBValue[M.valueindex] = M.sign == 1 ? (long)value : (uint)value;
                        }
                    }
                    catch (Exception err)
                    {
                        System.Console.WriteLine(DateTime.Now.ToString() + " " + err.Message);
                        ModbusErr = true;
                        // The first failure ends the whole read, so later entries keep their
                        // previous MBValue.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 把MBValue显示到对应的控件上
        /// </summary>
        void UpdateMData(int disptype, bool all)
        {
            // The flag is true only while the controls are being filled from MBValue.
            console_update = true;
            foreach (MBTable M in MBList)
            {
                if ((all || M.Disptype == disptype) && M.console != null)
                {
                    long value = MBValue[M.valueindex];
                    for (int i = 0; i < M.console.Length; i++)
                    {
                        if (M.console[i] is TextBox)
                        {
                            ((TextBox)M.console[i]).Text = value.ToString();
                        }
                        else if (M.console[i] is ComboBox)
                        {
                            ComboBox temp = (ComboBox)M.console[i];
                            // Out-of-range values leave the combo box selection unchanged rather
                            // than throwing.
                            if (value >= 0 && value < temp.Items.Count)
                            {
                                temp.SelectedIndex = (int)value;
                            }
                        }
                        else if (M.console[i] is PictureBox)
                        {
                            // The picture box at position i shows bit i of the value.
                            ((PictureBox)M.console[i]).Image = (value >> i & 1) == 1 ? Properties.Resources.green : Properties.Resources.red;
                        }
                    }
                }
            }
            console_update = false;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Nothing is polled while comstatus is false.
            if (comstatus)
            {
                // Chart sampling runs only while its tab is shown, but status values are polled on
                // every tick.
                if (TabPage.SelectedTab == Page_Chart)
                {
                    Page_Chart_Read();
                    Page_Chart_Update();
                }
                ReadMData(1, false);
                UpdateMData(1, false);
            }
        }

        /// <summary>
        /// 写入参数：把修改过的设定值写入设备，然后读回
        /// </summary>
        private void buttonWrite_Click(object sender, EventArgs e)
        {
            // The Chinese branch returns inside the if, so only the English message follows it.
            if (!com_status_Control)
            {
                if (languages == 0)
                {
                    MessageBox.Show("设备未连接！");
                    return;
                }
                MessageBox.Show("The device is not connected!");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            foreach (MBTable M in MBList)
            {
                // Only parameters (display type 0) are written; status values change on the drive.
                if (M.Disptype == 0 && MBDTValue[M.valueindex] != MBValue[M.valueindex])
                {
                    long value = MBDTValue[M.valueindex];
                    try
                    {
                        if (M.length == 1)
                        {
                            WriteSingleModbusData(M.addr, (ushort)value);
                        }
                        else
                        {
                            // Low word first, as ReadMData decodes it: 70000 is sent as {4464, 1},
                            // and -1 as {65535, 65535}.
                            WriteMultiModbusData(M.addr, new ushort[] { (ushort)(value & 65535), (ushort)(value >> 16 & 65535) });
                        }
                    }
                    catch (Exception err)
                    {
                        // A failed write is only logged, and the read-back below shows the drive's
                        // actual value.
                        System.Console.WriteLine(DateTime.Now.ToString() + " " + err.Message);
                    }
                }
            }
            // All values are read back, so the grid shows what the drive really accepted.
            ReadMData(0, true);
            UpdateMData(0, true);
            // Copies the read-back into MBDTValue, clearing every yellow mark, including those for
            // writes that failed.
            updateDTValue();
            Cursor.Current = Cursors.Default;
        }
    }
}
