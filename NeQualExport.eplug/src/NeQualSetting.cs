/*
 * A settings panel where a user enters plant, location and measurement details for an export, and
 * which converts them to and from an IdentifyNeQual object. InitializeComponent builds the editors
 * and their layout. Translate then replaces the captions and refills the three combo boxes with
 * localized entries, and the constructor gives the coordinates editor a mask. GetSetting reads all
 * fourteen editors into a new IdentifyNeQual, and SetSetting writes one back and reports whether
 * the setting had that type. Combo positions, not texts, carry meaning across this round trip, so
 * the item order in Translate and the stored indices must stay in step.
 */
using System;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using ENVIS.Facade;

namespace NeQualExport.eplug
{
    /// <summary>
    /// Summary description for NeQualSetting.
    /// </summary>
    public class NeQualSetting : SettingPanel
    {
        #region control members
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.TextEdit teCoordinates;
        private DevExpress.XtraEditors.TextEdit tePlantIdentifier;
        /// <summary>
        /// The designer caps this editor at 1000000, and the fixed MVA label sits to its right.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit seShortCircuit;
        /// <summary>
        /// The three combos use DisableTextEditor, so the user can only pick list items and cannot
        /// type free text that has no index.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbReason;
        private DevExpress.XtraEditors.ComboBoxEdit cbCustomerStructure;
        private DevExpress.XtraEditors.ComboBoxEdit cbMeasurementRegion;
        /// <summary>
        /// The designer limits this editor to whole numbers up to 99999 and uses the mask "00000"
        /// as the display format, so 1010 shows as 01010.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit sePostalCode;
        private DevExpress.XtraEditors.CheckEdit chkDEAavailable;
        private DevExpress.XtraEditors.TextEdit teCityTown;
        /// <summary>
        /// The house-number field allows 4 characters, while the other plain text fields allow 24.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit teNo;
        private DevExpress.XtraEditors.TextEdit teStreet;
        private DevExpress.XtraEditors.TextEdit teCommentOnLocation;
        private DevExpress.XtraEditors.TextEdit teMeasurementLocation;
        private DevExpress.XtraEditors.TextEdit tePlantName;
        /// <summary>
        /// Hosts all fourteen editors; each lc item pairs one editor with the caption that
        /// Translate sets.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem lcPlantIdentifier;
        private DevExpress.XtraLayout.LayoutControlItem lcPlantName;
        private DevExpress.XtraLayout.LayoutControlItem lcMeasurementLocation;
        private DevExpress.XtraLayout.LayoutControlItem lcCommentOnLocation;
        private DevExpress.XtraLayout.LayoutControlItem lcStreet;
        private DevExpress.XtraLayout.LayoutControlItem lcNo;
        private DevExpress.XtraLayout.LayoutControlItem lcPostalCode;
        private DevExpress.XtraLayout.LayoutControlItem lcCityTown;
        private DevExpress.XtraLayout.LayoutControlItem lcCoordinates;
        private DevExpress.XtraLayout.LayoutControlItem lcMeasurementRegion;
        private DevExpress.XtraLayout.LayoutControlItem lcCustomerStructure;
        private DevExpress.XtraLayout.LayoutControlItem lcDEAavailable;
        private DevExpress.XtraLayout.LayoutControlItem lcReason;
        private DevExpress.XtraLayout.LayoutControlItem lcShortCircuit;
        /// <summary>
        /// Its caption is fixed in the designer and is not touched by Translate, so it stays the
        /// same in every language.
        /// </summary>
        private DevExpress.XtraLayout.SimpleLabelItem lblMVA;
        /// <summary>
        /// Fills the height below the last row, so the rows stay packed at the top of the 732-pixel
        /// panel.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        #endregion
        #region Translate
        /// <summary>
        /// Translates the control with the current TranslationResource.
        /// </summary>
        private void Translate()
        {
            // Sets the panel's own caption. The item captions further down are each built as the
            // resource text plus a trailing colon.
            Text = Resources.GlobalTR.Setting;
            // Clearing first keeps repeated translation from duplicating entries. Each entry's
            // position is the number saved as CustomerStructure.
            this.cbCustomerStructure.Properties.Items.Clear();
            this.cbCustomerStructure.Properties.Items.AddRange(new object[] {
						Resources.GlobalTR.Residential,
						Resources.GlobalTR.TradeIndustry,
						Resources.GlobalTR.Mixed,
						Resources.GlobalTR.Farming,
						Resources.GlobalTR.TourismSkiAreaHotelIndustry});
            // A fresh panel therefore exports index 0 for each of the three combos.
            this.cbCustomerStructure.SelectedIndex = 0;
            this.cbMeasurementRegion.Properties.Items.Clear();
            // Stored MeasurementRegion values follow this order: 0 for the first entry, 1 for the
            // second, 2 for the third.
            this.cbMeasurementRegion.Properties.Items.AddRange(new object[] {
						Resources.GlobalTR.City,
						Resources.GlobalTR.Country,
						Resources.GlobalTR.Mountain});
            this.cbMeasurementRegion.SelectedIndex = 0;
            this.cbReason.Properties.Items.Clear();
            // The last entry joins two resource strings with "/", so the single index 5 stands for
            // both words.
            this.cbReason.Properties.Items.AddRange(new object[] {
						Resources.GlobalTR.PQMeasurement,
						Resources.GlobalTR.RoutineStandart,
						Resources.GlobalTR.PlantMeasurement,
						Resources.GlobalTR.PlantApproval,
						Resources.GlobalTR.Appeal,
						Resources.GlobalTR.Other + "/" +
                        Resources.GlobalTR.Miscellaneous});
            this.cbReason.SelectedIndex = 0;
            // These assignments replace the English captions from InitializeComponent, so the
            // labels follow the current translation rather than the designer text.
            lcCityTown.Text = Resources.GlobalTR.CityTown + ":";
            lcCommentOnLocation.Text = Resources.GlobalTR.CommentOnLocation + ":";
            lcCoordinates.Text = Resources.GlobalTR.Coordinates + ":";
            lcCustomerStructure.Text = Resources.GlobalTR.CustomerStructure + ":";
            lcDEAavailable.Text = Resources.GlobalTR.DEAAvailable + ":";
            lcMeasurementLocation.Text = Resources.GlobalTR.MeasurementLocation + ":";
            lcNo.Text = Resources.GlobalTR.No_ORDER + ":";
            lcPlantIdentifier.Text = Resources.GlobalTR.PlantIdentifier + ":";
            lcPlantName.Text = Resources.GlobalTR.PlantName + ":";
            lcPostalCode.Text = Resources.GlobalTR.PostalCode + ":";
            lcReason.Text = Resources.GlobalTR.Reason + ":";
            lcMeasurementRegion.Text = Resources.GlobalTR.MeasurementRegion + ":";
            lcShortCircuit.Text = Resources.GlobalTR.ShortCircuitPower + ":";
            lcStreet.Text = Resources.GlobalTR.Street + ":";
        }
        #endregion
        #region constructor
        /// <summary>
        /// InitializeComponent creates every editor, so it must run before Translate and before the
        /// mask setup, which both use those editors.
        /// </summary>
        public NeQualSetting():base()
        {
            InitializeComponent();
            // Translate must run before any SetSetting call, because it refills the combos and
            // resets each selection to the first item. Calling it again later would discard
            // restored selections.
            Translate();
            // Coordinates must be N, seven digits, E, then eight digits, which is 17 characters,
            // e.g. N4812345E01612345. Unfilled positions show as '0'.
            teCoordinates.Properties.Mask.MaskType = MaskType.Regular;
            // The letters N and E are literals in the regular mask, and each \d accepts one digit:
            // seven after N and eight after E.
            teCoordinates.Properties.Mask.EditMask =  @"N\d\d\d\d\d\d\dE\d\d\d\d\d\d\d\d";
            teCoordinates.Properties.Mask.PlaceHolder = '0';
            // With IgnoreMaskBlank false, a partly filled coordinate is not taken as complete
            // input.
            teCoordinates.Properties.Mask.IgnoreMaskBlank = false;

        }
        #endregion

        #region GetSetting/SetSetting
        /// <summary>
        /// Each call builds a new object, so edits made in the panel later do not change a setting
        /// that was already returned. The short-circuit value passes from decimal to float, which
        /// keeps about seven significant digits: 123456.78 becomes 123456.78125.
        /// </summary>
        public override ENVIS.Model.IExportSetting GetSetting()
        {
            // Combo selections are stored as byte indices, so the item order in Translate defines
            // what each stored number means. PostalCode is the spin value truncated to int, and
            // the editor caps it at 99999.
            return new NeQualExport.IdentifyNeQual
            {
                PlantIdentifier = tePlantIdentifier.Text,
                PlantName = tePlantName.Text,
                MeasurementLocation = teMeasurementLocation.Text,
                CommentOnLocation = teCommentOnLocation.Text,
                Street = teStreet.Text,
                No = teNo.Text,
                PostalCode = (int)sePostalCode.Value,
                CityTown = teCityTown.Text,
                Coordinates = teCoordinates.Text,
                MeasurementRegion = (byte)cbMeasurementRegion.SelectedIndex,
                CustomerStructure = (byte)cbCustomerStructure.SelectedIndex,
                DEAavailable = chkDEAavailable.Checked,
                Reason = (byte)cbReason.SelectedIndex,
                ShortCircuitPower = (System.Single)seShortCircuit.Value
            };
        }

        /// <summary>
        /// The assignments run in sequence, so if one throws partway, for example on the
        /// ShortCircuitPower cast, the editors set before it keep their new values and no result is
        /// returned.
        /// </summary>
        public override bool SetSetting(ENVIS.Model.IExportSetting setting)
        {
            // A null setting or another setting type yields null here; then no field is touched
            // and false is returned.
            var settingObj = setting as NeQualExport.IdentifyNeQual;
            if (settingObj != null)
            {
                tePlantIdentifier.Text = settingObj.PlantIdentifier;
                tePlantName.Text = settingObj.PlantName;
                teMeasurementLocation.Text = settingObj.MeasurementLocation;
                teCommentOnLocation.Text = settingObj.CommentOnLocation;
                teStreet.Text = settingObj.Street;
                teNo.Text = settingObj.No;
                // The int widens to decimal without loss, and the editor's designer settings bound
                // the value at 99999 with no fraction.
                sePostalCode.Value = settingObj.PostalCode;
                teCityTown.Text = settingObj.CityTown;
                teCoordinates.Text = settingObj.Coordinates;
                // These indices only select an item if Translate has filled the combos and they
                // lie within 3, 5 and 6 items respectively.
                cbMeasurementRegion.SelectedIndex = settingObj.MeasurementRegion;
                cbCustomerStructure.SelectedIndex = settingObj.CustomerStructure;
                // A plain bool copy; the check box caption is empty, so the layout caption alone
                // labels it.
                chkDEAavailable.Checked = settingObj.DEAavailable;
                cbReason.SelectedIndex =  settingObj.Reason;
                // The cast to decimal throws OverflowException for NaN, infinity or values beyond
                // the decimal range.
                seShortCircuit.Value = (decimal)settingObj.ShortCircuitPower;
                return true;
            }
            else
                return false;
        }
        #endregion
        #region dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only when disposing is true, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs whether or not disposing is true. Disposing the base control also disposes its
            // child controls, including layoutControl1 and the editors added to it.
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.teCoordinates = new DevExpress.XtraEditors.TextEdit();
            this.tePlantIdentifier = new DevExpress.XtraEditors.TextEdit();
            this.seShortCircuit = new DevExpress.XtraEditors.SpinEdit();
            this.cbReason = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbCustomerStructure = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbMeasurementRegion = new DevExpress.XtraEditors.ComboBoxEdit();
            this.sePostalCode = new DevExpress.XtraEditors.SpinEdit();
            this.chkDEAavailable = new DevExpress.XtraEditors.CheckEdit();
            this.teCityTown = new DevExpress.XtraEditors.TextEdit();
            this.teNo = new DevExpress.XtraEditors.TextEdit();
            this.teStreet = new DevExpress.XtraEditors.TextEdit();
            this.teCommentOnLocation = new DevExpress.XtraEditors.TextEdit();
            this.teMeasurementLocation = new DevExpress.XtraEditors.TextEdit();
            this.tePlantName = new DevExpress.XtraEditors.TextEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcPlantIdentifier = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcPlantName = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcMeasurementLocation = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcCommentOnLocation = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcStreet = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcNo = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcPostalCode = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcCityTown = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcCoordinates = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcMeasurementRegion = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcCustomerStructure = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcDEAavailable = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcReason = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcShortCircuit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblMVA = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.teCoordinates.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePlantIdentifier.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seShortCircuit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReason.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerStructure.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMeasurementRegion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sePostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDEAavailable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCityTown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCommentOnLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teMeasurementLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePlantName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcPlantIdentifier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcPlantName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMeasurementLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCommentOnLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcStreet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcPostalCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCityTown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCoordinates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMeasurementRegion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCustomerStructure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcDEAavailable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcReason)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcShortCircuit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMVA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // teCoordinates
            // 
            this.teCoordinates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teCoordinates.Location = new System.Drawing.Point(147, 194);
            this.teCoordinates.Name = "teCoordinates";
            this.teCoordinates.Properties.MaxLength = 24;
            this.teCoordinates.Size = new System.Drawing.Size(229, 20);
            this.teCoordinates.StyleController = this.layoutControl1;
            this.teCoordinates.TabIndex = 8;
            // 
            // tePlantIdentifier
            // 
            this.tePlantIdentifier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tePlantIdentifier.Location = new System.Drawing.Point(147, 2);
            this.tePlantIdentifier.Name = "tePlantIdentifier";
            this.tePlantIdentifier.Properties.MaxLength = 24;
            this.tePlantIdentifier.Size = new System.Drawing.Size(229, 20);
            this.tePlantIdentifier.StyleController = this.layoutControl1;
            this.tePlantIdentifier.TabIndex = 0;
            // 
            // seShortCircuit
            // 
            this.seShortCircuit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seShortCircuit.Location = new System.Drawing.Point(147, 314);
            this.seShortCircuit.Name = "seShortCircuit";
            this.seShortCircuit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seShortCircuit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.seShortCircuit.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.seShortCircuit.Size = new System.Drawing.Size(199, 20);
            this.seShortCircuit.StyleController = this.layoutControl1;
            this.seShortCircuit.TabIndex = 13;
            // 
            // cbReason
            // 
            this.cbReason.EditValue = "PQ measurement";
            this.cbReason.Location = new System.Drawing.Point(147, 290);
            this.cbReason.Name = "cbReason";
            this.cbReason.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbReason.Properties.Items.AddRange(new object[] {
            "PQ measurement",
            "Routine/Standart",
            "Plant measurement",
            "Plant approval",
            "Appeal",
            "Other/Miscellaneous"});
            this.cbReason.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbReason.Size = new System.Drawing.Size(229, 20);
            this.cbReason.StyleController = this.layoutControl1;
            this.cbReason.TabIndex = 12;
            // 
            // cbCustomerStructure
            // 
            this.cbCustomerStructure.EditValue = "Residential";
            this.cbCustomerStructure.Location = new System.Drawing.Point(147, 242);
            this.cbCustomerStructure.Name = "cbCustomerStructure";
            this.cbCustomerStructure.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCustomerStructure.Properties.Items.AddRange(new object[] {
            "Residential",
            "Trade/Industry",
            "Mixed",
            "Farming",
            "Tourism (ski area, hotel industry)"});
            this.cbCustomerStructure.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbCustomerStructure.Size = new System.Drawing.Size(229, 20);
            this.cbCustomerStructure.StyleController = this.layoutControl1;
            this.cbCustomerStructure.TabIndex = 10;
            // 
            // cbMeasurementRegion
            // 
            this.cbMeasurementRegion.EditValue = "City";
            this.cbMeasurementRegion.Location = new System.Drawing.Point(147, 218);
            this.cbMeasurementRegion.Name = "cbMeasurementRegion";
            this.cbMeasurementRegion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbMeasurementRegion.Properties.Items.AddRange(new object[] {
            "City",
            "Country",
            "Mountain"});
            this.cbMeasurementRegion.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbMeasurementRegion.Size = new System.Drawing.Size(229, 20);
            this.cbMeasurementRegion.StyleController = this.layoutControl1;
            this.cbMeasurementRegion.TabIndex = 9;
            // 
            // sePostalCode
            // 
            this.sePostalCode.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePostalCode.Location = new System.Drawing.Point(147, 146);
            this.sePostalCode.Name = "sePostalCode";
            this.sePostalCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePostalCode.Properties.IsFloatValue = false;
            this.sePostalCode.Properties.Mask.EditMask = "00000";
            this.sePostalCode.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.sePostalCode.Properties.MaxValue = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.sePostalCode.Size = new System.Drawing.Size(229, 20);
            this.sePostalCode.StyleController = this.layoutControl1;
            this.sePostalCode.TabIndex = 6;
            // 
            // chkDEAavailable
            // 
            this.chkDEAavailable.Location = new System.Drawing.Point(147, 266);
            this.chkDEAavailable.Name = "chkDEAavailable";
            this.chkDEAavailable.Properties.Caption = "";
            this.chkDEAavailable.Size = new System.Drawing.Size(229, 20);
            this.chkDEAavailable.StyleController = this.layoutControl1;
            this.chkDEAavailable.TabIndex = 11;
            // 
            // teCityTown
            // 
            this.teCityTown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teCityTown.Location = new System.Drawing.Point(147, 170);
            this.teCityTown.Name = "teCityTown";
            this.teCityTown.Properties.MaxLength = 24;
            this.teCityTown.Size = new System.Drawing.Size(229, 20);
            this.teCityTown.StyleController = this.layoutControl1;
            this.teCityTown.TabIndex = 7;
            // 
            // teNo
            // 
            this.teNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teNo.Location = new System.Drawing.Point(147, 122);
            this.teNo.Name = "teNo";
            this.teNo.Properties.MaxLength = 4;
            this.teNo.Size = new System.Drawing.Size(229, 20);
            this.teNo.StyleController = this.layoutControl1;
            this.teNo.TabIndex = 5;
            // 
            // teStreet
            // 
            this.teStreet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teStreet.Location = new System.Drawing.Point(147, 98);
            this.teStreet.Name = "teStreet";
            this.teStreet.Properties.MaxLength = 24;
            this.teStreet.Size = new System.Drawing.Size(229, 20);
            this.teStreet.StyleController = this.layoutControl1;
            this.teStreet.TabIndex = 4;
            // 
            // teCommentOnLocation
            // 
            this.teCommentOnLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teCommentOnLocation.Location = new System.Drawing.Point(147, 74);
            this.teCommentOnLocation.Name = "teCommentOnLocation";
            this.teCommentOnLocation.Properties.MaxLength = 24;
            this.teCommentOnLocation.Size = new System.Drawing.Size(229, 20);
            this.teCommentOnLocation.StyleController = this.layoutControl1;
            this.teCommentOnLocation.TabIndex = 3;
            // 
            // teMeasurementLocation
            // 
            this.teMeasurementLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teMeasurementLocation.Location = new System.Drawing.Point(147, 50);
            this.teMeasurementLocation.Name = "teMeasurementLocation";
            this.teMeasurementLocation.Properties.MaxLength = 24;
            this.teMeasurementLocation.Size = new System.Drawing.Size(229, 20);
            this.teMeasurementLocation.StyleController = this.layoutControl1;
            this.teMeasurementLocation.TabIndex = 2;
            // 
            // tePlantName
            // 
            this.tePlantName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tePlantName.Location = new System.Drawing.Point(147, 26);
            this.tePlantName.Name = "tePlantName";
            this.tePlantName.Properties.MaxLength = 24;
            this.tePlantName.Size = new System.Drawing.Size(229, 20);
            this.tePlantName.StyleController = this.layoutControl1;
            this.tePlantName.TabIndex = 1;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.teCoordinates);
            this.layoutControl1.Controls.Add(this.seShortCircuit);
            this.layoutControl1.Controls.Add(this.cbReason);
            this.layoutControl1.Controls.Add(this.tePlantIdentifier);
            this.layoutControl1.Controls.Add(this.chkDEAavailable);
            this.layoutControl1.Controls.Add(this.cbCustomerStructure);
            this.layoutControl1.Controls.Add(this.cbMeasurementRegion);
            this.layoutControl1.Controls.Add(this.tePlantName);
            this.layoutControl1.Controls.Add(this.teMeasurementLocation);
            this.layoutControl1.Controls.Add(this.sePostalCode);
            this.layoutControl1.Controls.Add(this.teCommentOnLocation);
            this.layoutControl1.Controls.Add(this.teStreet);
            this.layoutControl1.Controls.Add(this.teNo);
            this.layoutControl1.Controls.Add(this.teCityTown);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(629, 427, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(378, 732);
            this.layoutControl1.TabIndex = 58;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcPlantIdentifier,
            this.lcPlantName,
            this.lcMeasurementLocation,
            this.lcCommentOnLocation,
            this.lcStreet,
            this.lcNo,
            this.lcPostalCode,
            this.lcCityTown,
            this.lcCoordinates,
            this.lcMeasurementRegion,
            this.lcCustomerStructure,
            this.lcDEAavailable,
            this.lcReason,
            this.lcShortCircuit,
            this.lblMVA,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(378, 732);
            this.Root.TextVisible = false;
            // 
            // lcPlantIdentifier
            // 
            this.lcPlantIdentifier.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcPlantIdentifier.AppearanceItemCaption.Options.UseFont = true;
            this.lcPlantIdentifier.Control = this.tePlantIdentifier;
            this.lcPlantIdentifier.Location = new System.Drawing.Point(0, 0);
            this.lcPlantIdentifier.Name = "lcPlantIdentifier";
            this.lcPlantIdentifier.Size = new System.Drawing.Size(378, 24);
            this.lcPlantIdentifier.Text = "PlantI dentifier:";
            this.lcPlantIdentifier.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcPlantName
            // 
            this.lcPlantName.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcPlantName.AppearanceItemCaption.Options.UseFont = true;
            this.lcPlantName.Control = this.tePlantName;
            this.lcPlantName.Location = new System.Drawing.Point(0, 24);
            this.lcPlantName.Name = "lcPlantName";
            this.lcPlantName.Size = new System.Drawing.Size(378, 24);
            this.lcPlantName.Text = "Plant Name:";
            this.lcPlantName.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcMeasurementLocation
            // 
            this.lcMeasurementLocation.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcMeasurementLocation.AppearanceItemCaption.Options.UseFont = true;
            this.lcMeasurementLocation.Control = this.teMeasurementLocation;
            this.lcMeasurementLocation.Location = new System.Drawing.Point(0, 48);
            this.lcMeasurementLocation.Name = "lcMeasurementLocation";
            this.lcMeasurementLocation.Size = new System.Drawing.Size(378, 24);
            this.lcMeasurementLocation.Text = "Measurement Location:";
            this.lcMeasurementLocation.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcCommentOnLocation
            // 
            this.lcCommentOnLocation.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcCommentOnLocation.AppearanceItemCaption.Options.UseFont = true;
            this.lcCommentOnLocation.Control = this.teCommentOnLocation;
            this.lcCommentOnLocation.Location = new System.Drawing.Point(0, 72);
            this.lcCommentOnLocation.Name = "lcCommentOnLocation";
            this.lcCommentOnLocation.Size = new System.Drawing.Size(378, 24);
            this.lcCommentOnLocation.Text = "Comment On Location:";
            this.lcCommentOnLocation.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcStreet
            // 
            this.lcStreet.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcStreet.AppearanceItemCaption.Options.UseFont = true;
            this.lcStreet.Control = this.teStreet;
            this.lcStreet.Location = new System.Drawing.Point(0, 96);
            this.lcStreet.Name = "lcStreet";
            this.lcStreet.Size = new System.Drawing.Size(378, 24);
            this.lcStreet.Text = "Street:";
            this.lcStreet.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcNo
            // 
            this.lcNo.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcNo.AppearanceItemCaption.Options.UseFont = true;
            this.lcNo.Control = this.teNo;
            this.lcNo.Location = new System.Drawing.Point(0, 120);
            this.lcNo.Name = "lcNo";
            this.lcNo.Size = new System.Drawing.Size(378, 24);
            this.lcNo.Text = "No.:";
            this.lcNo.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcPostalCode
            // 
            this.lcPostalCode.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcPostalCode.AppearanceItemCaption.Options.UseFont = true;
            this.lcPostalCode.Control = this.sePostalCode;
            this.lcPostalCode.Location = new System.Drawing.Point(0, 144);
            this.lcPostalCode.Name = "lcPostalCode";
            this.lcPostalCode.Size = new System.Drawing.Size(378, 24);
            this.lcPostalCode.Text = "Postal Code:";
            this.lcPostalCode.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcCityTown
            // 
            this.lcCityTown.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcCityTown.AppearanceItemCaption.Options.UseFont = true;
            this.lcCityTown.Control = this.teCityTown;
            this.lcCityTown.Location = new System.Drawing.Point(0, 168);
            this.lcCityTown.Name = "lcCityTown";
            this.lcCityTown.Size = new System.Drawing.Size(378, 24);
            this.lcCityTown.Text = "City/Town:";
            this.lcCityTown.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcCoordinates
            // 
            this.lcCoordinates.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcCoordinates.AppearanceItemCaption.Options.UseFont = true;
            this.lcCoordinates.Control = this.teCoordinates;
            this.lcCoordinates.Location = new System.Drawing.Point(0, 192);
            this.lcCoordinates.Name = "lcCoordinates";
            this.lcCoordinates.Size = new System.Drawing.Size(378, 24);
            this.lcCoordinates.Text = "Coordinates:";
            this.lcCoordinates.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcMeasurementRegion
            // 
            this.lcMeasurementRegion.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcMeasurementRegion.AppearanceItemCaption.Options.UseFont = true;
            this.lcMeasurementRegion.Control = this.cbMeasurementRegion;
            this.lcMeasurementRegion.Location = new System.Drawing.Point(0, 216);
            this.lcMeasurementRegion.Name = "lcMeasurementRegion";
            this.lcMeasurementRegion.Size = new System.Drawing.Size(378, 24);
            this.lcMeasurementRegion.Text = "Measurement Region:";
            this.lcMeasurementRegion.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcCustomerStructure
            // 
            this.lcCustomerStructure.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcCustomerStructure.AppearanceItemCaption.Options.UseFont = true;
            this.lcCustomerStructure.Control = this.cbCustomerStructure;
            this.lcCustomerStructure.Location = new System.Drawing.Point(0, 240);
            this.lcCustomerStructure.Name = "lcCustomerStructure";
            this.lcCustomerStructure.Size = new System.Drawing.Size(378, 24);
            this.lcCustomerStructure.Text = "Customer Structure:";
            this.lcCustomerStructure.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcDEAavailable
            // 
            this.lcDEAavailable.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcDEAavailable.AppearanceItemCaption.Options.UseFont = true;
            this.lcDEAavailable.Control = this.chkDEAavailable;
            this.lcDEAavailable.Location = new System.Drawing.Point(0, 264);
            this.lcDEAavailable.Name = "lcDEAavailable";
            this.lcDEAavailable.Size = new System.Drawing.Size(378, 24);
            this.lcDEAavailable.Text = "DEA available:";
            this.lcDEAavailable.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcReason
            // 
            this.lcReason.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcReason.AppearanceItemCaption.Options.UseFont = true;
            this.lcReason.Control = this.cbReason;
            this.lcReason.Location = new System.Drawing.Point(0, 288);
            this.lcReason.Name = "lcReason";
            this.lcReason.Size = new System.Drawing.Size(378, 24);
            this.lcReason.Text = "Reason:";
            this.lcReason.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lcShortCircuit
            // 
            this.lcShortCircuit.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lcShortCircuit.AppearanceItemCaption.Options.UseFont = true;
            this.lcShortCircuit.Control = this.seShortCircuit;
            this.lcShortCircuit.Location = new System.Drawing.Point(0, 312);
            this.lcShortCircuit.Name = "lcShortCircuit";
            this.lcShortCircuit.Size = new System.Drawing.Size(348, 24);
            this.lcShortCircuit.Text = "Short Circuit Power:";
            this.lcShortCircuit.TextSize = new System.Drawing.Size(133, 13);
            // 
            // lblMVA
            // 
            this.lblMVA.AllowHotTrack = false;
            this.lblMVA.AppearanceItemCaption.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lblMVA.AppearanceItemCaption.Options.UseFont = true;
            this.lblMVA.AutoSizeMode = DevExpress.XtraLayout.SimpleLabelAutoSizeMode.WithTextHeight;
            this.lblMVA.Location = new System.Drawing.Point(348, 312);
            this.lblMVA.Name = "lblMVA";
            this.lblMVA.Size = new System.Drawing.Size(30, 24);
            this.lblMVA.Text = "MVA";
            this.lblMVA.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lblMVA.TextSize = new System.Drawing.Size(26, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 336);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(378, 396);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // NeQualSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "NeQualSetting";
            this.Size = new System.Drawing.Size(378, 732);
            ((System.ComponentModel.ISupportInitialize)(this.teCoordinates.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePlantIdentifier.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seShortCircuit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReason.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerStructure.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMeasurementRegion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sePostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDEAavailable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCityTown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCommentOnLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teMeasurementLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePlantName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcPlantIdentifier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcPlantName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMeasurementLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCommentOnLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcStreet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcPostalCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCityTown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCoordinates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMeasurementRegion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCustomerStructure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcDEAavailable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcReason)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcShortCircuit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMVA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    
    }
}
