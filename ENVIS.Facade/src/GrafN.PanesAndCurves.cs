/*
 * Loads curve data on a background worker and builds the stacked ZedGraph panes, Y axes and curves
 * that show it. bw_DoWork groups record curves by record and collection number, removes curves
 * whose data is purged, loads each group through NactiBody, then calls JALTAROReload and updates
 * the IO axis. Graf_Pridat_radu adds one curve. It skips duplicates, picks a pane and Y axis from
 * whichever pane-separation button is down, and may add an axis or a pane through AddPane. It then
 * creates a line, bar or log curve styled by archive type and unit. Every lookup here depends on
 * the CurveData stored in CurveItem.Tag.
 */
using System.Collections.Generic;
using ZedGraph;
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Linq;
using ENVIS.Model;
using Resources;
using QUADETOR.GUILib;
using QUADETOR.GUILib.Resources;
using QUADETOR.Structures;
using QUADETOR.Types;
using System.Drawing.Drawing2D;

namespace ENVIS.Facade {
   public partial class GrafN : DevExpress.XtraEditors.XtraUserControl {

      private void bw_DoWork( object sender, System.ComponentModel.DoWorkEventArgs e ) {
         IDisposable session = null;
         try {
            // Any argument that is not a bool, including null, counts as true, so all curves are
            // refreshed by default.
            bool refreshAllCurves = e.Argument is bool ? ( bool ) e.Argument : true;
            // A session already held in the field is reused. Otherwise a new session is opened
            // when createThread is set, else the shared default session is used.
            session = this.session == null ? ( createThread ? DS.NewSession() : DS.DefaultSession ) : this.session;
            List<List<CurveItem>> curves = GetCurvesGroups();
            // Purged curves are removed from the graph and from their groups before loading, so
            // NactiBody only receives live curves. A group whose curves were all purged stays in
            // the list as an empty group.
            RemovePurgedCurves( ref curves );
            for ( int i = 0; i < curves.Count; i++ ) {
               // One call per record/collection group, so all curves of one record are read
               // together in one request.
               NactiBody( curves[ i ].ToArray(), session, refreshAllCurves );
            }
            // Once the panel is disposed, the reload and axis update are skipped.
            if ( !panel.IsDisposed ) {
               JALTAROReload( session, refreshAllCurves );
               YAxis axIO = ZedGraf.GraphPane.YAxisList[ "[IO]" ];
               if ( axIO != null ) {
                  // The IO axis tick range follows the number of IO entries; for example four
                  // entries in curveDataIO give a highest major tick of 3.
                  axIO.MajorTic.MaxTickValue = curveDataIO.Count - 1;
               }
            }
         }
         catch ( OutOfMemoryException oex ) {
            AdvancedMessageBox.Show( GlobalTR.OutOfMemory, GlobalTR.CanTReadAllCurvesData, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1 );
            log.Error( "Out of memory while read curves", oex );
            log.Debug( oex.Message, oex );
            // On out of memory the message box is shown and loading stops, so JALTAROReload and the
            // IO axis update are skipped.
            return;
         }
         catch ( NullReferenceException ex ) {
            // Null references are only logged at debug level and swallowed; the finally block
            // still runs.
            log.Debug( "NullReference exception in Graph/BackgroundWorker", ex );
         }
         catch ( Exception ex ) {
            log.Error( "Unsupported exception in Graph/BackgroundWorker", ex );
            log.Debug( ex.Message, ex );
         }
         finally {
            // Only a session opened by this method through DS.NewSession is disposed. The field
            // session and the default session stay open.
            if ( createThread && this.session == null && session != null ) {
               session.Dispose();
            }
         }
      }

      /// <summary>
      /// Scans every group in place and removes purged curves from both the graph and the group.
      /// The graph removal is called with false as its second argument.
      /// </summary>
      private void RemovePurgedCurves( ref List<List<CurveItem>> list ) {
         for ( int i = 0; i < list.Count; i++ ) {
            if ( list[ i ] != null ) {
               for ( int j = 0; j < list[ i ].Count; j++ ) {
                  if ( list[ i ][ j ] != null && isPurgedCurveData( list[ i ][ j ].Tag as CurveData ) ) {
                     RemoveCurve( list[ i ][ j ], false );
                     // After RemoveAt the next curve shifts into slot j, and j-- makes the loop
                     // test that slot again. For example, in [a, p, b] with p purged at j = 1, b
                     // moves to 1 and is checked next.
                     list[ i ].RemoveAt( j );
                     j--;
                  }
               }
            }
         }
      }

      /// <summary>
      /// A curve with no CurveData tag is treated as purged, so RemovePurgedCurves drops such
      /// curves too. Otherwise the data is purged when either the CurveData itself or its record
      /// name is purged.
      /// </summary>
      private bool isPurgedCurveData( CurveData cd ) {
         if ( cd == null ) {
            return true;
         }
         if ( ModelFunc.IsPurged( cd ) ) {
            return true;
         }
         if ( ModelFunc.IsPurged( cd.measName ) ) {
            return true;
         }
         return false;
      }

      /// <summary>
      /// Builds groups of curves drawn in Record view, keyed by collection number and record name.
      /// Groups keep the order in which their first curve appears across panes. Each new curve is
      /// compared only with the first curve of each group, found by a linear search.
      /// </summary>
      private List<List<CurveItem>> GetCurvesGroups() {
         List<List<CurveItem>> res = new List<List<CurveItem>>();
         foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
            foreach ( CurveItem ci in gp.CurveList ) {
               CurveData curveDataOterC = ( CurveData ) ci.Tag;
               if ( curveDataOterC != null && curveDataOterC.ViewType == ModelArchStaticsViewType.Record ) {
                  int counter = res.Count;
                  int i = 0;
                  for ( ; i < counter; i++ ) {
                     CurveData contr = ( CurveData ) res[ i ][ 0 ].Tag;
                     if ( curveDataOterC.collectionNum == contr.collectionNum &&
                       curveDataOterC.measName == contr.measName ) {
                        break;
                     }
                  }
                  // The search ran to the end without a match, so this curve starts a new group;
                  // otherwise it joins group i.
                  if ( i == counter ) {
                     res.Add( new List<CurveItem> { ci } );
                  } else {
                     res[ i ].Add( ci );
                  }
               }
            }
         }
         return res;
      }
      /// <summary>
      /// Vrací seznam nazvů záznamů se kterými se pracuje v ploše
      /// </summary>
      /// <returns></returns>
      private Dictionary<SmpMeasNameDB, int> GetAllMeasureWithColor() {
         // When one record has several curves, the label color of the first curve found wins.
         Dictionary<SmpMeasNameDB, int> list = new Dictionary<SmpMeasNameDB, int>();
         foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
            foreach ( CurveItem ci in gp.CurveList ) {
               CurveData curveDataOterC = ci.Tag as CurveData;
               if ( curveDataOterC != null && !list.ContainsKey( curveDataOterC.measName ) ) {
                  list.Add( curveDataOterC.measName, curveDataOterC.LabelColorDB );
               }
            }
         }
         return list;
      }
      /// <summary>
      /// Vrací seznam zaznamů použitých v plošě. Seznam je bez opakování
      /// </summary>
      /// <returns></returns>
      public List<SmpMeasNameDB> GetAllRecords() {
         List<SmpMeasNameDB> lisNamesDB = new List<SmpMeasNameDB>();
         foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
            foreach ( CurveItem curve in gp.CurveList ) {
               if ( !( curve.Tag is CurveData ) ) {
                  continue;
               }
               bool getParamPavel = false;
               foreach ( SmpMeasNameDB mesNameDB in lisNamesDB ) {
                  if ( ( curve.Tag as CurveData ).measName == mesNameDB ) {
                     getParamPavel = true;
                     break;
                  }
               }
               if ( !getParamPavel ) {
                  lisNamesDB.Add( ( curve.Tag as CurveData ).measName );
               }
            }
         }
         return lisNamesDB;
      }
      /// <summary>
      /// Returns true as soon as a tagged curve names a different record than the previous tagged
      /// curve. For example, curves of A, A, B return true at B. Untagged curves are skipped, and a
      /// pane with only one record returns false.
      /// </summary>
      public bool IsMoreRecords( GraphPane gp ) {
         SmpMeasNameDB sm2 = null;
         foreach ( CurveItem cis in gp.CurveList ) {
            CurveData cd = cis.Tag as CurveData;
            if ( cd != null ) {
               SmpMeasNameDB sm = cd.measName;
               // sm2 is null only before the first tagged curve, so the first curve only sets the
               // reference.
               if ( sm != sm2 && sm2 != null ) {
                  return true;
               }
               sm2 = sm;
            }
         }
         return false;
      }

      /// <summary>
      /// Gives all curves of one record the same label color and writes it back into
      /// data.LabelColorDB. Graf_Pridat_radu calls this before the new curve gets its tag. The
      /// first curve of a new record therefore gets a new color from Graf.FindNewColor, chosen away
      /// from the colors already in use.
      /// </summary>
      private Color GetColorByMeasure( CurveData data ) {
         if ( data == null ) {
            // Without data the control background color is returned and nothing is stored.
            return this.ZedGraf.cBack;
         }
         Dictionary<SmpMeasNameDB, int> params1 = GetAllMeasureWithColor();
         int color;
         if ( params1.TryGetValue( data.measName, out color ) ) {
            data.LabelColorDB = color;
            return GetLegendColor( color );
         }
         color = Graf.FindNewColor( new List<Color>( params1.Select( x => Color.FromArgb( x.Value ) ).ToArray() ), LabelPalete, 450, 768 ).ToArgb();
         data.LabelColorDB = color;
         return GetLegendColor( color );
      }

      /// <summary>
      /// Appends a pane below the others, styled with the control's foreground and background
      /// colors and a date X axis. Only the bottom pane should show the time scale, so the X scale
      /// and title of the previous last pane are hidden first.
      /// </summary>
      private GraphPane AddPane() {
         GraphPane gp;
         int count = ZedGraf.MasterPane.PaneList.Count;
         bool bounded = false;
         if ( count > 0 ) {
            gp = ZedGraf.MasterPane.PaneList[ count - 1 ];
            gp.XAxis.Scale.IsVisible = false;
            gp.XAxis.Title.IsVisible = false;
            // The new pane copies the bounded-ranges setting of the previous last pane; the first
            // pane gets false.
            bounded = gp.IsBoundedRanges;
         }
         gp = new GraphPane();
         gp.IsFontsScaled = false;
         gp.XAxis.Scale.FontSpec.Size = 12;
         gp.XAxis.MajorGrid.IsVisible = true;
         gp.XAxis.MajorGrid.DashOn = 2;
         gp.XAxis.MajorGrid.DashOff = 2;
         // Margin.All is set and then replaced by a new Margin, so only top = 8 takes effect.
         gp.Margin.All = 0;
         gp.Margin = new Margin() {
            Left = 0,
            Right = 0,
            Top = 8,
            Bottom = 0
         };
         gp.YAxis.MinSpace = 71;
         gp.Y2Axis.MinSpace = 72;
         gp.YAxis.MajorGrid.IsVisible = true;
         gp.Border.IsVisible = false;
         gp.XAxis.Type = AxisType.Date;
         gp.Fill.Color = ZedGraf.cBack;
         gp.Chart.Fill.Color = ZedGraf.cBack;
         gp.Chart.Fill.Type = FillType.Solid;
         gp.Chart.Border.Color = ZedGraf.cFore;
         gp.Title.FontSpec.FontColor = ZedGraf.cFore;
         gp.XAxis.Title.IsVisible = false;
         gp.XAxis.Scale.FontSpec.FontColor = ZedGraf.cFore;
         gp.XAxis.MajorGrid.Color = ZedGraf.cFore;
         gp.XAxis.MajorTic.Color = ZedGraf.cFore;
         gp.XAxis.MinorGrid.Color = ZedGraf.cFore;
         gp.XAxis.MinorTic.Color = ZedGraf.cFore;
         gp.XAxis.Color = ZedGraf.cFore;
         gp.Legend.Position = LegendPos.InsideTopRight;
         gp.Legend.Border.Color = ZedGraf.cFore;
         gp.Legend.Fill.Color = ZedGraf.cBack;
         gp.Legend.Fill.Type = FillType.Solid;
         gp.Legend.FontSpec.FontColor = ZedGraf.cFore;
         // X axis labels are produced by XAxis_ScaleFormatEvent, passed through
         // ZedGraphExtras.Format.
         gp.XAxis.ScaleFormatEvent += ZedGraphExtras.Format(XAxis_ScaleFormatEvent);
         gp.XAxis.Scale.FormatAuto = true;

         gp.IsBoundedRanges = bounded;
         gp.BarSettings.MinBarGap = 0;
         gp.BarSettings.MinClusterGap = 0.12f;
         ZedGraf.MasterPane.Add( gp );

         // Relayout needs a Graphics object, which is disposed right after. SingleColumn stacks
         // all panes vertically.
         using ( Graphics g = CreateGraphics() ) {
            ZedGraf.MasterPane.SetLayout( g, PaneLayout.SingleColumn );
         }
         // After the layout the new pane's rectangle is made 15 units taller.
         gp.Rect = new RectangleF( gp.Rect.X, gp.Rect.Y, gp.Rect.Width, gp.Rect.Height + 15 );
         return gp;
      }

      /// <summary>
      /// Adds the curve for Data and returns it, or returns null when an identical curve already
      /// exists. In that case the existing curve becomes the selection. The curve is created with a
      /// null point list.
      /// </summary>
      private CurveItem Graf_Pridat_radu( CurveData Data, bool setAx, bool selectAxAndCurve ) {
         IPointList point = null;
         //Třída nátů
         ArchDescriptionDB sma = new ArchDescriptionDB( ( byte ) Data.collectionNum, Data.measName.identifyDB );
         // A LOG unit forces velicina to "2", so the duplicate check matches the main log curve.
         // The log loop further down skips index 2 for the same reason.
         if ( Data.jednotka == "LOG" ) {
            Data.velicina = "2";
         }
         foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
            for ( int i = 0; i < gp.CurveList.Count; i++ ) {
               CurveData crvD = ( CurveData ) gp.CurveList[ i ].Tag;
               // A curve counts as a duplicate only when record, quantity, collection number and
               // unit all match.
               if ( crvD != null &&
                  ( crvD.measName == Data.measName
                  && crvD.velicina == Data.velicina
                  && crvD.collectionNum == Data.collectionNum
                  && crvD.jednotka == Data.jednotka ) ) {
                  grdata.selPane = gp;
                  grdata.selCurve = i;
                  grdata.Curve_X_Ax = false;
                  return null;
               }
            }
         }
         // A property returning string marks a log curve and one returning bool an IO curve.
         // Without a property only the "DOWNERROR" quantity is a log curve.
         bool log = false;
         bool io = false;
         if ( Data.prop != null ) {
            Type rt = Data.prop.GetReturnType();
            if ( rt == typeof( string ) ) {
               log = true;
            } else if ( rt == typeof( bool ) ) {
               io = true;
            }
         } else if ( Data.velicina == "DOWNERROR" ) {
            log = true;
         }
         int index = -1;
         GraphPane selGP = ZedGraf.GraphPane;
         // Looks for a Y axis whose Tag equals the name in one pane. On a match it sets the
         // captured selGP and index, which the code after the cs label uses.
         bool FindYaxe( GraphPane gp, string newuserNAme ) {
            YAxisList yaxl = gp.YAxisList;
            int count = yaxl.Count;
            for ( int i = 0; i < count; i++ ) {
               if ( ( string ) yaxl[ i ].Tag == newuserNAme ) {
                  selGP = gp;
                  index = i;
                  return true;
               }
            }
            return false;
         }

         // CBEMA graphs skip axis selection; the curve goes to the main pane's first axis.
         if ( grInfo.GraphType != GrafInfo.GR_TYPE.CBEMA ) {
            // The axis name is the unit, or "LOG", or "IO" followed by a hair space (U+200A),
            // which keeps it distinct from a plain "IO" unit string. Percent view overrides all
            // three with "%".
            string newuserNAme = Data.jednotka;
            if ( log ) {
               newuserNAme = "LOG";
            } else if ( io ) {
               newuserNAme = "IO\u200A";
            }
            if ( Data.ViewType == ModelArchStaticsViewType.Percent ) {
               newuserNAme = "%";
            }
            // setAx renames the main pane's primary Y axis and puts the curve on it.
            if ( setAx ) {
               SetNewAx( ZedGraf.GraphPane.YAxis, newuserNAme );
               index = 0;
            } else {
               // Separate-axis mode reuses a same-named axis from any pane. Otherwise control
               // falls through to a new pane below.
               if ( BPaneSeparateAxis.Down ) {
                  foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
                     if ( FindYaxe( gp, newuserNAme ) ) {
                        goto cs;
                     }
                  }
               } else if ( BPaneSeparateCurves.Down ) {
                  SmpMeasNameDB mn = Data.measName;
                  QuantityDescriptAttribute qda;
                  if ( Data.prop == null ) {
                     ArchDescriptionDB ad = ArchDescriptionDB.CreateArchiveDescription( ( byte ) Data.collectionNum, Data.measName.identifyDB );
                     // Without a property the quantity description is looked up by name in the
                     // archive type built from the collection number and record id.
                     qda = PropertyDescEx.GetByName( Data.velicina, ad.archType ).QuantityAtribute;
                  } else {
                     qda = Data.prop.QuantityAtribute;
                  }
                  string sbg = qda.subgroup;
                  if ( sbg == "avg" || sbg == "min" || sbg == "max" ) {
                     string qdg = qda.group;
                     string qdun = qda.userName;
                     string unut = qda.unit;
                     foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
                        foreach ( CurveItem ici in gp.CurveList ) {
                           CurveData cd = ici.Tag as CurveData;
                           if ( cd != null && cd.measName == mn ) {
                              if ( cd.prop == null ) {
                                 ArchDescriptionDB ad = ArchDescriptionDB.CreateArchiveDescription( ( byte ) cd.collectionNum, cd.measName.identifyDB );
                                 qda = PropertyDescEx.GetByName( cd.velicina, ad.archType ).QuantityAtribute;
                              } else {
                                 qda = cd.prop.QuantityAtribute;
                              }
                              if ( qda.group == qdg && qda.userName == qdun && qda.unit == unut ) {
                                 selGP = gp;
                                 index = ici.YAxisIndex;
                                 goto cs;
                              }
                           }
                        }
                     }
                  }
                  // Fallback used by every separated mode: a pane with no curves that already has
                  // a matching axis, for example one left empty after its curves were removed.
                  foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
                     if ( gp.CurveList.Count == 0 ) {
                        if ( FindYaxe( gp, newuserNAme ) ) {
                           goto cs;
                        }
                     }
                  }
               } else if ( BPaneSeparateRecords.Down ) {
                  SmpMeasNameDB mn = Data.measName;
                  int colNum = Data.collectionNum;
                  foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
                     foreach ( CurveItem ici in gp.CurveList ) {
                        CurveData cd = ici.Tag as CurveData;
                        if ( cd != null && cd.measName == mn && cd.collectionNum == colNum ) {
                           if ( FindYaxe( gp, newuserNAme ) ) {
                              goto cs;
                           }
                           selGP = gp;
                           index = selGP.YAxisList.Add( "[" + newuserNAme + "]" );
                           SetNewAx( selGP.YAxisList[ index ], newuserNAme );
                           goto cs;
                        }
                     }
                  }
                  foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
                     if ( gp.CurveList.Count == 0 ) {
                        if ( FindYaxe( gp, newuserNAme ) ) {
                           goto cs;
                        }
                     }
                  }
               } else if ( BPaneSeparateAxisRecords.Down ) {
                  SmpMeasNameDB mn = Data.measName;
                  int colNum = Data.collectionNum;
                  foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
                     foreach ( CurveItem ici in gp.CurveList ) {
                        CurveData cd = ici.Tag as CurveData;
                        if ( cd != null && cd.measName == mn && cd.collectionNum == colNum ) {
                           if ( FindYaxe( gp, newuserNAme ) ) {
                              goto cs;
                           }
                        }
                     }
                  }
                  foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
                     if ( gp.CurveList.Count == 0 ) {
                        if ( FindYaxe( gp, newuserNAme ) ) {
                           goto cs;
                        }
                     }
                  }
               } else if ( BPaneSeparatePhases.Down ) {
                  int phase = getCurvePhase( Data );
                  foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
                     foreach ( CurveItem ici in gp.CurveList ) {
                        CurveData cd = ici.Tag as CurveData;
                        if ( cd != null && getCurvePhase( cd ) == phase ) {
                           if ( FindYaxe( gp, newuserNAme ) ) {
                              goto cs;
                           }
                           selGP = gp;
                           index = selGP.YAxisList.Add( "[" + newuserNAme + "]" );
                           SetNewAx( selGP.YAxisList[ index ], newuserNAme );
                           goto cs;
                        }
                     }
                  }
                  foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
                     if ( gp.CurveList.Count == 0 ) {
                        if ( FindYaxe( gp, newuserNAme ) ) {
                           goto cs;
                        }
                     }
                  }
               } else if ( BPaneSeparatePhasesRecords.Down ) {
                  SmpMeasNameDB mn = Data.measName;
                  int phase = getCurvePhase( Data );
                  foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
                     foreach ( CurveItem ici in gp.CurveList ) {
                        CurveData cd = ici.Tag as CurveData;
                        if ( cd != null && cd.measName == mn && getCurvePhase( cd ) == phase ) {
                           if ( FindYaxe( gp, newuserNAme ) ) {
                              goto cs;
                           }
                           selGP = gp;
                           index = selGP.YAxisList.Add( "[" + newuserNAme + "]" );
                           SetNewAx( selGP.YAxisList[ index ], newuserNAme );
                           goto cs;
                        }
                     }
                  }
                  foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
                     if ( gp.CurveList.Count == 0 ) {
                        if ( FindYaxe( gp, newuserNAme ) ) {
                           goto cs;
                        }
                     }
                  }
               } else {
                  foreach ( GraphPane gp in ZedGraf.MasterPane.PaneList ) {
                     if ( FindYaxe( gp, newuserNAme ) ) {
                        goto cs;
                     }
                  }
                  selGP = ZedGraf.MasterPane.PaneList[ ZedGraf.MasterPane.PaneList.Count - 1 ];
                  index = selGP.YAxisList.Add( "[" + newuserNAme + "]" );
                  SetNewAx( selGP.YAxisList[ index ], newuserNAme );
                  goto cs;
               }
               // Reached only when a separation mode found no pane. The new pane's first Y axis is
               // renamed for this curve.
               selGP = AddPane();
               index = 0;

               SetNewAx( selGP.YAxisList[ 0 ], newuserNAme );
               cs: ;
            }
         } else {
            index = 0;
         }
         setRange( Data.measName, Data.collectionNum );

         if ( grInfo.GraphType == GrafInfo.GR_TYPE.Normal ) {
            // In Normal graphs the bottom pane's X title shows the whole time range in local full
            // date format.
            ZedGraf.MasterPane.PaneList[ ZedGraf.MasterPane.PaneList.Count - 1 ].XAxis.Title.Text = GlobalTR.Time + "(" + grInfo.minTime.ToLocalTime().ToString( "F" ) + " - " + grInfo.maxTime.ToLocalTime().ToString( "F" ) + ")";
         }
         Hscroll.setHScroll( grInfo.minTime, grInfo.maxTime, grInfo.selMinTime, grInfo.selMaxTime );

         // selCurve is set to the current curve count, which is the index the new curve will take.
         // For example, three curves give 3.
         if ( selectAxAndCurve ) {
            grdata.selCurve = selGP.CurveList.Count;
            grdata.Curve_X_Ax = false;
            grdata.selPane = selGP;
         }

         // Must run before cou.Tag is set, so this curve itself is not counted among the record's
         // existing colors.
         Color col = GetColorByMeasure( Data );

         if ( Data.userName == null ) {
            Data.userName = Graf.getName( Data );
         }
         Color colora;
         // A colorDB of 0 means no color was chosen yet. The new color is stored so a later reload
         // keeps it.
         if ( Data.colorDB == 0 ) {
            colora = FindNewColor();
            Data.colorDB = colora.ToArgb();
         } else {
            colora = Color.FromArgb( Data.colorDB );
         }
         string legendName = this.ShowUnitInLegend ? Data.userName + "[" + Data.jednotka + "]" : Data.userName;
         CurveItem cou;
         // CBEMA points are drawn as triangles without a line on the main pane, labelled with
         // "[%]".
         if ( grInfo.GraphType == GrafInfo.GR_TYPE.CBEMA ) {
            cou = ZedGraf.GraphPane.AddCurve( Data.userName + "[%]", point, colora, SymbolType.Triangle );
            ( ( LineItem ) cou ).Symbol.Size = 5;
            ( ( LineItem ) cou ).Line.IsVisible = false;
         } else if ( sma.archType == typeof( SmpArchivePQEventDB ) || Data.collectionNum == 5 ) {
            cou = selGP.AddCurve( legendName, point, colora, SymbolType.TriangleDown );
            System.Drawing.Image im = UserIcons.Ico_HighVlotage.ToBitmap();
            LineItem lci = ( LineItem ) cou;
            lci.Line.IsVisible = true;
            lci.Line.Width = 3f;
            lci.Symbol.Type = SymbolType.Square;
            lci.Symbol.Size = 18;
            lci.Symbol.Border.Width = 1;
            lci.Symbol.Fill = new Fill( im, WrapMode.Tile );
         } else if ( Data.collectionNum == 19 ) {
            cou = selGP.AddCurve( legendName, point, colora, SymbolType.TriangleDown );
            System.Drawing.Image im = legendName.Contains( "max" ) ? GrafIcons.Max : GrafIcons.Min;
            LineItem lci = ( LineItem ) cou;
            lci.Line.IsVisible = true;
            lci.Line.Width = 2f;
            lci.Symbol.Type = SymbolType.Circle;
            lci.Symbol.Size = 14;
            lci.Symbol.Border.Width = 1;
            lci.Symbol.Fill = new Fill( im, WrapMode.Clamp ) {
               IsScaled = false,
               AlignH = AlignH.Left,
               AlignV = AlignV.Top
            };
         } else if ( Data.jednotka == "LOG" ) {
            cou = this.AddLogCurve( selGP, Data, true, index, ( cmLOG.Items[ 2 ] as ToolStripMenuItem ).Checked );
            for ( int i = 0; i < GrafFunctions.LogGroups.Length; i++ ) {
               if ( i == 2 ) {
                  continue;
               }
               CurveData crtData = Data.Copy();
               crtData.velicina = i.ToString();
               crtData.prop = Data.prop;
               this.AddLogCurve( selGP, crtData, false, index, ( cmLOG.Items[ i ] as ToolStripMenuItem ).Checked );
            }
         } else if ( Data.ViewType != ModelArchStaticsViewType.Record ) {
            BarItem BarItem = selGP.AddBar( legendName, point, colora );
            BarItem.Bar.Border.Color = colora;
            BarItem.Bar.Border.IsVisible = false;
            BarItem.Bar.Border.Width = 1;
            BarItem.Bar.Fill = new Fill( colora );
            cou = BarItem;
         } else if ( log ) {
            cou = selGP.AddCurve( legendName, point, colora, SymbolType.TriangleDown );
            LineItem item = ( LineItem ) cou;
            item.Line.IsVisible = true;
            item.Line.Width = 2f;
            item.Symbol.Type = SymbolType.Circle;
            item.Symbol.Size = 14;
            item.Symbol.Border.Width = 1;
            item.Symbol.Fill.Type = FillType.Solid;
         } else {
            cou = selGP.AddCurve( legendName, point, colora, SymbolType.Square );
            LineItem item = ( LineItem ) cou;
            item.Line.IsOptimizedDraw = true;
            item.Symbol.IsAntiAlias = false;
            item.Symbol.Size = 2;
            // IO curves get a thicker line with optimized drawing turned off and a hidden label. A
            // second unlabeled triangle curve is drawn over the same points. It carries the same
            // Data tag and axis, so scans that read Tag find both curves.
            if ( Data.jednotka == "IO" ) {
               item.Line.IsOptimizedDraw = false;
               item.Symbol.Size = 5;
               item.Line.Width = 4;
               cou.Label.IsVisible = false;
               CurveItem ios = selGP.AddCurve( null, point, colora, SymbolType.TriangleDown );
               ios.Label.FontSpec = new FontSpec();
               ios.Label.IsVisible = false;
               ios.YAxisIndex = index;
               ios.Label.FontSpec.Fill.Color = col;
               ios.Tag = Data;
            }
         }
         LimitScale();
         // The label background uses the record color col, so legend entries of one record share a
         // background.
         cou.Label.FontSpec = new FontSpec();
         cou.Label.FontSpec.FontColor = ZedGraf.cFore;
         cou.Label.FontSpec.Border.IsVisible = false;
         cou.Label.FontSpec.Fill.Color = col;
         // The tag is what the duplicate check, grouping, purging and color lookups read.
         cou.Tag = Data;
         // In the CBEMA branch index is 0, the main pane's first axis.
         cou.YAxisIndex = index;
         if ( selectAxAndCurve ) {
            SelectAx( selGP, index );
         }
         return cou;
      }
   }
}
