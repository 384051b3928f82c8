/*
 * Runs an unattended demonstration of the main window by gliding the real mouse cursor and sending
 * button presses through user32 mouse_event, all on a BackgroundWorker thread. RunDemo starts the
 * worker, which repeats DemoLoop, and DemoLoopReport when asked, until an exception ends it. Each
 * scripted step finds a toolbar link, grid cell, tree or dock panel, gets its screen position by
 * marshalling to the UI thread with Invoke, moves the cursor there and clicks. The nX/nY target
 * set by MoveCursorTo is reused by the button methods, so a move must come before the clicks that
 * depend on it. Fixed sleeps give the UI time to react.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ENVIS.Facade;
using QUADETOR.GUILib.TT.Reports;


namespace ENVIS.App {
	public class DemoMode {

		/// <summary>
		/// On its first Draw, captures the 21x21 screen square centred on (X,Y). Every Draw paints
		/// that capture back onto the desktop and draws up to two blue circles of growing radius,
		/// so pos advances by 2 per call, or by 1 once it passes 10.
		/// </summary>
		public class HighlightInfo {
			public int X;
			public int Y;
			public int pos;
			public Image img;
			public HighlightInfo(int X, int Y) {
				this.X = X;
				this.Y = Y;
				pos = 0;
			}
			public void Draw() {
				// Capturing only at pos 0 means later calls repaint the pixels taken before any
				// circle was drawn, not pixels that already hold an earlier ring.
				if (pos == 0) {
					img = new Bitmap(21, 21);
					using (Graphics gr = Graphics.FromImage(img)) {
						gr.CopyFromScreen(X - 10, Y - 10, 0, 0, new Size(21, 21));
					}
				}
				Graphics g = Graphics.FromHwnd(IntPtr.Zero);
				// Opacity fades as the radius grows: pos 0 gives alpha 255, pos 4 gives
				// 255-102=153, and pos 10 gives 0.
				Pen p = new Pen(Color.FromArgb(255 - (int)(pos * 25.5), Color.Blue), 2);
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				g.DrawImage(img, X - 10, Y - 10);
				g.DrawEllipse(p, X - pos, Y - pos, pos * 2, pos * 2);
				pos++;
				if (pos <= 10) {
					p = new Pen(Color.FromArgb(255 - (int)(pos * 25.5), Color.Blue), 2);
					g.DrawEllipse(p, X - pos, Y - pos, pos * 2, pos * 2);
					pos++;
				}
			}
		}
		/// <summary>
		/// MouseDown and MouseUp use these same flag values, partly as literals.
		/// </summary>
		private const int MOUSEEVENTF_LEFTDOWN = 0x02;
		private const int MOUSEEVENTF_LEFTUP = 0x04;
		private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
		private const int MOUSEEVENTF_RIGHTUP = 0x10;
		public MainForm mf;
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern void mouse_event(long dwFlags, long dx, long dy, long cButtons, long dwExtraInfo);

		public List<HighlightInfo> HLList = new List<HighlightInfo>();

		/// <summary>
		/// The demo reacts to keys only when they reach the main form's KeyDown event.
		/// </summary>
		public DemoMode(MainForm form) {
			mf = form;
			mf.KeyDown += new KeyEventHandler(mf_KeyDown);
		}

		/// <summary>
		/// Escape only requests cancellation. The run actually stops when MoveCursorTo next sees
		/// CancellationPending and throws, and bw_DoWork swallows that exception. Pause toggles
		/// Suspend/Resume on the worker thread recorded in bw_DoWork. BWthread is null before the
		/// first run and after a run ends, so Pause does nothing then.
		/// </summary>
		void mf_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Escape && bw != null) {
				bw.CancelAsync();
				return;
			}
			if (e.KeyCode == Keys.Pause && BWthread != null) {
				if ((BWthread.ThreadState & System.Threading.ThreadState.Suspended) == System.Threading.ThreadState.Suspended) {
					BWthread.Resume();
				} else {
					BWthread.Suspend();
				}
				return;
			}
		}

		/// <summary>
		/// Shared between MoveCursorTo, Move and the button methods. nX/nY keep the last target
		/// after the move ends and are passed to mouse_event.
		/// </summary>
		bool isMoving;
		int nX, nY;
		public void MoveCursorTo(int x, int y) {
			MoveCursorTo(x, y, 10);
		}
		/// <summary>
		/// Blocks until Move reaches the target, sleeping `sleep` ms before each step of at most 10
		/// px. Example: a target 200 px to the right takes 20 steps, 19 of 10 px and a final snap
		/// at 10 px left, so about 200 ms with the default sleep.
		/// </summary>
		public void MoveCursorTo(int x, int y, int sleep) {
			isMoving = true;
			nX = x;
			nY = y;
			while(isMoving) {
				Thread.Sleep(sleep);
				if (bw != null && bw.CancellationPending) {
					throw new Exception("User Cancel");
				}
				Move();
			}
		}
		/// <summary>
		/// The 200 ms pause lets the control under the cursor settle before the click.
		/// </summary>
		public void MoveAndClick(int x, int y) {
			MoveCursorTo(x, y);
			Thread.Sleep(200);
			MouseClick(MouseButtons.Left);

		}
		/// <summary>
		/// Does one step of the glide. The dominant axis moves 10 px and the other moves in
		/// proportion, truncated to an integer. Example: dX=50, dY=20 moves X by 10 and Y by
		/// (int)(200/50)=4. When the dominant distance is 10 or less, the cursor snaps to the
		/// target, which also absorbs any truncation lag. The step starts from the live
		/// Cursor.Position, so a cursor moved by hand changes the path.
		/// </summary>
		private void Move() {
			if (!isMoving) {
				return;
			}
			Point p = Cursor.Position;
			int dX = nX - p.X;
			int dY = nY - p.Y;
			// The four quadrant branches negate negative deltas so each branch compares
			// magnitudes. When dX equals dY, the Y-dominant branch is taken, so a zero distance
			// snaps and finishes in one step.
			if (dX >= 0) {
				if (dY >= 0) {
					if (dX > dY) {
						if (dX > 10) {
							p.X += 10; p.Y += (int)((dY * 10f) / dX);
						} else {
							p.X = nX; p.Y = nY; isMoving = false;
						}
					} else {
						if (dY > 10) {
							p.Y += 10; p.X += (int)((dX * 10f) / dY);
						} else {
							p.X = nX; p.Y = nY; isMoving = false;
						}
					}
				} else {
					dY = -dY;
					if (dX > dY) {
						if (dX > 10) {
							p.X += 10; p.Y -= (int)((dY * 10f) / dX);
						} else {
							p.X = nX; p.Y = nY; isMoving = false;
						}
					} else {
						if (dY > 10) {
							p.Y -= 10; p.X += (int)((dX * 10f) / dY);
						} else {
							p.X = nX; p.Y = nY; isMoving = false;
						}
					}
				}
			} else {
				dX = -dX;
				if (dY >= 0) {
					if (dX > dY) {
						if (dX > 10) {
							p.X -= 10; p.Y += (int)((dY * 10f) / dX);
						} else {
							p.X = nX; p.Y = nY; isMoving = false;
						}
					} else {
						if (dY > 10) {
							p.Y += 10; p.X -= (int)((dX * 10f) / dY);
						} else {
							p.X = nX; p.Y = nY; isMoving = false;
						}
					}
				} else {
					dY = -dY;
					if (dX > dY) {
						if (dX > 10) {
							p.X -= 10; p.Y -= (int)((dY * 10f) / dX);
						} else {
							p.X = nX; p.Y = nY; isMoving = false;
						}
					} else {
						if (dY > 10) {
							p.Y -= 10; p.X -= (int)((dX * 10f) / dY);
						} else {
							p.X = nX; p.Y = nY; isMoving = false;
						}
					}
				}
			}
			// CursorMoved fires only on the step that reaches the target.
			Cursor.Position = p;
			if (!isMoving) {
				OnCursorMoved(new EventArgs());
			}
		}
		/// <summary>
		/// Two left clicks, each down and up followed by a 30 ms sleep.
		/// </summary>
		public void DoubleClick() {
			MouseClick(MouseButtons.Left);
			MouseClick(MouseButtons.Left);		
		}

		public void MouseClick(MouseButtons button) {
			MouseDown(button);
			MouseUp(button);
		}
		/// <summary>
		/// Any button other than Left or Right leaves the flags at 0.
		/// </summary>
		public void MouseDown(MouseButtons button) {
			int button_state = 0;
			switch (button) {
				case MouseButtons.Left:
					button_state = 0x02;
					break;
				case MouseButtons.Right:
					button_state = 8;
					break;
			}
			mouse_event(button_state, nX, nY, 0, 0);
			Thread.Sleep(30);
		}
		public void MouseUp(MouseButtons button) {
			int button_state = 0;
			switch (button) {
				case MouseButtons.Left:
					button_state = 4;
					break;
				case MouseButtons.Right:
					button_state = MOUSEEVENTF_RIGHTUP;
					break;
			}
			mouse_event(button_state, nX, nY, 0, 0);
			Thread.Sleep(30);
		}
		public void MouseClick() {
			MouseClick(MouseButtons.Left);
		}
		public void MouseDown() {
			MouseDown(MouseButtons.Left);
		}
		public void MouseUp() {
			MouseUp(MouseButtons.Left);
		}

		/// <summary>
		/// Backing delegate for CursorMoved. The accessors are Synchronized, so adding and removing
		/// handlers lock on this instance.
		/// </summary>
		EventHandler<EventArgs> cb;
		public event EventHandler<EventArgs> CursorMoved {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { cb += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { cb -= value; }
		}
		/// <summary>
		/// Runs handlers on whichever thread called MoveCursorTo, which is the worker thread during
		/// the demo.
		/// </summary>
		protected virtual void OnCursorMoved(EventArgs e) {
			if (cb != null) {
				cb(this, e);
			}
		}

		BackgroundWorker bw;
		Thread BWthread;
		/// <summary>
		/// Each call creates a new worker and replaces bw. The Report flag travels as the worker
		/// argument.
		/// </summary>
		public void RunDemo(bool Report) {
			bw = new BackgroundWorker();
			bw.DoWork += new DoWorkEventHandler(bw_DoWork);
			bw.WorkerSupportsCancellation = true;
			bw.RunWorkerAsync(Report);
		}
		/// <summary>
		/// The endless loop exits only through an exception. Any exception, including the user
		/// cancel thrown by MoveCursorTo, is caught here, and then BWthread is cleared.
		/// </summary>
		void bw_DoWork(object sender, DoWorkEventArgs e) {
			bool Report = (bool)e.Argument;
			BWthread = Thread.CurrentThread;
			try {
				while (true) {
					DemoLoop();
					if (Report) {
						DemoLoopReport();
					}
				}
			} catch (System.Exception) {
			}
			BWthread = null;
		}

		/// <summary>
		/// Plays fixed sections in order: analytics from the channel tree, PQ oscillograms, PQ trip
		/// trend, then histogram, flicker and PQ week. Most sections are skipped when ClickBarItem
		/// reports its toolbar link missing or disabled. The first check returns early and skips
		/// every section.
		/// </summary>
		void DemoLoop() {
			// <Analitics>
			if (!ClickBarItem("barBTree", "Toolbar")) {
				return;
			}
			Control c;
			Point p;
			DockPanel dp;
			// GetControl searches the whole panel tree by name.
			c = GetControl(mf.panelTree, "ValuesList");
			TreeList tree = c as TreeList;
			CollaseTree(tree);
			if (tree.Width > 100 && tree.Height > 150) {// указывает имя созданного канала на дереве
				TreeListNode node = tree.FindNodeByFieldValue("Text", "U");
				if (node == null) {// если нет каналов не выполняем
					return;
				}
				// Every click below is a fixed offset from a point 10 px inside the tree's
				// top-left corner, so the script depends on the tree's node layout and row
				// spacing.
				p = GetPointToScreen(tree, new Point(10, 10));
				MoveAndClick(p.X, p.Y);
				MoveAndClick(p.X + 40 - 22, p.Y + 20);
				MoveAndClick(p.X + 58 - 22, p.Y + 37);
				MoveAndClick(p.X + 93 - 22, p.Y + 55);
				MoveAndClick(p.X + 93 - 22, p.Y + 74);
				MoveAndClick(p.X + 93 - 22, p.Y + 92);
				MoveCursorTo(p.X + 111 - 22, p.Y + 92);
				DoubleClick();
				// Waits 8 s for the view opened by the double click.
				Thread.Sleep(8000);
				// окно со спектральными составляющими
				MoveAndClick(p.X + 40 - 22, p.Y + 20);
				MoveAndClick(p.X + 40 - 22, p.Y + 38);
				MoveAndClick(p.X + 58 - 22, p.Y + 57);
				MoveAndClick(p.X + 93 - 22, p.Y + 74);
				MoveAndClick(p.X + 93 - 22, p.Y + 91);
				MoveAndClick(p.X + 93 - 22, p.Y + 110);
				MoveCursorTo(p.X + 111 - 22, p.Y + 110);
				// The button is held while the cursor moves into the newest graph panel and
				// released there, making this a drag and drop.
				MouseDown();
				// The last panel of dockManagerGraph is taken to be the one just created.
				dp = mf.dockManagerGraph.Panels[mf.dockManagerGraph.Panels.Count - 1];
				if (dp.Width > 300 && dp.Height > 100) {
					p = GetPointToScreen(dp.Controls[0], new Point(0, 0));
					MoveCursorTo(p.X + 40, p.Y + dp.Height / 2);
					MouseUp();
					Thread.Sleep(1600);
					if (ClickBarItem("barBCursorValue", "Toolbar")) {
						MoveCursorTo(p.X + 110, p.Y + dp.Height / 2);
						DoubleClick();
						Thread.Sleep(80);
						MouseDown();
						// The 100 ms step makes this drag visibly slower than a normal move.
						MoveCursorTo(p.X + dp.Width / 2 - 10, p.Y + dp.Height / 2, 100);
						MouseUp();
					}
					if (ClickBarItem("barBCursorGraph", "Toolbar")) {
						MoveCursorTo(p.X + 180, p.Y + dp.Height / 4);
						DoubleClick();
						Thread.Sleep(80);
						MouseDown();
						MoveCursorTo(p.X + dp.Width - 180, p.Y + dp.Height / 4, 200);
						MouseUp();
					}
					Thread.Sleep(1500);
					// The same point, 10 px left of the panel's right edge and 10 px above its
					// content, is clicked to close the report panel in DemoLoopReport.
					MoveCursorTo(p.X + dp.Width - 10, p.Y - 10);
					Thread.Sleep(30);
					MouseClick();
					Thread.Sleep(100);
				}
			}
			// </Analitics>

			// <PQOscilosgram>
			if (ClickBarItem("barBPQOscilogram", "Toolbar PQ")) {
				GridControl gc = GetControl(mf.panelPQWave, "gridControl1") as GridControl;
				BandedGridView gv = gc.MainView as BandedGridView;
				Rectangle r = Rectangle.Empty;
				// Visits at most 10 rows. An empty rectangle from GetCellBounds ends the walk at
				// the first row without cell info.
				for (int i = 0; i < 10; i++) {// прокручиваем все найденные сверху
					r = GetCellBounds(gv, i, 0);
					if (r == Rectangle.Empty) {
						break;
					}
					p = GetPointToScreen(gc, new Point(r.Left + r.Width / 2, r.Top + r.Height / 2));
					MoveAndClick(p.X, p.Y);
					Thread.Sleep(800);
					// Only the first row gets the oscillogram gestures; later rows are just
					// clicked.
					if (i == 0) {
						// действия с осциллограммами
						QUADETOR.GUILib.GrafWave gw = GetControl(mf.panelPQWave, "grafWave1") as QUADETOR.GUILib.GrafWave;
						if (gw.Width > 170 && gw.Height > 100) {
							p = GetPointToScreen(gw, new Point(gw.Left, gw.Top));
							MoveCursorTo(p.X + 80, p.Y + gw.Height / 4);
							DoubleClick();
							Thread.Sleep(40);
							MouseDown();
							MoveCursorTo(p.X + gw.Width / 2 - 5, p.Y + gw.Height / 4, 100);
							MouseUp();
							// A right click, a 1.4 s pause and a left click further along pick an
							// entry from the context menu.
							MouseClick(MouseButtons.Right);
							Thread.Sleep(100);
							MoveCursorTo(p.X + gw.Width / 2 + 5, p.Y + gw.Height / 4 + 10);
							Thread.Sleep(1400);
							MouseClick();
							MoveCursorTo(p.X + gw.Width / 2 + 10, p.Y + gw.Height / 3);
							DoubleClick();
							MouseDown();
							MoveCursorTo(p.X + gw.Width - 70, p.Y + gw.Height / 3, 100);
							MouseUp();
							Thread.Sleep(1500);
							DoubleClick();
						}
					}
				}
			}
			// </PQOscilosgram>

			// <PQTripTrend>
			if (ClickBarItem("barBPQTrend", "Toolbar PQ")) {
				GridControl gc = GetControl(mf.panelPQEventTrend, "gridControl1") as GridControl;
				BandedGridView gv = gc.MainView as BandedGridView;
				Rectangle r = Rectangle.Empty;
				for (int i = 0; i < 10; i++) {// прокручиваем все, которые найдем
					r = GetCellBounds(gv, i, 0);
					if (r == Rectangle.Empty) {
						break;
					}
					p = GetPointToScreen(gc, new Point(r.Left + r.Width / 2, r.Top + r.Height / 2));
					MoveAndClick(p.X, p.Y);
					Thread.Sleep(800);
				}
			}
			// </PQTripTrend>

			if (tree.Width > 100 && tree.Height > 240) {// указывает имя созданного канала на дереве
				// если есть что выбирать
				if (ClickBarItem("barBTree", "Toolbar")) {
					// <Histogram>
					p = GetPointToScreen(tree, new Point(10, 10));
					MoveAndClick(p.X + 93 - 22, p.Y + 74);
					MoveAndClick(p.X + 93 - 22, p.Y + 91);
					MoveAndClick(p.X + 93 - 22, p.Y + 110);
					MoveCursorTo(p.X + 111 - 22, p.Y + 110);
					MouseClick(MouseButtons.Right);
					Thread.Sleep(100);
					MoveCursorTo(p.X + 131 - 22, p.Y + 230);
					Thread.Sleep(1400);
					MouseClick();
					Form f = null;
					// Polls Application.OpenForms by form name up to 20 times, 100 ms apart, so
					// for about 2 s.
					for (int i = 0; i < 20; i++) {
						Thread.Sleep(100);
						f = Application.OpenForms["HistogramSettingForm"];
						if (f != null) {
							break;
						}
					}
					Thread.Sleep(1800);
					if (f != null) {
						// Clicks 50 px left of and 25 px above the dialog's bottom-right corner.
						MoveAndClick(f.Right - 50, f.Bottom - 25);
						Thread.Sleep(8000);
						if (mf.dockManagerGraph.Panels.Count > 0) {
							dp = mf.dockManagerGraph.Panels[mf.dockManagerGraph.Panels.Count - 1];
							p = GetPointToScreen(dp.Controls[0], new Point(0, 0));
							MoveAndClick(p.X + dp.Width - 10, p.Y - 10);
							Thread.Sleep(1500);
							MoveAndClick(p.X + dp.Width - 10, p.Y - 10);
							Thread.Sleep(1500);
							MoveAndClick(p.X + dp.Width - 10, p.Y - 10);
						}
					}
					// </Histogram>

					// <Flick>
					p = GetPointToScreen(tree, new Point(10, 10));
					MoveCursorTo(p.X + 40, p.Y);
					MouseClick(MouseButtons.Right);
					Thread.Sleep(100);
					MoveCursorTo(p.X + 80, p.Y + 140);
					Thread.Sleep(1400);
					MouseClick();
					f = null;
					for (int i = 0; i < 20; i++) {
						Thread.Sleep(100);
						f = Application.OpenForms["SettingForm"];
						if (f != null) {
							break;
						}
					}
					Thread.Sleep(1800);
					if (f != null) {
						MoveAndClick(f.Right - 50, f.Bottom - 25);
						Thread.Sleep(10000);
						if (mf.dockManagerGraph.Panels.Count > 0) {
							dp = mf.dockManagerGraph.Panels[mf.dockManagerGraph.Panels.Count - 1];
							p = GetPointToScreen(dp.Controls[0], new Point(0, 0));
							MoveAndClick(p.X + dp.Width - 10, p.Y - 10);
							Thread.Sleep(2000);
							MoveAndClick(p.X + dp.Width - 10, p.Y - 10);
						}
					}
					// </Flick>

					// <PQweek>
					p = GetPointToScreen(tree, new Point(10, 10));
					MoveCursorTo(p.X + 80, p.Y);
					MouseClick(MouseButtons.Right);
					Thread.Sleep(100);
					MoveCursorTo(p.X + 100, p.Y + 80);
					Thread.Sleep(1000);
					MouseClick();
					Thread.Sleep(2000);
					GridControl gc = null;
					// Waits up to 200 x 100 ms = 20 s for the week panel to show its grid enabled
					// with SetupPanel hidden. gc can be found but still disabled when the wait
					// runs out, which is why it is checked again below.
					for (int i = 0; i < 200; i++) {
						Thread.Sleep(100);
						if (mf.panelPQweek.Visible) {
							c = GetControl(mf.panelPQweek, "SetupPanel");
							if (c != null) {
								if (!c.Visible) {
									gc = GetControl(mf.panelPQweek, "gridPQweek") as GridControl;
									if (gc != null) {
										if (gc.Enabled) {
											break;
										}
									}
								}
							}
						}
					}
					Thread.Sleep(500);
					if (gc != null) {
						if (gc.Enabled) {
							AdvBandedGridView gv = gc.MainView as AdvBandedGridView;
							Rectangle r = Rectangle.Empty;
							for (int i = 0; i < 10; i++) {// прокручиваем все, которые найдем
								r = GetCellBounds(gv, i, 0);
								if (r == Rectangle.Empty) {
									break;
								}
								p = GetPointToScreen(gc, new Point(r.Left + r.Width / 2, r.Top + r.Height / 2));
								MoveAndClick(p.X, p.Y);
								Thread.Sleep(800);
							}
						}
					}
					// </PQweek>
				}
			}
		}

		/// <summary>
		/// Opens the summary report and waits up to 5 s for MainInputForm, then confirms it. Next
		/// it waits up to 2 min for a ReportPanel with a bar manager inside the newest dock panel,
		/// zooms to page, and presses item 25 every 2 s until that item is missing or disabled or
		/// 50 presses are done. Finally it closes the panel.
		/// </summary>
		private void DemoLoopReport() {
			if (!ClickBarItem("bbSummaryReport", "Toolbar Reports")) {
				return;
			}
			Form f = null;
			for (int i = 0; i < 50; i++) {
				Thread.Sleep(100);
				f = Application.OpenForms["MainInputForm"];
				if (f != null) {
					break;
				}
			}
			// ждем выбора интервала отчета
			Thread.Sleep(3500);
			if (f == null) {
				return;
			}
			MoveAndClick(f.Right - 50, f.Bottom - 25);
			Thread.Sleep(500);
			DockPanel dp = null;
			ReportPanel rp = null;
			// Ждем открытия панели отчета
			for (int i = 0; i < 1200; i++) {// 2 мин ждем
				Thread.Sleep(100);
				// The panel is nested two levels down: the dock panel's first control, then that
				// control's first child.
				if (mf.dockManagerGraph.Panels.Count >= 1) {
					dp = mf.dockManagerGraph.Panels[mf.dockManagerGraph.Panels.Count - 1];
					if (dp != null && dp.Controls.Count > 0 && dp.Controls[0].Controls.Count > 0) {
						rp = dp.Controls[0].Controls[0] as ReportPanel;
						if (rp != null && rp.barManager != null) {
							break;
						}
					}
				}
			}
			if (rp == null || rp.barManager == null) {
				return;
			}
			// Zooming and every other UI call on report controls go through Invoke, because this
			// runs on the worker thread.
			ZoomToPage(rp);
			for (int i = 0; i < 50; i++) {
				Thread.Sleep(2000);
				if (!ClickBarItem(rp.barManager, 25, "Toolbar")) {
					break;
				}
			}
			// ждем создания листов отчета
			// закрываем панель отчета	
			Thread.Sleep(2000);
			Point p = GetPointToScreen(dp.Controls[0], new Point(0, 0));
			MoveAndClick(p.X + dp.Width - 10, p.Y - 10);
			Thread.Sleep(400);
		}
		void ZoomToPage(ReportPanel rp) {
			rp.Invoke(new SimpleDelegate(() => {
				rp.ZoomToPage();
			}));
		}
		/// <summary>
		/// Returns Rectangle.Empty when the view has no view info or no cell info at that row and
		/// column. Callers use that as the end of the rows.
		/// </summary>
		Rectangle GetCellBounds(BandedGridView gv, int row, int column) {
			GridViewInfo gvi = (GridViewInfo)gv.GetViewInfo();
			if (gvi == null) {
				return Rectangle.Empty;
			}
			GridCellInfo ci = gvi.GetGridCellInfo(row, column);
			if (ci == null) {
				return Rectangle.Empty;
			}
			return ci.Bounds;
		}
		Control GetChildAtPoint(Point p) {
			Control c = null;
			// Invoke blocks until the UI thread has run the lambda, so c is assigned before it is
			// returned.
			mf.Invoke(new SimpleDelegate(() => {
				c = mf.GetChildAtPoint(p);
			}));
			return c;
		}

		Point GetPointToScreen(Control c, Point point) {
			Point p = Point.Empty;
			// Invoke waits for the UI thread, so p holds the converted point before it is
			// returned.
			c.Invoke(new SimpleDelegate(() => {
				p = c.PointToScreen(point);
			}));
			return p;
		}

		void CollaseTree(TreeList tree) {
			tree.Invoke(new SimpleDelegate(() => {
				tree.CollapseAll();
			}));
		}
		/// <summary>
		/// Depth first: at each level the direct children are checked by name before the search
		/// goes into each child in order. The first match wins, and null means no match anywhere.
		/// </summary>
		Control GetControl(Control parent, string Name) {
			Control c = parent.Controls[Name];
			if (c != null) {
				return c;
			}
			foreach (Control control in parent.Controls) {
				c = GetControl(control, Name);
				if (c != null) {
					return c;
				}
			}
			return null;
		}
		/// <summary>
		/// Uses the main form's bar manager.
		/// </summary>
		bool ClickBarItem(string name, string barName) {
			return ClickBarItem(mf.barManager1, name, barName);
		}
		/// <summary>
		/// Returns false, without moving the cursor, when the bar is missing, no link's item has
		/// that name, or the link is disabled. Otherwise it glides to 10 px inside the link's
		/// bounds with 8 ms steps and clicks. True means a click was sent, not that the command
		/// ran.
		/// </summary>
		bool ClickBarItem(BarManager barManager, string name, string barName) {
			Bar b = barManager.Bars[barName];
			if (b == null) {
				return false;
			}
			BarItemLink bil = null;
			foreach (BarItemLink l in b.ItemLinks) {
				if (l.Item.Name == name) {
					bil = l; break;
				}
			}
			if (bil == null) {
				return false;
			}
			if (!bil.Enabled) {
				return false;
			}
			Point P = Point.Empty;
			mf.Invoke(new SimpleDelegate(() => {
				 P = bil.LinkPointToScreen(new Point(bil.Bounds.Left + 10, bil.Bounds.Top + 10));
			}));
			MoveCursorTo(P.X, P.Y, 8);
			if (bil.Item is BarButtonItem) {
				BarButtonItem bi = bil.Item as BarButtonItem;
				if (bi.Down) {// если нажата, сначала сбрасываем (один клик для отжатия), а потим нажимаем (второй клик для нажания)
					MouseClick();
					Thread.Sleep(100);
				}
				MouseClick();
			} else {
				MouseClick();
			}
			Thread.Sleep(300);
			return true;
		}
		/// <summary>
		/// Same as the name-based overload but matches on ItemId, and it does no double click for
		/// buttons that are already down.
		/// </summary>
		bool ClickBarItem(BarManager barManager, int Id, string barName) {
			Bar b = barManager.Bars[barName];
			if (b == null) {
				return false;
			}
			BarItemLink bil = null;
			foreach (BarItemLink l in b.ItemLinks) {
				if (l.ItemId == Id) {
					bil = l; break;
				}
			}
			if (bil == null) {
				return false;
			}
			if (!bil.Enabled) {
				return false;
			}
			Point P = Point.Empty;
			mf.Invoke(new SimpleDelegate(() => {
				P = bil.LinkPointToScreen(new Point(bil.Bounds.Left + 10, bil.Bounds.Top + 10));
			}));
			MoveCursorTo(P.X, P.Y, 8);
			MouseClick();
			Thread.Sleep(300);
			return true;
		}
	}
}
