/*
 * Rebuilds the export panel's database connection and restores a saved export setting into its
 * controls. It also manages the e-mail recipient list and the buttons that reload lists or switch
 * what is shown. ReconnectDB tears down the current data source and reconnects with the single
 * ToDB entry held in listBoxControl1. It then reloads the export settings tree, the instrument
 * list and the user sets before reapplying the selections stored in _Setting. While code changes
 * focus or selection, the treelist1_DontUpdate and InstrumentList_DontUpdate flags are raised so
 * the focus-changed handlers skip EnableDisablePanels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.GUILib;
using System.Xml.Serialization;

namespace Client.Panels
{
   public partial class PNL_DBExport2019 : DevExpress.XtraEditors.XtraUserControl
   {
      private void ReconnectDB()
      {
         // Callers may be on a worker thread, so the call is marshalled onto the UI thread with a
         // synchronous Invoke and the original call returns.
         if( InvokeRequired )
         {
            Invoke( new delegat( ReconnectDB ) );
            return;
         }
         try
         {
            marqueeProgressBarControl1.Visible = true;
            // Connection parameters are read from the first list entry before the list is cleared.
            // Any exception in this block is swallowed by the outer catch.
            ToDB db = listBoxControl1.Items[0] as ToDB;

            if( DataSource != null )
            {
               // Teardown errors are ignored so that a broken old session does not stop the
               // reconnect with the saved parameters.
               try
               {
                  DataSource.Close();
                  DataSource = null;
                  DataLayerHelper.DALSession.Disconnect();
                  DataLayerHelper.DALSession.Dispose();
                  DataLayerHelper.DefaultSessionInit();
               }
               catch { }
            }

            DataLayerHelper.ReinitializeDataLayer( db.SQLServerName, db.DBName, db.UserID, db.PasswordD, Application.ProductName );
            DataSource = new DBDataSource( DataLayerHelper.DALSession );
            DataSource.Init( null );

            if( DataSource != null )
            {
               // The list is cleared and refilled with a fresh copy of the entry, so the next
               // reconnect again finds it at index 0. The tree is cleared under
               // treelist1_DontUpdate so its focus change does not call EnableDisablePanels.
               listBoxControl1.Items.Clear();
               treelist1_DontUpdate = true;
               treeList1.Nodes.Clear();
               treelist1_DontUpdate = false;
               FocusedExportConfig = null;
               listBoxControl1.Items.Add( new ToDB( db.SQLServerName, db.DBName, db.UserID, db.PasswordD ) );

               // The lists are loaded first and the selections applied afterwards, because the
               // Select methods search the freshly loaded nodes and items.
               ReloadExportSetting();
               FillInstrumentList();
               ReloadUserSet();
               setExportedArchive( SelectedRecords );

               SelectUserSet();
               SelectExportSetting();
               SelectInstrumentList();
               EnableDisablePanels();
            }
         }
         catch { }
         // Runs after both success and a swallowed failure, so the progress bar is always hidden
         // again.
         marqueeProgressBarControl1.Visible = false;
      }

      private void SelectExportSetting()
      {
						// ExportSet is a path of node names from the root downward. For example,
						// with ["Daily","CSV"] the loop finds root "Daily", descends into its
						// children and focuses "CSV" as the last element. If a name is not found,
						// the search stays at the same level for the next name.
						if ((_Setting != null) && ((_Setting.ExportSet != null) && ((_Setting.ExportSet.Count > 0) && (DataSource != null))))
						{
							this.treelist1_DontUpdate = true;
							this.treeList1.FocusedNode = null;
							TreeListNodes nodes = this.treeList1.Nodes;
							for (int i = 0; i < _Setting.ExportSet.Count; i++)
							{
								foreach (TreeListNode node in nodes)
								{
									if ((node.GetValue("Name") as string) == _Setting.ExportSet[i])
									{
										nodes = node.Nodes;
										if (i == (_Setting.ExportSet.Count - 1))
										{
											this.treeList1.FocusedNode = node;
										}
										break;
									}
								}
							}
							if ((this.treeList1 != null) && (this.treeList1.FocusedNode != null))
							{
								// The Data column holds the serialized configuration, which is
								// rebuilt using the loaded export plugins. A node without data
								// clears FocusedExportConfig.
								string serializedConfigValue = this.treeList1.FocusedNode.GetValue("Data") as string;
								if (serializedConfigValue == null)
								{
									this.FocusedExportConfig = null;
								}
								else
								{
									List<IExportPlugin> objects = PluginCollection.GetPluginObjects<IExportPlugin>();
									this.FocusedExportConfig = ExportFilter.DeserializeExportConfig(objects, serializedConfigValue);
								}
							}
							this.treelist1_DontUpdate = false;
						}
      }
      private void SelectInstrumentList()
      {
         // Each ListMnameObject entry is matched through three levels: the object name, then
         // SmpIdentify as a string, then MName. Every matching leaf node is added to the
         // selection.
         if( _Setting != null && _Setting.ListMnameObject != null && _Setting.ListMnameObject.Count > 0 && DataSource != null )
         {
            InstrumentList_DontUpdate = true;
            InstrumentList.FocusedNode.GetValue( "Name" );
            InstrumentList.ExpandAll();
            InstrumentList.Selection.Clear();
            TreeListNodes nodes = InstrumentList.Nodes;
            for( int i = 0; i < _Setting.ListMnameObject.Count; i++ )
            {
               foreach( TreeListNode node in nodes )
               {
                  if( node.GetValue( "Name" ) as string == _Setting.ListMnameObject[i].Object && node.Nodes != null )
                  {
                      foreach( TreeListNode treelistnode1 in node.Nodes )
                      {
                          if( treelistnode1.GetValue( "Name" ) as string == _Setting.ListMnameObject[i].SmpIdentify.ToString() && treelistnode1.Nodes != null )
                          {
                              foreach( TreeListNode node2 in treelistnode1.Nodes )
                              {
                                  if( node2.GetValue( "Name" ) as string == _Setting.ListMnameObject[i].MName )
                                  {
                                      InstrumentList.Selection.Add( node2 );
                                  }
                              }
                          }
                      }
                  }
               }
            }
            InstrumentList_DontUpdate = false;
         }
      }

      private void SelectUserSet()
      {
         // Items tagged with an SmpArchiveTypes value are checked when that type appears in
         // _Setting.SmpArchiveTypes. Other items are checked only when their Tag is a bool and
         // their Text equals a UserSet entry. Checks are only added here, never cleared.
         if( _Setting != null )
            if( (_Setting.UserSet != null && _Setting.UserSet.Count > 0) || (_Setting.SmpArchiveTypes != null && _Setting.SmpArchiveTypes.Length != 0) )
               if( DataSource != null )
                  foreach( CheckedListBoxItem item in checkedListBoxControl1.Items )
                  {
                     MyChkItem2019 obj = item.Value as MyChkItem2019;
                     if( obj.Tag is SmpArchiveTypes )
                     {
                        if( _Setting.SmpArchiveTypes != null )
                           for( int i = 0; i < _Setting.SmpArchiveTypes.Length; i++ )
                              if( (SmpArchiveTypes) obj.Tag == _Setting.SmpArchiveTypes[i] )
                                 item.CheckState = CheckState.Checked;
                     }
                     else if( _Setting.UserSet != null )
                        for( int i = 0; i < _Setting.UserSet.Count; i++ )
                           if( obj.Tag is bool && obj.Text == _Setting.UserSet[i] )
                              item.CheckState = CheckState.Checked;
                  }
      }

      private void dataGridView1_KeyUp( object sender, KeyEventArgs e )
      {
         // Pressing Delete in the grid forwards to simpleButton5_Click with no event arguments.
         if( e.KeyCode == Keys.Delete )
            simpleButton5_Click( sender, null );
      }

      private void BTN_AddEml_Click( object sender, EventArgs e )
      {
				if (!String.IsNullOrEmpty(TXB_AddMail.Text))
				{
					if (!QUADETORConvert.ParseEmail(TXB_AddMail.Text))
					{
						AdvancedMessageBox.Show(Resources.GlobalTR.WrongSenderEmailAddressFormat, Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
						return;
					}
					if (!this.LB_Emails.Items.Contains(TXB_AddMail.Text.ToLowerInvariant()))
					{
						this.LB_Emails.Items.Add(TXB_AddMail.Text.ToLowerInvariant());
					}
				}      
			}
      private void DeleteItem( object ctrl )
      {
         try
         {
            if( ctrl == null )
               return;

            // Selected items are removed one at a time until none remain, because each removal
            // changes SelectedItems. Every removal sets changed. Only a ListBox is handled.
            if( ctrl is ListBox && (ctrl as ListBox).SelectedItems != null && (ctrl as ListBox).SelectedItems.Count > 0 )
               while( (ctrl as ListBox).SelectedItems.Count > 0 )
               {
                  (ctrl as ListBox).Items.Remove( (ctrl as ListBox).SelectedItem );
                  changed = true;
               }
         }
         catch { }
      }

      private void BTN_RmvEml_Click( object sender, EventArgs e )
      {
         DeleteItem( LB_Emails );
      }

      private void LL_SMTPConfig_LinkClicked( object sender, DevExpress.Utils.HyperlinkClickEventArgs e )
      {
         // Opens the SMTP settings through the handler on main.
         main.alarmsettingsmtplink_Click( sender, null );
      }

      private void dataGridView1_RowValidating( object sender, DataGridViewCellCancelEventArgs e )
      {

      }

      private void BTN_Archives_CheckedChanged( object sender, EventArgs e )
      {
         // BTN_Archives and BTN_Usets act as a pair: checking one unchecks the other and refreshes
         // with SelectedRecords. Unchecking alone does not refresh.
         if( BTN_Archives.Checked )
         {
            BTN_Usets.Checked = false;
            setExportedArchive( SelectedRecords );
         }
      }

      private void BTN_Usets_CheckedChanged( object sender, EventArgs e )
      {
         if( BTN_Usets.Checked )
         {
            BTN_Archives.Checked = false;
            setExportedArchive( SelectedRecords );
         }
      }

      private void treeList1_FocusedNodeChanged( object sender, FocusedNodeChangedEventArgs e )
      {
				try
				{
					if (e != null && e.Node != null)
					{
						// Uses the same Data deserialization as SelectExportSetting. While
						// treelist1_DontUpdate is set, the configuration is still updated but the
						// panels are not re-evaluated. If deserialization throws,
						// FocusedExportConfig keeps its previous value.
						string serializedConfigValue = e.Node.GetValue("Data") as string;
						if (serializedConfigValue == null)
						{
							this.FocusedExportConfig = null;
							if (this.treelist1_DontUpdate)
							{
								return;
							}
							this.EnableDisablePanels();
							return;
						}
						else
						{
							List<IExportPlugin> objects = PluginCollection.GetPluginObjects<IExportPlugin>();
							this.FocusedExportConfig = ExportFilter.DeserializeExportConfig(objects, serializedConfigValue);
						}
					}
				}
				catch
				{
				}
				if (!this.treelist1_DontUpdate)
				{
					this.EnableDisablePanels();
				}
      }

      private void InstrumentList_FocusedNodeChanged( object sender, FocusedNodeChangedEventArgs e )
      {
         // Ignores focus changes caused by SelectInstrumentList.
         if( InstrumentList_DontUpdate )
            return;
         EnableDisablePanels();
      }

      private void simpleButton3_Click_1( object sender, EventArgs e )
      {
         // Each reload button refills one list and then re-evaluates the panels. Earlier
         // selections are not restored here.
         ReloadExportSetting();
         EnableDisablePanels();
      }

      private void simpleButton4_Click_1( object sender, EventArgs e )
      {
         FillInstrumentList();
         EnableDisablePanels();
      }

      private void simpleButton5_Click_1( object sender, EventArgs e )
      {
         ReloadUserSet();
         EnableDisablePanels();
      }

      protected override void Dispose( bool disposing )
      {
         // Releases the designer components before the base control disposes.
         if( disposing && components != null )
            components.Dispose();
         base.Dispose( disposing );
      }
   }
}
