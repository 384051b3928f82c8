/*
 * Shows one module as a clickable tile with a bold name, a status line and an icon, all rebuilt
 * from two fields by the parameterless UpdateItem. Setting Mname or state through their
 * properties, or calling UpdateItem(name, state), stores the value and then refreshes the labels
 * and icon. Writing the public fields directly does not refresh the tile. Clicks on the panel or
 * either label surface as this control's own Click.
 */
using DevExpress.XtraEditors;
using Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
    [DefaultEvent("Click")]
    public partial class C_Modules_Item : DevExpress.XtraEditors.XtraUserControl
    {
        public string _Mname;

        //Estado
        public enum Estate
        {
            Enabled, Disabled, NotSupported, Info
        }
        public Estate _state = Estate.Disabled;
        public Estate state
        {
            get { return _state; }
            set
            {
                this._state = value;
                this.UpdateItem();
            }
        }

        //Nombre
        [Localizable(true)]
        public string Mname
        {
            get { return this._Mname; }
            set
            {
                this._Mname = value;
                this.UpdateItem();
            }
        }

        //Constructors
        public C_Modules_Item()
        {
            InitializeComponent();
        }
        public C_Modules_Item(string name, Estate state)
        {
            this.InitializeComponent();
            this.UpdateItem(name, state);
        }

        /*-------------------------Metodos de actualizacion------------------*/
        public void UpdateItem(string name, Estate state)
        {
            this._Mname = name;
            this._state = state;
            this.UpdateItem();
        }
        public void UpdateItem()
        {
            this.lName.Text = this._Mname;
            switch (this._state)
            {
                case Estate.Enabled:
                    this.lStatus.Text = GlobalTR.Enabled;
                    this.pIcon.BackgroundImage = Properties.Resources.Firewall_cpl_I296a_0409;
                    break;
                case Estate.Disabled:
                    this.lStatus.Text = GlobalTR.Disabled;
                    this.pIcon.BackgroundImage = Properties.Resources.imageres_dll_I0062_0409;
                    break;
                case Estate.Info:
                    this.lStatus.Text = GlobalTR.ClickItemToShowInfo;
                    // Info moves the name label to Top 2 and the status label to Top 16, higher
                    // than their designer positions of 4 and 24.
                    this.lName.Top = 2;
                    this.lStatus.Top = 16;
                    this.pIcon.BackgroundImage = SystemIcons.Information.ToBitmap();
                    break;
                // Handles NotSupported and any value outside the named cases.
                default:
                    this.lStatus.Text = GlobalTR.NotSupported;
                    this.pIcon.BackgroundImage = Properties.Resources.dfrgui_exe_I008d_0409;
                    break;
            }
        }

        /*--------------------------Metodos update ------*/
        private void panelControl1_Click(object sender, EventArgs e)
        {
            // Raises this control's Click event, so subscribers see the tile as the sender rather
            // than the inner label or panel.
            base.OnClick(e);
        }

        //Se ha cambiado de tamaño la etiqueta
        private void lName_SizeChanged(object sender, EventArgs e)
        {
            // Only ever pushes the status label down. For example, if the name label grows to a
            // Bottom of 30 while the status label sits at Top 24, the status label moves to 30.
            if (this.lStatus.Top < this.lName.Bottom) this.lStatus.Top = this.lName.Bottom;
        }
    }
}
