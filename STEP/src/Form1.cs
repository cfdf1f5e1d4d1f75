/*
 * Edits a multi-segment step program in the MCdataView grid, moves it between the grid, a device
 * and text files, and switches the window between Chinese and English. LoadMCData reads 512 words
 * from holding register 1024 into MultiControlData and decodes them into rows through CmdList.
 * buttonCheck_Click encodes the rows back into that array and writes them to the same addresses.
 * MCdataUpdate runs after most grid changes to renumber segments and set which parameter cells are
 * editable. Which command text is shown or matched depends on languages, which is stored through
 * Read_keyValue and Write_keyValue.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace STEP
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Rebuilds the grid as Multimaxcount empty rows, and when read is nonzero also fills it
		/// from the device. Cell 0 (segment) and cells 2 to 4 (parameters) start read-only until
		/// MCdataUpdate unlocks them by command kind.
		/// </summary>
		private void LoadMCData(int read)
		{
			// With read 0 and the full row count already present, the grid is left alone so
			// current edits survive.
			if (read == 0 && MCdataView.Rows.Count == Multimaxcount)
			{
				return;
			}
			MCdataView.Rows.Clear();
			MCdataView.Rows.Add(Multimaxcount);
			for (int row = 0; row < MCdataView.Rows.Count; row++)
			{
				MCdataView.Rows[row].HeaderCell.Value = row.ToString();
				MCdataView.Rows[row].Cells[0].ReadOnly = true;
				MCdataView.Rows[row].Cells[2].ReadOnly = true;
				MCdataView.Rows[row].Cells[2].Style.BackColor = Color.LightGray;
				MCdataView.Rows[row].Cells[3].ReadOnly = true;
				MCdataView.Rows[row].Cells[3].Style.BackColor = Color.LightGray;
				MCdataView.Rows[row].Cells[4].ReadOnly = true;
				MCdataView.Rows[row].Cells[4].Style.BackColor = Color.LightGray;
			}
			if (read == 0)
			{
				return;
			}
			try
			{
				// Registers are read in blocks of readcount words. For example, with readcount 64,
				// eight reads fill words 0 to 511 of MultiControlData.
				for (int i = 0; i < 512 / readcount; i++)
				{
					ushort[] block = ModbusCom.ReadHoldingRegisters(Deviceinfo.CurrentDeviceAddr, (ushort)(1024 + i * readcount), readcount);
					Array.Copy(block, 0, MultiControlData, i * readcount, (int)readcount);
				}
			}
			catch (Exception ex)
			{
				// A failed read leaves only the empty rows and sets ModbusErr, which
				// button14_Click reports.
				Console.WriteLine(DateTime.Now.ToString() + " " + ex.Message);
				ModbusErr = true;
				return;
			}
			int rowIndex = 0;
			int position = 0;
			int segment = 0;
			int segmentEnd = 0;
			// Each step is one command word followed by zero to two parameter words, so position
			// advances by a different amount per step. Decoding stops at 512 words, at a full
			// grid, or at a zero or unknown command word.
			for (; position < 512 && rowIndex < Multimaxcount; rowIndex++)
			{
				string param3 = null;
				string param2 = null;
				string param1 = null;
				string cmdText = null;
				int cmd = MultiControlData[position++];
				if (cmd == 0)
				{
					break;
				}
				int index = CmdList.FindIndex(M => M.code == cmd);
				// An unknown command word gets an empty entry, so the null check below ends the decoding.
				Form1.CmdTable cmdTable = index >= 0 ? CmdList[index] : new Form1.CmdTable { kind = "" };
				// kind is a dotted string. Decoding here uses its first part, MCdataUpdate the
				// second and buttonCheck_Click the third.
				string kind = cmdTable.kind.Split(new char[] { '.' })[0];
				if (languages == 0)
				{
					cmdText = cmdTable.cmdstring;
				}
				else
				{
					cmdText = cmdTable.cmdstring_en;
				}
				if (kind == "1")
				{
					// Low word first, then high word. For example, 4464 and 1 give 70000, and
					// 65535 and 65535 give -1.
					int value = MultiControlData[position++];
					value += MultiControlData[position++] << 16;
					param1 = value.ToString();
				}
				else if (kind == "2")
				{
					// Takes two words and shows the result as an unsigned 16-bit number.
					ushort value16 = MultiControlData[position++];
					value16 += (ushort)(MultiControlData[position++] << 16);
					param1 = value16.ToString();
				}
				else if (kind == "3")
				{
					param1 = MultiControlData[position++].ToString();
				}
				else if (kind == "4")
				{
					// Takes one full word, then one word split into bytes: low byte to param2,
					// high byte to param3. For example, 515 gives 3 and 2.
					param1 = MultiControlData[position++].ToString();
					int value = MultiControlData[position++];
					param2 = (value & 255).ToString();
					param3 = (value >> 8 & 255).ToString();
				}
				else if (kind == "5")
				{
					// Only the low byte of the first word is shown. The second word is shown
					// whole.
					int value = MultiControlData[position++] & 255;
					param1 = value.ToString();
					param2 = MultiControlData[position++].ToString();
				}
				else if (kind == "6")
				{
					// This kind has no parameter words. It only closes the current segment.
					segmentEnd = 1;
				}
				if (cmdText == null)
				{
					break;
				}
				// The segment number is written before it is advanced, so the closing step belongs
				// to the segment it ends. Rows A, end, B get 0, 0, 1.
				MCdataView.Rows[rowIndex].Cells[0].Value = segment.ToString();
				if (segmentEnd == 1)
				{
					segmentEnd = 0;
					segment++;
				}
				MCdataView.Rows[rowIndex].Cells[1].Value = cmdText;
				MCdataView.Rows[rowIndex].Cells[2].Value = param1;
				MCdataView.Rows[rowIndex].Cells[3].Value = param2;
				MCdataView.Rows[rowIndex].Cells[4].Value = param3;
				MCdataView.Rows[rowIndex].Cells[5].Value = null;
			}
			// Sets editability and gray cells for the decoded commands.
			MCdataUpdate();
		}

		/// <summary>
		/// Opens the copy/paste menu at the cursor on a right click over a data row, not over the
		/// header row.
		/// </summary>
		private void Form1_MouseUp(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
			{
				contextMenuStrip.Show(Control.MousePosition.X, Control.MousePosition.Y);
			}
		}

		private void MCdataView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			MCdataUpdate();
		}

		/// <summary>
		/// Walks rows top down until the first empty command cell. From there on every row's
		/// segment cell is blanked, because ended stays 1. Segment numbers here follow the command
		/// text, not the kind as in LoadMCData.
		/// </summary>
		private void MCdataUpdate()
		{
			int segment = 0;
			int ended = 0;
			for (int row = 0; row < MCdataView.Rows.Count; row++)
			{
				if (Convert.ToString(MCdataView.Rows[row].Cells[1].Value) != "" && ended == 0)
				{
					string cmdstr = MCdataView.Rows[row].Cells[1].Value.ToString();
					int index = 0;
					if (languages == 0)
					{
						index = CmdList.FindIndex(M => M.cmdstring == cmdstr);
					}
					else
					{
						index = CmdList.FindIndex(M => M.cmdstring_en == cmdstr);
					}
					Form1.CmdTable cmdTable = CmdList[index];
					// The second kind part picks the cell layout: "3" opens three parameters, "2"
					// two, "0" none, and any other value one. Opened cells that are empty get "0".
					// Closed cells are cleared.
					string kind = cmdTable.kind.Split(new char[] { '.' })[1];
					MCdataView.Rows[row].Cells[0].Value = segment.ToString();
					// The segment counter advances only after the program-end command, in either
					// language.
					if (MCdataView.Rows[row].Cells[1].Value.ToString() == "段落结束" || MCdataView.Rows[row].Cells[1].Value.ToString() == "Program end")
					{
						segment++;
					}
					if (kind == "3")
					{
						MCdataView.Rows[row].Cells[2].ReadOnly = false;
						MCdataView.Rows[row].Cells[2].Style.BackColor = Color.White;
						if (MCdataView.Rows[row].Cells[2].Value == null)
						{
							MCdataView.Rows[row].Cells[2].Value = "0";
						}
						MCdataView.Rows[row].Cells[3].ReadOnly = false;
						MCdataView.Rows[row].Cells[3].Style.BackColor = Color.White;
						if (MCdataView.Rows[row].Cells[3].Value == null)
						{
							MCdataView.Rows[row].Cells[3].Value = "0";
						}
						MCdataView.Rows[row].Cells[4].ReadOnly = false;
						MCdataView.Rows[row].Cells[4].Style.BackColor = Color.White;
						if (MCdataView.Rows[row].Cells[4].Value == null)
						{
							MCdataView.Rows[row].Cells[4].Value = "0";
						}
					}
					else if (kind == "2")
					{
						MCdataView.Rows[row].Cells[2].ReadOnly = false;
						MCdataView.Rows[row].Cells[2].Style.BackColor = Color.White;
						if (MCdataView.Rows[row].Cells[2].Value == null)
						{
							MCdataView.Rows[row].Cells[2].Value = "0";
						}
						MCdataView.Rows[row].Cells[3].ReadOnly = false;
						MCdataView.Rows[row].Cells[3].Style.BackColor = Color.White;
						if (MCdataView.Rows[row].Cells[3].Value == null)
						{
							MCdataView.Rows[row].Cells[3].Value = "0";
						}
						MCdataView.Rows[row].Cells[4].ReadOnly = true;
						MCdataView.Rows[row].Cells[4].Style.BackColor = Color.LightGray;
						MCdataView.Rows[row].Cells[4].Value = null;
					}
					else if (kind == "0")
					{
						MCdataView.Rows[row].Cells[2].ReadOnly = true;
						MCdataView.Rows[row].Cells[2].Style.BackColor = Color.LightGray;
						MCdataView.Rows[row].Cells[2].Value = null;
						MCdataView.Rows[row].Cells[3].ReadOnly = true;
						MCdataView.Rows[row].Cells[3].Style.BackColor = Color.LightGray;
						MCdataView.Rows[row].Cells[3].Value = null;
						MCdataView.Rows[row].Cells[4].ReadOnly = true;
						MCdataView.Rows[row].Cells[4].Style.BackColor = Color.LightGray;
						MCdataView.Rows[row].Cells[4].Value = null;
					}
					else
					{
						MCdataView.Rows[row].Cells[2].ReadOnly = false;
						MCdataView.Rows[row].Cells[2].Style.BackColor = Color.White;
						if (MCdataView.Rows[row].Cells[2].Value == null)
						{
							MCdataView.Rows[row].Cells[2].Value = "0";
						}
						MCdataView.Rows[row].Cells[3].ReadOnly = true;
						MCdataView.Rows[row].Cells[3].Style.BackColor = Color.LightGray;
						MCdataView.Rows[row].Cells[3].Value = null;
						MCdataView.Rows[row].Cells[4].ReadOnly = true;
						MCdataView.Rows[row].Cells[4].Style.BackColor = Color.LightGray;
						MCdataView.Rows[row].Cells[4].Value = null;
					}
				}
				else
				{
					MCdataView.Rows[row].Cells[0].Value = "";
					ended = 1;
				}
			}
		}

		private void copy_Click(object sender, EventArgs e)
		{
			this.dgvCopy(this.MCdataView);
		}

		private void past_Click(object sender, EventArgs e)
		{
			this.dgvPaste(this.MCdataView);
			this.MCdataUpdate();
		}

		private void cut_Click(object sender, EventArgs e)
		{
			this.dgvCut(this.MCdataView);
			this.MCdataUpdate();
		}

		private void delete_Click(object sender, EventArgs e)
		{
			this.dgvDel(this.MCdataView);
			this.MCdataUpdate();
		}

		private void dgvInsert(object sender, EventArgs e)
		{
			this.dgvInsert(this.MCdataView);
			this.MCdataUpdate();
		}

		private void dgvInsertCopy(object sender, EventArgs e)
		{
			this.dgvInsertCopy(this.MCdataView);
			this.MCdataUpdate();
		}

		/// <summary>
		/// Puts the selected cells on the clipboard in the grid's own text form. Nothing happens
		/// with no selection.
		/// </summary>
		public void dgvCopy(DataGridView dgv)
		{
			if (dgv.GetCellCount(DataGridViewElementStates.Selected) > 0)
			{
				try
				{
					Clipboard.SetDataObject(dgv.GetClipboardContent());
				}
				catch (Exception ex)
				{
					if (this.languages == 0)
					{
						MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
		}

		/// <summary>
		/// Copy runs first, so the clipboard holds the rows before they are deleted.
		/// </summary>
		public void dgvCut(DataGridView dgv)
		{
			this.dgvCopy(dgv);
			try
			{
				this.dgvDel(dgv);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Deletes the selected rows, then appends as many empty rows, so the grid keeps its
		/// length, and renumbers the row headers.
		/// </summary>
		public void dgvDel(DataGridView dgv)
		{
			try
			{
				int selected = dgv.SelectedRows.Count;
				int i = 0;
				// Each removal shrinks SelectedRows, so index 0 is always the next selected row
				// still present.
				while (i < selected)
				{
					if (!dgv.SelectedRows[0].IsNewRow)
					{
						dgv.Rows.RemoveAt(dgv.SelectedRows[0].Index);
					}
					i++;
				}
				dgv.Rows.Add(i);
				i = 0;
				while (i < dgv.Rows.Count)
				{
					dgv.Rows[i].HeaderCell.Value = i.ToString();
					i++;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Pastes tab-separated clipboard lines starting at the first selected cell. Each line's
		/// first field is skipped. For example, "3\tA\t5" writes A into the start column and 5 into
		/// the next. Lines past the last row throw and are shown in a message box.
		/// </summary>
		public void dgvPaste(DataGridView dgv)
		{
			try
			{
				string text = Clipboard.GetText();
				if (string.IsNullOrEmpty(text))
				{
					return;
				}
				// Trim removes a trailing newline, so it does not become an extra empty line; carriage
				// returns of CRLF line ends are dropped.
				string[] lines = text.Trim().Replace("\r", "").Split(new char[]
				{
					'\n'
				});
				int lineCount = lines.Length;
				int rowIndex = dgv.SelectedCells[0].RowIndex;
				int columnIndex = dgv.SelectedCells[0].ColumnIndex;
				for (int i = 0; i < lineCount; i++)
				{
					string[] cells = lines[i].Split(new char[]
					{
						'\t'
					});
					for (int j = 0; j < cells.Length - 1; j++)
					{
						dgv.Rows[rowIndex + i].Cells[columnIndex + j].Value = cells[j + 1];
					}
					dgv.Rows[rowIndex + i].Selected = true;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Inserts one empty row above the first selected cell's row, then drops rows past
		/// Multimaxcount so the grid length stays fixed.
		/// </summary>
		public void dgvInsert(DataGridView dgv)
		{
			try
			{
				int rowIndex = dgv.SelectedCells[0].RowIndex;
				dgv.Rows.Insert(rowIndex, new object[0]);
				while (dgv.Rows.Count > this.Multimaxcount)
				{
					dgv.Rows.RemoveAt(this.Multimaxcount);
				}
				for (int i = 0; i < dgv.Rows.Count; i++)
				{
					dgv.Rows[i].HeaderCell.Value = i.ToString();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Makes room for the clipboard lines by inserting that many empty rows at the selection,
		/// then pastes into them. The trim drops rows pushed past Multimaxcount.
		/// </summary>
		public void dgvInsertCopy(DataGridView dgv)
		{
			try
			{
				int rowIndex = dgv.SelectedCells[0].RowIndex;
				string text = Clipboard.GetText();
				if (string.IsNullOrEmpty(text))
				{
					return;
				}
				string[] lines = text.Trim().Split(new char[]
				{
					'\n'
				});
				// Each insert goes above the still-selected row, which moves down, so the new rows
				// stack up starting at rowIndex.
				for (int i = lines.Length; i > 0; i--)
				{
					this.dgvInsert(dgv);
				}
				dgv.Rows[rowIndex].Selected = true;
				this.dgvPaste(dgv);
				while (dgv.Rows.Count > this.Multimaxcount)
				{
					dgv.Rows.RemoveAt(this.Multimaxcount);
				}
				for (int j = 0; j < dgv.Rows.Count; j++)
				{
					dgv.Rows[j].HeaderCell.Value = j.ToString();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Command names of the current language, as listed in the device's view or view_en column.
		/// </summary>
		private string[] addMuiltFunStr()
		{
			string[] result;
			if (this.languages == 0)
			{
				result = this.select_device_col("view");
			}
			else
			{
				result = this.select_device_col("view_en");
			}
			return result;
		}

		/// <summary>
		/// Checks and encodes every row up to the first empty command into MultiControlData. If all
		/// rows pass, it writes them to the device from register 1024 and then writes 14 and then
		/// 15 to FuncAddr.
		/// </summary>
		private void buttonCheck_Click(object sender, EventArgs e)
		{
			if (!this.comstatus)
			{
				if (this.languages == 0)
				{
					MessageBox.Show("设备未连接！");
					return;
				}
				MessageBox.Show("Device not connected!");
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			int error = 0;
			int count = 0;
			for (int row = 0; row < MCdataView.Rows.Count; row++)
			{
				int index = 0;
				string kind = "";
				ushort code = 0;
				string cmdstr;
				// An empty command cell writes a 0 terminator word and ends the encoding.
				if (Convert.ToString(MCdataView.Rows[row].Cells[1].Value) == "")
				{
					cmdstr = null;
				}
				else
				{
					cmdstr = MCdataView.Rows[row].Cells[1].Value.ToString();
					if (this.languages == 0)
					{
						index = CmdList.FindIndex(M => M.cmdstring == cmdstr);
					}
					else
					{
						index = CmdList.FindIndex(M => M.cmdstring_en == cmdstr);
					}
					Form1.CmdTable cmdTable = CmdList[index];
					kind = cmdTable.kind.Split(new char[] { '.' })[2];
					code = cmdTable.code;
				}
				if (cmdstr == null)
				{
					MultiControlData[count++] = 0;
					break;
				}
				int value;
				// The third kind part picks the encoding. Every kind except "8" and the fallback
				// writes the code, then its parameter words.
				if (kind == "1")
				{
					string text = MCdataView.Rows[row].Cells[2].Value.ToString();
					try
					{
						value = Convert.ToInt32(text);
					}
					catch
					{
						error = 1;
						value = 0;
					}
					// A 32-bit value is split low word first. For example, 70000 becomes 4464 and
					// 1.
					MultiControlData[count++] = code;
					MultiControlData[count++] = (ushort)(value & 65535);
					MultiControlData[count++] = (ushort)(value >> 16 & 65535);
				}
				else if (kind == "2")
				{
					string text = MCdataView.Rows[row].Cells[2].Value.ToString();
					try
					{
						value = Convert.ToInt16(text);
						// Allowed range is -5000 to 5000. A negative value is stored as two's
						// complement, so -100 becomes 65436.
						if (Math.Abs(value) > 5000)
						{
							error = 1;
						}
					}
					catch
					{
						error = 1;
						value = 0;
					}
					MultiControlData[count++] = code;
					MultiControlData[count++] = (ushort)value;
				}
				else if (kind == "3")
				{
					string text = MCdataView.Rows[row].Cells[2].Value.ToString();
					try
					{
						value = Convert.ToInt16(text);
						// Allowed range is 0 to 4.
						if (value > 4 || value < 0)
						{
							error = 1;
						}
					}
					catch
					{
						error = 1;
						value = 0;
					}
					MultiControlData[count++] = code;
					MultiControlData[count++] = (ushort)value;
				}
				else if (kind == "4")
				{
					string text = MCdataView.Rows[row].Cells[2].Value.ToString();
					try
					{
						value = Convert.ToUInt16(text);
						// Allowed range is 1 to 5000. Text that is not a valid unsigned 16-bit
						// number also sets error.
						if (value < 1 || value > 5000)
						{
							error = 1;
						}
					}
					catch
					{
						error = 1;
						value = 0;
					}
					MultiControlData[count++] = code;
					MultiControlData[count++] = (ushort)value;
				}
				else if (kind == "5")
				{
					string text = MCdataView.Rows[row].Cells[2].Value.ToString();
					try
					{
						value = Convert.ToUInt16(text);
						// Allowed range is 5 to 30000.
						if (value < 5 || value > 30000)
						{
							error = 1;
						}
					}
					catch
					{
						error = 1;
						value = 0;
					}
					MultiControlData[count++] = code;
					MultiControlData[count++] = (ushort)value;
				}
				else if (kind == "6")
				{
					string text = MCdataView.Rows[row].Cells[2].Value.ToString();
					string text2 = MCdataView.Rows[row].Cells[3].Value.ToString();
					string text3 = MCdataView.Rows[row].Cells[4].Value.ToString();
					ushort first;
					ushort second;
					ushort third;
					try
					{
						first = Convert.ToUInt16(text);
						second = Convert.ToUInt16(text2);
						// Only the second value is limited, to at most 64.
						if (second > 64)
						{
							error = 1;
						}
						third = Convert.ToUInt16(text3);
					}
					catch
					{
						error = 1;
						first = 0;
						second = 0;
						third = 0;
					}
					MultiControlData[count++] = code;
					MultiControlData[count++] = first;
					// The second and third values share one word: third in the high byte, second
					// in the low byte. For example, 3 and 2 give 515.
					value = (third & 255) << 8 | second & 255;
					MultiControlData[count++] = (ushort)(value & 65535);
				}
				else if (kind == "7")
				{
					string text = MCdataView.Rows[row].Cells[2].Value.ToString();
					string text2 = MCdataView.Rows[row].Cells[3].Value.ToString();
					ushort first;
					ushort second;
					try
					{
						first = Convert.ToUInt16(text);
						// Only the first value is limited, to at most 64. The second is written as
						// a full word.
						if (first > 64)
						{
							error = 1;
						}
						second = Convert.ToUInt16(text2);
					}
					catch
					{
						error = 1;
						first = 0;
						second = 0;
					}
					MultiControlData[count++] = code;
					MultiControlData[count++] = first;
					MultiControlData[count++] = second;
				}
				else if (kind == "8")
				{
					MultiControlData[count++] = code;
				}
				else
				{
					// A kind with no known encoding writes a 0 word instead of its code.
					MultiControlData[count++] = 0;
				}
				// The check follows the encoding of each row, so the first bad row is selected and
				// nothing is sent to the device.
				if (error == 1)
				{
					MCdataView.ClearSelection();
					MCdataView.Rows[row].Selected = true;
					Cursor.Current = Cursors.Default;
					if (this.languages == 0)
					{
						MessageBox.Show("多段数据格式错误或超范围，请重新检查");
						return;
					}
					MessageBox.Show("Multi-segment data is malformed or out of range, please recheck");
					return;
				}
			}
			// Sends the words in blocks of at most 16. For example, 37 words go as 16, 16 and 5 to
			// 1024, 1040 and 1056. A failed block is logged and sets ModbusErr, but the remaining
			// blocks are still sent.
			ushort[] buffer = new ushort[16];
			int offset = 0;
			while (offset < count)
			{
				int length = count - offset;
				if (length > 16)
				{
					length = 16;
				}
				Array.Resize(ref buffer, length);
				Array.Copy(MultiControlData, offset, buffer, 0, length);
				try
				{
					this.WriteMultiModbusData((ushort)(1024 + offset), buffer);
				}
				catch (Exception ex)
				{
					Console.WriteLine(DateTime.Now.ToString() + " " + ex.Message);
					this.ModbusErr = true;
				}
				offset += length;
			}
			try
			{
				// The pauses after each write keep the two writes 100 ms apart and wait 400 ms
				// before the result is reported.
				this.WriteSingleModbusData(this.FuncAddr, 14);
				Thread.Sleep(100);
				this.WriteSingleModbusData(this.FuncAddr, 15);
				Thread.Sleep(400);
			}
			catch (Exception ex2)
			{
				Console.WriteLine(DateTime.Now.ToString() + " " + ex2.Message);
				this.ModbusErr = true;
			}
			Cursor.Current = Cursors.Default;
			// The message depends on ModbusErr as it stands after all writes.
			if (!this.ModbusErr)
			{
				if (this.languages == 0)
				{
					MessageBox.Show("多段数据写入成功！");
					return;
				}
				MessageBox.Show("Multi-segment data is written successfully!");
				return;
			}
			if (this.languages == 0)
			{
				MessageBox.Show("多段数据写入失败，请重新连接");
				return;
			}
			MessageBox.Show("Multi-segment data write failed, please reconnect");
		}

		/// <summary>
		/// Reloads the grid from the device and reports the result through ModbusErr.
		/// </summary>
		private void button14_Click(object sender, EventArgs e)
		{
			if (!this.com_status_Control)
			{
				if (this.languages == 0)
				{
					MessageBox.Show("设备未连接！");
					return;
				}
				MessageBox.Show("The device is not connected!");
				return;
			}
			else
			{
				Cursor.Current = Cursors.WaitCursor;
				this.LoadMCData(1);
				if (!this.ModbusErr)
				{
					if (this.languages == 0)
					{
						MessageBox.Show("多段数据读取成功！");
					}
					else
					{
						MessageBox.Show("Multi-segment data read successfully!");
					}
				}
				else if (this.languages == 0)
				{
					MessageBox.Show("多段数据读取失败，请重新连接");
				}
				else
				{
					MessageBox.Show("Multi-segment data read failed, please reconnect");
				}
				Cursor.Current = Cursors.Arrow;
				return;
			}
		}

		/// <summary>
		/// Imports a GB2312 tab-separated .dat file into the grid. Command names written in the
		/// other language are translated by their position in the view and view_en lists. An
		/// invalid line stops the import with earlier lines already placed.
		/// </summary>
		private void button31_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog openDialog = new OpenFileDialog();
				openDialog.Filter = "dat文件|*.dat";
				openDialog.Multiselect = false;
				openDialog.Title = "打开文件";
				openDialog.ShowDialog();
				if (!string.IsNullOrEmpty(openDialog.FileName))
				{
					StreamReader reader = new StreamReader(openDialog.FileName, Encoding.GetEncoding("gb2312"));
					Cursor.Current = Cursors.WaitCursor;
					string text;
					if ((text = reader.ReadToEnd()) != null)
					{
						reader.Close();
						if (string.IsNullOrEmpty(text))
						{
							return;
						}
						Regex nonLatinStart = new Regex("^[^\0-\u00ff]");
						Regex latinStart = new Regex("^[a-zA-Z]");
						// The trim removes the trailing all-blank rows that button30_Click writes,
						// so only program lines are counted.
						string[] lines = text.Trim().Split(new char[]
						{
							'\n'
						});
						string[] viewNames = this.select_device_col("view");
						string[] viewNamesEn = this.select_device_col("view_en");
						int lineCount = lines.Length;
						// One to 60 lines are accepted.
						if (lineCount < 1 || lineCount > 60)
						{
							Cursor.Current = Cursors.Default;
							if (this.languages == 0)
							{
								MessageBox.Show("无效数据！");
							}
							else
							{
								MessageBox.Show("Invalid data!");
							}
							return;
						}
						// Clearing first makes LoadMCData(0) rebuild the full set of empty rows.
						MCdataView.Rows.Clear();
						this.LoadMCData(0);
						int lineIndex = 0;
						string[] commandNames = this.addMuiltFunStr();
						while (lineIndex < lineCount)
						{
							string[] fields = lines[lineIndex].Split(new char[]
							{
								'\t'
							});
							int nameIndex = 0;
							if (this.languages == 0)
							{
								// fields[1] is the command name. A Latin-letter name in Chinese
								// mode, or a name outside Latin-1 in English mode, is swapped for
								// the name at the same index in the other list. Names not found
								// stay as they are.
								if (latinStart.IsMatch(fields[1]))
								{
									nameIndex = 0;
									while (nameIndex < viewNamesEn.Length)
									{
										if (viewNamesEn[nameIndex] == fields[1])
										{
											fields[1] = viewNames[nameIndex];
											break;
										}
										nameIndex++;
									}
								}
							}
							else if (this.languages == 1 && nonLatinStart.IsMatch(fields[1]))
							{
								nameIndex = 0;
								while (nameIndex < viewNames.Length)
								{
									if (viewNames[nameIndex] == fields[1])
									{
										fields[1] = viewNamesEn[nameIndex];
										break;
									}
									nameIndex++;
								}
							}
							if (fields.Length < 1 || fields.Length > 6)
							{
								Cursor.Current = Cursors.Default;
								if (this.languages == 0)
								{
									MessageBox.Show("无效数据！");
								}
								else
								{
									MessageBox.Show("Invalid data!");
								}
								return;
							}
							// The name, after translation, must be one of the current language's
							// command names.
							int known = 0;
							for (int i = 0; i < commandNames.Length; i++)
							{
								if (fields[1] == commandNames[i])
								{
									known = 1;
									break;
								}
							}
							if (known == 0)
							{
								Cursor.Current = Cursors.Default;
								if (this.languages == 0)
								{
									MessageBox.Show("无效数据！");
								}
								else
								{
									MessageBox.Show("Invalid data!");
								}
								return;
							}
							// Fields go to cells in order, including the segment number in field
							// 0. MCdataUpdate then recomputes the segment numbers.
							for (int j = 0; j < fields.Length; j++)
							{
								if (fields[j] == null)
								{
									MCdataView.Rows[lineIndex].Cells[j].Value = "";
								}
								else
								{
									MCdataView.Rows[lineIndex].Cells[j].Value = fields[j];
								}
							}
							lineIndex++;
						}
						this.MCdataUpdate();
						Cursor.Current = Cursors.Default;
						if (this.languages == 0)
						{
							MessageBox.Show("数据导入完成！");
						}
						else
						{
							MessageBox.Show("Data import complete!");
						}
					}
				}
			}
			catch (Exception e2)
			{
				Cursor.Current = Cursors.Default;
				Console.WriteLine(DateTime.Now.ToString() + " " + e2.Message);
				if (this.languages == 0)
				{
					MessageBox.Show("数据导入失败！");
				}
				else
				{
					MessageBox.Show("Data import failed!");
				}
			}
		}

		/// <summary>
		/// Exports all Multimaxcount rows in GB2312, one line each. Cells 0 to 4 are each followed
		/// by a tab, then comes cell 5 and a newline. Empty cells leave empty fields, giving the
		/// layout button31_Click reads back.
		/// </summary>
		private void button30_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveDialog = new SaveFileDialog();
			if (this.languages == 0)
			{
				saveDialog.Filter = "dat文件|*.dat";
			}
			else
			{
				saveDialog.Filter = "dat file|*.dat";
			}
			saveDialog.FilterIndex = 1;
			saveDialog.RestoreDirectory = true;
			if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				string fileName = saveDialog.FileName;
				FileStream fileStream = new FileStream(fileName, FileMode.Create);
				StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.GetEncoding("gb2312"));
				for (int i = 0; i < this.Multimaxcount; i++)
				{
					string line = null;
					for (int j = 0; j < 5; j++)
					{
						if (MCdataView.Rows[i].Cells[j].Value == null)
						{
							line = line + '\t';
						}
						else
						{
							line = line + MCdataView.Rows[i].Cells[j].Value.ToString() + '\t';
						}
					}
					if (MCdataView.Rows[i].Cells[5].Value != null)
					{
						line += MCdataView.Rows[i].Cells[5].Value.ToString();
					}
					line = line + '\n';
					streamWriter.Write(line);
				}
				streamWriter.Flush();
				streamWriter.Close();
			}
		}

		/// <summary>
		/// Selects the row whose number is typed. Text that is not a row number only clears the
		/// selection.
		/// </summary>
		private void textBox39_TextChanged(object sender, System.EventArgs e)
		{
			MCdataView.ClearSelection();
			int row;
			if (!int.TryParse(textBox39.Text, out row) || row < 0 || row >= MCdataView.Rows.Count)
			{
				return;
			}
			MCdataView.Rows[row].Selected = true;
		}

		/// <summary>
		/// Restores the stored language choice. Any stored value other than 0 selects the second
		/// entry of comboBox16.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			string keyValue = this.Read_keyValue("languages");
			this.languages = System.Convert.ToInt16(keyValue);
			if (this.languages == 0)
			{
				comboBox16.SelectedIndex = 0;
			}
			else
			{
				comboBox16.SelectedIndex = 1;
			}
			listBox1.SelectedIndex = 0;
		}

		/// <summary>
		/// Returns the app setting keyName. A missing or empty key is first written as "0". The
		/// file is then reopened so the returned value comes from the saved settings.
		/// </summary>
		private string Read_keyValue(string keyName)
		{
			string result = "0";
			string executablePath = Application.ExecutablePath;
			System.Configuration.Configuration configuration = ConfigurationManager.OpenExeConfiguration(executablePath);
			try
			{
				result = configuration.AppSettings.Settings[keyName].Value;
				if (result == "")
				{
					this.Write_keyValue(keyName, "0");
				}
			}
			catch
			{
				this.Write_keyValue(keyName, "0");
			}
			configuration = ConfigurationManager.OpenExeConfiguration(executablePath);
			result = configuration.AppSettings.Settings[keyName].Value;
			return result;
		}

		/// <summary>
		/// Replaces keyName by removing any existing entry and adding the new value, then saves
		/// only the changed settings.
		/// </summary>
		private void Write_keyValue(string keyName, string keyValue)
		{
			string executablePath = Application.ExecutablePath;
			System.Configuration.Configuration configuration = ConfigurationManager.OpenExeConfiguration(executablePath);
			string[] allKeys = configuration.AppSettings.Settings.AllKeys;
			for (int i = 0; i < allKeys.Length; i++)
			{
				string key = allKeys[i];
				if (key == keyName)
				{
					configuration.AppSettings.Settings.Remove(key);
				}
			}
			configuration.AppSettings.Settings.Add(keyName, keyValue);
			configuration.Save(ConfigurationSaveMode.Modified);
			ConfigurationManager.RefreshSection("AppSettings");
		}

		/// <summary>
		/// Applies resource texts to a menu item and, recursively, to every item below it, matched
		/// by item name.
		/// </summary>
		private void Loading(ToolStripMenuItem item, ComponentResourceManager resources)
		{
			if (item != null)
			{
				resources.ApplyResources(item, item.Name);
				if (item.DropDownItems.Count > 0)
				{
					foreach (ToolStripMenuItem subItem in item.DropDownItems)
					{
						this.Loading(subItem, resources);
					}
				}
			}
		}

		/// <summary>
		/// Fills each combo box with the device column's comma list, keeping its selection when the
		/// new list is long enough.
		/// </summary>
		private void language_Items(string column, ComboBox[] boxes)
		{
			foreach (ComboBox box in boxes)
			{
				this.language_Items(column, box, box.Items);
			}
		}

		private void language_Items(string column, ListBox[] boxes)
		{
			foreach (ListBox box in boxes)
			{
				this.language_Items(column, box, box.Items);
			}
		}

		/// <summary>
		/// Refills one list from the device column, then restores the previous selection.
		/// </summary>
		private void language_Items(string column, ListControl box, System.Collections.IList items)
		{
			int index = box.SelectedIndex;
			// console_update is true only while the items are being replaced.
			this.console_update = true;
			items.Clear();
			foreach (string item in this.select_device_col(column))
			{
				items.Add(item);
			}
			if (index < items.Count)
			{
				box.SelectedIndex = index;
			}
			this.console_update = false;
		}

		/// <summary>
		/// Replaces the drop-down choices of grid combo columns with the device column's list.
		/// </summary>
		private void language_Items(string column, DataGridViewComboBoxColumn[] columns)
		{
			foreach (DataGridViewComboBoxColumn col in columns)
			{
				col.Items.Clear();
				col.Items.AddRange(this.select_device_col(column));
			}
		}

		/// <summary>
		/// Chinese uses the device columns without a suffix.
		/// </summary>
		private void lan_china()
		{
			this.lan_set("zh-CN", "", "实时数据1", "实时数据2");
		}

		private void lan_en()
		{
			this.lan_set("en", "_en", "Real-time data 1", "Real-time data 2");
		}

		/// <summary>
		/// Switches every text of the window to the culture's resources and the device lists to the
		/// columns ending in suffix, then keeps the choice in the settings.
		/// </summary>
		private void lan_set(string culture, string suffix, string series1, string series2)
		{
			// languages is read here but not set, so it must already hold the new choice before
			// this runs.
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
			this.ApplyText(this, resources);
			foreach (DataGridViewColumn column in dataGridSetting.Columns)
			{
				resources.ApplyResources(column, column.Name);
			}
			foreach (DataGridViewColumn column in MCdataView.Columns)
			{
				resources.ApplyResources(column, column.Name);
			}
			foreach (ToolStripMenuItem item in contextMenuStrip.Items)
			{
				this.Loading(item, resources);
			}
			// The list index is kept because SetParaList and the refill of listBox1 replace its
			// items.
			int listindex = listBox1.SelectedIndex;
			this.SetParaList(Deviceinfo.CurrentDeviceName);
			this.language_Items("control" + suffix, new ComboBox[] { comboBox2 });
			this.language_Items("orign" + suffix, new ComboBox[] { comboBox17 });
			this.language_Items("signame" + suffix, new ComboBox[] { comboBox14, comboBox15 });
			this.language_Items("input" + suffix, new ComboBox[] { comboBox1, comboBox3, comboBox4, comboBox5, comboBox6, comboBox7, comboBox8 });
			this.language_Items("output" + suffix, new ComboBox[] { comboBox9, comboBox10, comboBox11, comboBox12 });
			this.language_Items("list" + suffix, new ListBox[] { listBox1 });
			this.language_Items("view" + suffix, new DataGridViewComboBoxColumn[] { (DataGridViewComboBoxColumn)MCdataView.Columns[1] });
			listBox1.SelectedIndex = listindex;
			foreach (DataGridViewRow row in MCdataView.Rows)
			{
				if (row.Cells[1].Value != null)
				{
					string cmdstr = row.Cells[1].Value.ToString();
					// Each command cell is matched against both languages, then rewritten in the
					// current one. Unknown text stays as it is.
					int index = CmdList.FindIndex(M => M.cmdstring == cmdstr || M.cmdstring_en == cmdstr);
					if (index >= 0)
					{
						row.Cells[1].Value = this.languages == 0 ? CmdList[index].cmdstring : CmdList[index].cmdstring_en;
					}
				}
			}
			chart1.Series[0].Name = series1;
			chart1.Series[1].Name = series2;
			this.com_status_Control = this.comstatus;
			// Stores the current choice so that Form1_Load restores it on the next start.
			this.Write_keyValue("languages", this.languages.ToString());
		}

		/// <summary>
		/// Applies resource texts to every child control, depth first, matched by control name.
		/// </summary>
		private void ApplyText(Control parent, ComponentResourceManager resources)
		{
			foreach (Control control in parent.Controls)
			{
				resources.ApplyResources(control, control.Name);
				this.ApplyText(control, resources);
			}
		}
	}
}
