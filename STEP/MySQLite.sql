-- Models, parameter tables, chart signals and multi-segment commands read by STEP.
create table device(user_version text, real_version text, code text, multicontrol text, monitoring text, axis_num text,
    control text, control_en text, orign text, orign_en text, signame text, signame_en text,
    input text, input_en text, output text, output_en text, list text, list_en text, view text, view_en text);
insert into device values
('SM-110', 'SM110', 110, 1, 1, 1,
    '脉冲控制,通信控制,多段控制', 'Pulse,Modbus,Multi-segment',
    '无原点,原点开关,限位开关,堵转回零', 'None,Home switch,Limit switch,Stall homing',
    '运行电流,JOG速度,位置', 'Run current,JOG speed,Position',
    '无功能,使能,报警清除,原点,急停,正限位,负限位', 'No function,Enable,Alarm clear,Home,E-stop,Positive limit,Negative limit',
    '无功能,报警输出,到位输出,刹车', 'No function,Alarm,In position,Brake',
    'P1基本参数,P2运动参数,P3通信参数', 'P1 Basic,P2 Motion,P3 Communication',
    '相对运动,速度,加减速选择,延时,加速度,条件跳转,循环,段落结束,减速停止',
    'Relative move,Speed,Ramp,Delay,Acceleration,Jump on input,Loop,Program end,Stop'),
('SM-310', 'SM310', 310, 0, 0, 3,
    '脉冲控制,通信控制', 'Pulse,Modbus',
    '无原点,原点开关,限位开关', 'None,Home switch,Limit switch',
    '运行电流,JOG速度,位置', 'Run current,JOG speed,Position',
    '无功能,使能,报警清除,急停', 'No function,Enable,Alarm clear,E-stop',
    '无功能,报警输出,到位输出', 'No function,Alarm,In position',
    'P1基本参数,P2运动参数,P3通信参数', 'P1 Basic,P2 Motion,P3 Communication',
    '相对运动,速度,加减速选择,延时,加速度,条件跳转,循环,段落结束,减速停止',
    'Relative move,Speed,Ramp,Delay,Acceleration,Jump on input,Loop,Program end,Stop');

create table MData(user_version text, input_control text, output_control text);
insert into MData values ('SM-110', '1,2,3,4,5,6,7', '1,2,3,4'), ('SM-310', '1,2,3,4', '1,2');

create table "SM-110"(addr text, console text, length text, valueindex text, min text, max text, disptype text,
    _default text, sign text, content_para text, content_para_en text, declare_para text, declare_para_en text,
    kind_para text, kind_para_en text);
insert into "SM-110" values
(100, 'comboBox2', 1, 0, 0, 2, 0, 0, 0, '控制模式', 'Control mode',
    '0 脉冲控制，1 通信控制，2 多段控制', '0 pulse, 1 Modbus, 2 multi-segment program', 'P1基本参数', 'P1 Basic'),
(101, '', 1, 1, 200, 51200, 0, 4000, 0, '每转脉冲数', 'Pulses per rev',
    '电机转一圈所需的脉冲数', 'Pulses for one motor revolution', 'P1基本参数', 'P1 Basic'),
(102, '', 1, 2, 100, 5000, 0, 1000, 0, '运行电流(mA)', 'Run current (mA)',
    '电机运行时的相电流', 'Phase current while the motor runs', 'P1基本参数', 'P1 Basic'),
(103, '', 1, 3, 10, 100, 0, 50, 0, '待机电流(%)', 'Idle current (%)',
    '电机停止时的电流，占运行电流的百分比', 'Current at standstill, in percent of the run current', 'P1基本参数', 'P1 Basic'),
(110, '', 1, 4, 1, 1000, 0, 60, 0, 'JOG速度(rpm)', 'JOG speed (rpm)',
    'JOG点动时的转速', 'Speed while jogging', 'P2运动参数', 'P2 Motion'),
(111, '', 1, 5, 1, 2000, 0, 100, 0, '加速时间(ms)', 'Acceleration (ms)',
    '从静止加速到设定转速的时间', 'Time to reach the set speed from standstill', 'P2运动参数', 'P2 Motion'),
(112, 'comboBox17', 1, 6, 0, 3, 0, 0, 0, '原点模式', 'Origin mode',
    '0 无原点，1 原点开关，2 限位开关，3 堵转回零', '0 none, 1 home switch, 2 limit switch, 3 stall homing', 'P2运动参数', 'P2 Motion'),
(113, '', 1, 7, 1, 500, 0, 30, 0, '回原点速度(rpm)', 'Origin speed (rpm)',
    '回原点时的转速', 'Speed while homing', 'P2运动参数', 'P2 Motion'),
(298, '', 1, 8, 1, 250, 0, 1, 0, '通信地址', 'Address',
    'Modbus从站地址', 'Modbus slave address', 'P3通信参数', 'P3 Communication'),
(299, '', 2, 9, 4800, 115200, 0, 19200, 0, '波特率', 'Baud rate',
    '4800、9600、14400、19200、38400、57600、115200', '4800, 9600, 14400, 19200, 38400, 57600, 115200', 'P3通信参数', 'P3 Communication'),
(400, 'comboBox4', 1, 10, 0, 6, 0, 0, 0, '', '', '', '', '', ''),
(401, 'comboBox5', 1, 11, 0, 6, 0, 0, 0, '', '', '', '', '', ''),
(402, 'comboBox6', 1, 12, 0, 6, 0, 0, 0, '', '', '', '', '', ''),
(403, 'comboBox3', 1, 13, 0, 6, 0, 0, 0, '', '', '', '', '', ''),
(404, 'comboBox7', 1, 14, 0, 6, 0, 0, 0, '', '', '', '', '', ''),
(405, 'comboBox1', 1, 15, 0, 6, 0, 0, 0, '', '', '', '', '', ''),
(406, 'comboBox8', 1, 16, 0, 6, 0, 0, 0, '', '', '', '', '', ''),
(420, 'comboBox11', 1, 20, 0, 3, 0, 0, 0, '', '', '', '', '', ''),
(421, 'comboBox12', 1, 21, 0, 3, 0, 0, 0, '', '', '', '', '', ''),
(422, 'comboBox10', 1, 22, 0, 3, 0, 0, 0, '', '', '', '', '', ''),
(423, 'comboBox9', 1, 23, 0, 3, 0, 0, 0, '', '', '', '', '', ''),
(430, 'pictureBox1,pictureBox2,pictureBox3,pictureBox4,pictureBox5,pictureBox6,pictureBox7', 1, 30, 0, 127, 1, 0, 0,
    '', '', '', '', '', '');

-- SM-310: inputs 1-4, outputs 1-2, shorter function lists.
create table "SM-310" as select * from "SM-110" where addr < '404' or addr in ('420', '421', '430');
update "SM-310" set max = 1, declare_para = '0 脉冲控制，1 通信控制', declare_para_en = '0 pulse, 1 Modbus' where addr = '100';
update "SM-310" set max = 2, declare_para = '0 无原点，1 原点开关，2 限位开关', declare_para_en = '0 none, 1 home switch, 2 limit switch'
    where addr = '112';
update "SM-310" set max = 3 where addr between '400' and '403';
update "SM-310" set max = 2 where addr in ('420', '421');
update "SM-310" set max = 15, console = 'pictureBox1,pictureBox2,pictureBox3,pictureBox4' where addr = '430';

create table DLparameter(signame text, addr text, length text, type text, min text, max text);
insert into DLparameter values ('运行电流', 102, 1, 0, 0, 5000), ('JOG速度', 110, 1, 0, 0, 1000), ('位置', 500, 2, 1, -32768, 32767);

create table cmd(code text, cmdstring text, cmdstring_en text, kind text);
insert into cmd values
(1, '相对运动', 'Relative move', '1.1.1'),
(2, '速度', 'Speed', '3.1.2'),
(3, '加减速选择', 'Ramp', '3.1.3'),
(4, '延时', 'Delay', '3.1.4'),
(5, '加速度', 'Acceleration', '3.1.5'),
(6, '条件跳转', 'Jump on input', '4.3.6'),
(7, '循环', 'Loop', '5.2.7'),
(8, '段落结束', 'Program end', '6.0.8'),
(9, '减速停止', 'Stop', '0.0.8');
