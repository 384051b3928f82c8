/*
 * Shows a day's tariff schedule as a 24-row by 60-column grid of one-minute cells, each coloured
 * with one tariff colour, and lets the user change it with the mouse and keyboard. ColorTable
 * holds the colour of each of the 1440 minutes (index = hour * 60 + minute), Selected holds the
 * committed selection, and selFrom/selTo hold a pending range that is still being dragged or
 * extended with Shift. DrawColorTable recomputes the layout fields left, top and blokSize on every
 * paint, and the hit-test methods read those fields, so hit-testing matches the last painted
 * layout. SetTariffs and GetTariffs convert between colours and byte tariff indices through
 * TariffsColors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;
using log4net;

namespace QUADETOR.GUILib
{
	/// <summary>
	/// User Control для отображения и изменения тарифного расписания
	/// </summary>
	public partial class TariffControll : DevExpress.XtraEditors.XtraUserControl
	{
		#region Fields
		/// <summary>
		/// Tariff palette; the position of a colour is its tariff index. Entry 0 is white, the same
		/// colour every ColorTable cell starts with.
		/// </summary>
		public Color[] TariffsColors;
		public Color[] ColorTable;
		public bool[] Selected;
		/// <summary>
		/// Grid origin and cell size in pixels, written only by DrawColorTable; all three are 0
		/// until the first paint.
		/// </summary>
		private int left;
		private int top;
		private int blokSize;
		/// <summary>
		/// True between a left-button press inside the grid and the next mouse release.
		/// </summary>
		private bool mouseSelecting;
		#endregion

		#region Constructors
		public TariffControll()
		{
			InitializeComponent();
			//Set control style
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.ResizeRedraw, true);

			ColorTable = new Color[1440];
			Selected = new bool[1440];
			for (int i = 0; i < 1440; i++)
			{
				ColorTable[i] = Color.White;
				Selected[i] = false;
			}
			TariffsColors = new Color[]{
				Color.White,
				Color.FromArgb(255, 50, 50),
				Color.Green,
				Color.FromArgb(100, 100, 255),
				Color.FromArgb(200, 200, 0),
				Color.Magenta,
				Color.Cyan,
				Color.Brown
			};
			GotFocus += new EventHandler(TariffControll_GotFocus);
			// Both focus events share one handler so the cursor frame is redrawn when its colour
			// switches between blue (focused) and grey.
			LostFocus += new EventHandler(TariffControll_GotFocus);
		}
		#endregion

		#region SelectedIndex
		private int _SelectedIndex;
		public int SelectedIndex
		{
			get { return _SelectedIndex; }
			set
			{
				_SelectedIndex = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Maps a pixel to a minute index, or -1 outside the grid. Example with left=30, top=20,
		/// blokSize=8 and point (50,45): (25/8)*60 + 20/8 = 3*60 + 2 = 182, which is 03:02. Before
		/// the first paint left, top and blokSize are 0, so every point returns -1.
		/// </summary>
		public int GetIndexByPoint(Point p)
		{
			int pw = left + blokSize * 60;
			int ph = top + blokSize * 24;
			int x = p.X, y = p.Y;
			if (x < left || x >= pw || y <= top || y >= ph)
				return -1;
			return (y - top) / blokSize * 60 + (x - left) / blokSize;
		}
		/// <summary>
		/// Returns the tariff index of the 16-pixel legend swatch under the point, or -1 for gaps
		/// between swatches. Example with the legend at the bottom and left=30: x=100 gives count
		/// 70/56 = 1 with offset 14 &lt;= 16, so tariff 1; x=110 gives offset 24, so -1.
		/// </summary>
		public int GetIndexTariffByPoint(Point p)
		{
			if (TariffsColors == null)
				return -1;
			int len = TariffsColors.Length;
			if (len == 0)
				return -1;
			int rectWidth;
			int rectHeight;
			int count;
			if (_LegendPosition == LegendPosE.Bottom)
			{
				rectWidth = 56;
				rectHeight = 20;
				int wl = left + len * rectWidth;
				int ht = top + blokSize * 24 + 5;
				int hb = ht + 16;
				int x = p.X, y = p.Y;
				if (x < left || x >= wl || y < ht || y > hb)
					return -1;
				count = (x - left) / rectWidth;
				if (x - left - count * rectWidth > 16)
					return -1;
			}
			else
			{
				rectWidth = 80;
				rectHeight = 20;
				int wl = left + blokSize * 60 + 5;

				int wr = wl + 16;
				int ht = top + len * rectHeight;
				int x = p.X, y = p.Y;
				if (x < wl || x > wr || y < top || y >= ht)
					return -1;
				count = (y - top) / rectHeight;
				if (y - top - count * rectHeight > 16)
					return -1;
			}
			return count;
		}
		#endregion
		#region Select
		/// <summary>
		/// Marks an inclusive range in either order; if any end is out of range the whole call does
		/// nothing.
		/// </summary>
		public void Select(int From, int To)
		{
			if (From > To)
			{
				int f = From;
				From = To;
				To = f;
			}
			if (Selected == null || From < 0 || To >= Selected.Length)
				return;
			for (int i = From; i <= To; i++)
			{
				Selected[i] = true;
			}
			Invalidate();
		}
		/// <summary>
		/// Toggles each cell in the range, so dragging over cells that are already selected
		/// deselects them.
		/// </summary>
		public void InvertSelect(int From, int To)
		{
			if (From > To)
			{
				int f = From;
				From = To;
				To = f;
			}
			if (Selected == null || From < 0 || To >= Selected.Length)
				return;
			for (int i = From; i <= To; i++)
			{
				Selected[i] = !Selected[i];
			}
			Invalidate();
		}
		public void UnselectAll()
		{
			if (Selected != null)
			{
				int length = Selected.Length;
				for (int i = 0; i < length; i++)
				{
					Selected[i] = false;
				}
			}
			Invalidate();
		}
		#endregion
		#region Color
		/// <summary>
		/// Colours every selected cell; only when nothing is selected does it colour the single
		/// cursor cell. A pending selFrom/selTo range is not included.
		/// </summary>
		public void SetSelectionColor(Color c)
		{
			bool select = false;
			for (int i = 0; i < 1440; i++)
			{
				if (Selected[i])
				{
					ColorTable[i] = c;
					select = true;
				}
			}
			if (!select && _SelectedIndex >= 0 )
			{
				ColorTable[_SelectedIndex] = c;
			}
			Invalidate();
		}
		#endregion

		#region LegendPosition
		private LegendPosE _LegendPosition = LegendPosE.Right;
		public LegendPosE LegendPosition
		{
			set
			{
				_LegendPosition = value;
				Invalidate();
			}
			get { return _LegendPosition; }
		}
		#endregion

		#region Paint
		private void DrawColorTable(System.Drawing.Graphics g)
		{
			if (ColorTable == null || ColorTable.Length < 1440)
				return;
			if (Selected == null || Selected.Length < 1440)
				return;
			//Определяем размеры окна для подготовки к рисованию
			left = 30;
			top = 20;
			int wWidth = this.Width - 40;
			int wHeight = this.Height - 25;
			if (TariffsColors != null && TariffsColors.Length > 0)
			{
				if (_LegendPosition == LegendPosE.Bottom)
					wHeight -= 15; // при рисовании - для того чтобы цвета  на таблице не задевали  область цветов, выделенных под условные обозначения
				else
					wWidth -= 55;
			}
			//Вычисление размера минуты
			int blockWidth = wWidth / 60;
			int blockHeight = wHeight / 24;
			// Cells are square, so the smaller fit wins, with a minimum of 1 pixel.
			blokSize = blockHeight < blockWidth ? blockHeight : blockWidth;
			if (blokSize == 0)
				blokSize = 1;
			// The coloured part is about 90% of the cell, rounded: blokSize 10 gives 9 with a
			// 1-pixel border, and blokSize 5 gives 4 with a 1-pixel border. The grey background
			// shows through the border as grid lines.
			int blockInSelect = (blokSize * 9 + 3) / 10;
			int blockBorderSelect = blokSize - blockInSelect;
			//Закрашивем фон, не режим выбора
			g.FillRectangle(Brushes.Gray, left, top, blokSize * 60, blokSize * 24);

			//Режим выбора
			Brush selectBrush = new SolidBrush(Color.FromArgb(150, Color.Black));
			int width;
		
			if (Enabled)
			{
		
				int rangeFrom, rangeTo;
				if (selTo < selFrom)
				{
					rangeFrom = selTo;
					rangeTo = selFrom;
				}
				else
				{
					rangeFrom = selFrom;
					rangeTo = selTo;
				}
				for (int i = 0; i < 1440; i++)
				{
					int x = (i % 60) * blokSize + left, y = (i / 60) * blokSize + top;

					g.FillRectangle(new SolidBrush(ColorTable[i]), x, y, blockInSelect, blockInSelect);
					// XOR shows the result InvertSelect will produce when the pending range is
					// committed. With no pending range both ends are -1, so no cell is inside it.
					if (Selected[i] ^ (i >= rangeFrom && i <= rangeTo))
						g.FillRectangle(selectBrush, x, y, blokSize, blokSize);
				}
			}
			else
			{
				for (int i = 0; i < 1440; i++)
				{
					int x = (i % 60) * blokSize + left, y = (i / 60) * blokSize + top;

					g.FillRectangle(new SolidBrush(ColorTable[i]), x, y, blockInSelect, blockInSelect);
				}
			}
			width = 60 * blokSize;
			int height = 24 * blokSize;
			// Heavy grid lines and labels every 5 minutes and every 4 hours, drawn into the border
			// strip before each cell.
			for (int i = 0; i <= 60; i += 5)
			{
				int x = blokSize * i + left;
				g.FillRectangle(System.Drawing.Brushes.Black, x - blockBorderSelect, top - 6, blockBorderSelect, 6 + height);
				g.DrawString(i.ToString() + "m", Font, System.Drawing.Brushes.Black, x - blockBorderSelect - 10, top - 18);
			}
			for (int i = 0; i <= 24; i += 4)
			{
				int y = blokSize * i + top;
				g.FillRectangle(System.Drawing.Brushes.Black, left - 6, y - blockBorderSelect, 6 + width, blockBorderSelect);
				g.DrawString(i.ToString() + "h", Font, System.Drawing.Brushes.Black, left - 26, y - 7);
			}

			// Draws a four-sided frame around the cursor cell, just outside its coloured square.
			if (_SelectedIndex >= 0 && Enabled)
			{
				Brush brCurrent = Focused ? System.Drawing.Brushes.Blue : new SolidBrush(Color.FromArgb(60, 60, 60));
				int blender = blockBorderSelect + 1;
				int x = _SelectedIndex % 60 * blokSize + left, y = _SelectedIndex / 60 * blokSize + top;
				g.FillRectangle(brCurrent, x - blender, y - blender, blender, blockInSelect + blender * 2);
				g.FillRectangle(brCurrent, x + blockInSelect, y - blender, blender, blockInSelect + blender * 2);
				g.FillRectangle(brCurrent, x - blender, y - blender, blockInSelect + blender * 2, blender);
				g.FillRectangle(brCurrent, x - blender, y + blockInSelect, blockInSelect + blender * 2, blender);
			}
	
			if (TariffsColors != null && TariffsColors.Length > 0)
			{
       
				int count = TariffsColors.Length;
				if (_LegendPosition == LegendPosE.Bottom)
				{
          
					int yPos = height + top + 5;
					for (int i = 0; i < count; i++)
					{
						int x = 56 * i + left;
						g.FillRectangle(new SolidBrush(TariffsColors[i]), x, yPos, 16, 16);
						// Legend labels are 1-based, while tariff indices are 0-based.
						g.DrawString("Tariff " + (i + 1).ToString(), Font, Brushes.Black, x + 15, yPos + 1);
          
					}
				}
				else
				{
					int xPos = left + width + 5;
					for (int i = 0; i < count; i++)
					{
						int y = 20 * i + top;
						g.FillRectangle(new SolidBrush(TariffsColors[i]), xPos, y, 16, 16);
						g.DrawString("Tariff " + (i + 1).ToString(), Font, Brushes.Black, xPos + 20, y);
					}
				}
       
			}
      
		}
		private void TariffControll_GotFocus(object sender, System.EventArgs e)
		{
			Invalidate();
		}
		private void TariffControll_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawColorTable(e.Graphics);
		}
		#endregion

		#region Mouse Process
		private void TariffControll_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				int i = GetIndexByPoint(e.Location);
				if (i >= 0)
				{
					mouseSelecting = true;
					// Without Ctrl the old selection is cleared and a range only starts once the
					// pointer leaves the clicked cell (MouseMove then anchors it at
					// SelectedIndex). With Ctrl the range starts on the clicked cell, so a
					// Ctrl-click without moving toggles that one cell.
					if ((ModifierKeys & Keys.Control) == 0)
					{
						UnselectAll();
					}
					else
					{
						selFrom = i;
						selTo = i;
					}
					// Set after the branch so the cursor, which is also the drag anchor, is the
					// cell that was clicked.
					SelectedIndex = i;
				}
			}
		}
		private int selFrom = -1, selTo = -1;//Диапазон выбранных минут
		private void TariffControll_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (mouseSelecting)
			{
				int currentMinute = GetIndexByPoint(e.Location);
				if (currentMinute >= 0)
				{
					if (selFrom < 0 && currentMinute != _SelectedIndex)
						selFrom = _SelectedIndex;
					if (selFrom >= 0)
					{
						selTo = currentMinute;
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Ending a drag commits the range by toggling it. A release that did not start with a
		/// press inside the grid is treated as a click on the legend, which applies that tariff's
		/// colour to the selection.
		/// </summary>
		private void TariffControll_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (mouseSelecting)
			{
				if (selFrom >= 0 && selTo >= 0)
				{
					InvertSelect(selFrom, selTo);
				}
				selFrom = selTo = -1;
				mouseSelecting = false;
			}
			else
			{
				int index = GetIndexTariffByPoint(e.Location);
				if (index >= 0)
					SetSelectionColor(TariffsColors[index]);
			}
		}
		#endregion

		#region Keyboard Process
		private void TariffControll_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			Keys key = e.KeyCode;
			switch (key)
			{
				// Pressing Shift starts a fresh keyboard range at the cursor. Arrow keys then
				// extend selTo through Selecting, and the range is committed in KeyUp.
				case Keys.ShiftKey:
					e.IsInputKey = true;
					UnselectAll();
					selFrom = _SelectedIndex;
					selTo = _SelectedIndex;
					Invalidate();
					break;
				case Keys.Escape:
				case Keys.Delete:
					e.IsInputKey = true;
					// With Shift held, the range shrinks back to the cursor. Otherwise the first
					// press cancels a pending range and a second press clears the committed
					// selection.
					if ((ModifierKeys & Keys.Shift) != 0)
					{
						selFrom = _SelectedIndex;
						selTo = _SelectedIndex;
					}
					else if (selFrom >= 0)
					{
						selFrom = selTo = -1;
					}
					else
						UnselectAll();
					Invalidate();
					break;
				case Keys.A:
					// Exact comparison: Ctrl+Shift+A does not select all.
					if ((ModifierKeys == Keys.Control))
					{
						Select(0, 1439);
					}
					break;
				case Keys.Up:
					e.IsInputKey = true;
					if (_SelectedIndex > 0)
					{
						// Moves up one hour and clamps at minute 0 instead of wrapping. For
						// example, index 30 gives -30, which becomes 0. The arrow cases write the
						// field directly, so Selecting does the repaint.
						_SelectedIndex -= 60;
						if (_SelectedIndex < 0)
							_SelectedIndex = 0;
						Selecting();
					}
					break;
				case Keys.Down:
					e.IsInputKey = true;
					if (_SelectedIndex < 1439)
					{
						_SelectedIndex += 60;
						if (_SelectedIndex >= 1440)
							_SelectedIndex = 1439;
						Selecting();
					}
					break;
				case Keys.Left:
					e.IsInputKey = true;
					if (_SelectedIndex > 0)
					{
						_SelectedIndex--;
						Selecting();
					}
					break;
				case Keys.Right:
					e.IsInputKey = true;
					if (_SelectedIndex < 1439)
					{
						_SelectedIndex++;
						Selecting();
					}
					break;
				// Digit keys 1 to 9 select tariff indices 0 to 8. SetTariff ignores an index with
				// no colour, such as 8 with the eight-colour palette.
				case Keys.NumPad1:
				case Keys.D1:
					SetTariff(0);
					break;
				case Keys.NumPad2:
				case Keys.D2:
					SetTariff(1);
					break;
				case Keys.NumPad3:
				case Keys.D3:
					SetTariff(2);
					break;
				case Keys.NumPad4:
				case Keys.D4:
					SetTariff(3);
					break;
				case Keys.NumPad5:
				case Keys.D5:
					SetTariff(4);
					break;
				case Keys.NumPad6:
				case Keys.D6:
					SetTariff(5);
					break;
				case Keys.NumPad7:
				case Keys.D7:
					SetTariff(6);
					break;
				case Keys.NumPad8:
				case Keys.D8:
					SetTariff(7);
					break;
				case Keys.NumPad9:
				case Keys.D9:
					SetTariff(8);
					break;
			}
		}

		private void TariffControll_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Releasing Shift commits the keyboard range; this selects it because the Shift press
			// had cleared all selections.
			if (e.KeyCode == Keys.ShiftKey && selFrom >= 0 && selTo >= 0)
			{
				InvertSelect(selFrom, selTo);
				selFrom = selTo = -1;
			}
		}

		private void Selecting()
		{
			if ((ModifierKeys & Keys.Shift) != 0)
				selTo = _SelectedIndex;
			Invalidate();
		}

		private void SetTariff(int index)
		{
			if (TariffsColors != null && index >= 0 && index < TariffsColors.Length)
			{
				SetSelectionColor(TariffsColors[index]);
			}
		}
		#endregion

		#region SetTariffs
		/// <summary>
		/// Copies at most 1440 entries. Cells beyond a shorter array, and entries whose index has
		/// no palette colour, keep their current colour.
		/// </summary>
		public void SetTariffs(byte[] tarifs)
		{
			if (tarifs == null || TariffsColors == null)
				return;
			int tarifsLength = tarifs.Length;
			if (tarifsLength > ColorTable.Length)
				tarifsLength = ColorTable.Length;
			int colorsCount = TariffsColors.Length;
			for (int i = 0; i < tarifsLength; i++)
			{
				int index = (int)tarifs[i];
				if (index < colorsCount)
				{
					ColorTable[i] = TariffsColors[index];
				}
			}
		}
		#endregion

		#region GetTariffs
		/// <summary>
		/// Cells whose colour is not in the palette are reported as unknownTarif. Dictionary.Add
		/// throws if the palette contains the same colour twice.
		/// </summary>
		public byte[] GetTariffs(byte unknownTarif)
		{
			if (TariffsColors == null)
				return null;
			int tableLen = ColorTable.Length;
			byte[] result = new byte[tableLen];
			int colorsCount = TariffsColors.Length;
			Dictionary<Color, byte> colorToIndex = new Dictionary<Color, byte>();
			for (byte i = 0; i < colorsCount; i++)
				colorToIndex.Add(TariffsColors[i], i);
			for (int i = 0; i < tableLen; i++)
			{
				byte index;
				result[i] = colorToIndex.TryGetValue(ColorTable[i], out index) ? index : unknownTarif;
			}
			return result;
		}
		#endregion
	}
}
