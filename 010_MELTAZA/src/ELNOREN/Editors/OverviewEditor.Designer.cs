using MELTAZA.ELNOREN.Editors.ZenvaLiaControls;
using MELTAZA.ELNOREN.Communication;

namespace MELTAZA.ELNOREN.Editors
{
    partial class OverviewEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverviewEditor));
            this.pnMiddle = new System.Windows.Forms.Panel();
            this.pb_valuesInCBrace = new System.Windows.Forms.PictureBox();
            this.labelCGBContainer3rdMode = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer();
            this.lbl3rdMode = new System.Windows.Forms.Label();
            this.pb_valuesInLeg = new System.Windows.Forms.PictureBox();
            this.pb_valuesInDB = new System.Windows.Forms.PictureBox();
            this.cmdSaveToDatabase = new System.Windows.Forms.Button();
            this.cmdSaveToLeg = new System.Windows.Forms.Button();
            this.labelCGBContainerOther = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer();
            this.labelCGBContainer2ndMode = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer();
            this.labelCGBContainerMain = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer();
            this.lblRemainingConf = new System.Windows.Forms.Label();
            this.lbl2ndMode = new System.Windows.Forms.Label();
            this.lblHdrLeft = new System.Windows.Forms.Label();
            this.pnLeft = new System.Windows.Forms.Panel();
            this.cLegPictureBox1 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox();
            this.shadowBorder1 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder();
            this.pnRight = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.wzdNext = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CIButton();
            this.pInfo = new System.Windows.Forms.Panel();
            this.batteryState = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.BatteryState();
            this.pbHelp = new System.Windows.Forms.PictureBox();
            this.connectionState = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ConnectionState();
            this.lblToeHeel = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
            this.lblKnee = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
            this.toeHeelShadow1 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ToeHeelShadow();
            this.kneeArcShadow1 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.KneeArcShadow();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.pnMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_valuesInCBrace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_valuesInLeg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_valuesInDB)).BeginInit();
            this.pnLeft.SuspendLayout();
            this.pnRight.SuspendLayout();
            this.pInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // pnMiddle
            // 
            this.pnMiddle.Controls.Add(this.pb_valuesInCBrace);
            this.pnMiddle.Controls.Add(this.labelCGBContainer3rdMode);
            this.pnMiddle.Controls.Add(this.lbl3rdMode);
            this.pnMiddle.Controls.Add(this.pb_valuesInLeg);
            this.pnMiddle.Controls.Add(this.pb_valuesInDB);
            this.pnMiddle.Controls.Add(this.cmdSaveToDatabase);
            this.pnMiddle.Controls.Add(this.cmdSaveToLeg);
            this.pnMiddle.Controls.Add(this.labelCGBContainerOther);
            this.pnMiddle.Controls.Add(this.labelCGBContainer2ndMode);
            this.pnMiddle.Controls.Add(this.labelCGBContainerMain);
            this.pnMiddle.Controls.Add(this.lblRemainingConf);
            this.pnMiddle.Controls.Add(this.lbl2ndMode);
            this.pnMiddle.Controls.Add(this.lblHdrLeft);
            this.pnMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMiddle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnMiddle.Location = new System.Drawing.Point(304, 0);
            this.pnMiddle.Name = "pnMiddle";
            this.pnMiddle.Size = new System.Drawing.Size(656, 700);
            this.pnMiddle.TabIndex = 10;
            this.pnMiddle.SizeChanged += new System.EventHandler(this.pnMiddle_SizeChanged);
            // 
            // pb_valuesInCBrace
            // 
            this.pb_valuesInCBrace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_valuesInCBrace.Image = ((System.Drawing.Image)(resources.GetObject("pb_valuesInCBrace.Image")));
            this.pb_valuesInCBrace.Location = new System.Drawing.Point(590, 28);
            this.pb_valuesInCBrace.Name = "pb_valuesInCBrace";
            this.pb_valuesInCBrace.Size = new System.Drawing.Size(23, 60);
            this.pb_valuesInCBrace.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pb_valuesInCBrace.TabIndex = 39;
            this.pb_valuesInCBrace.TabStop = false;
            this.pb_valuesInCBrace.Visible = false;
            // 
            // labelCGBContainer3rdMode
            // 
            this.labelCGBContainer3rdMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCGBContainer3rdMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCGBContainer3rdMode.Location = new System.Drawing.Point(9, 289);
            this.labelCGBContainer3rdMode.Margin = new System.Windows.Forms.Padding(6);
            this.labelCGBContainer3rdMode.Name = "labelCGBContainer3rdMode";
            this.labelCGBContainer3rdMode.Size = new System.Drawing.Size(636, 17);
            this.labelCGBContainer3rdMode.TabIndex = 38;
            // 
            // lbl3rdMode
            // 
            this.lbl3rdMode.AutoSize = true;
            this.lbl3rdMode.Enabled = false;
            this.lbl3rdMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbl3rdMode.Location = new System.Drawing.Point(6, 215);
            this.lbl3rdMode.Name = "lbl3rdMode";
            this.lbl3rdMode.Size = new System.Drawing.Size(70, 15);
            this.lbl3rdMode.TabIndex = 37;
            this.lbl3rdMode.Text = "lbl3rdMode";
            this.lbl3rdMode.Visible = false;
            // 
            // pb_valuesInLeg
            // 
            this.pb_valuesInLeg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_valuesInLeg.Image = ((System.Drawing.Image)(resources.GetObject("pb_valuesInLeg.Image")));
            this.pb_valuesInLeg.Location = new System.Drawing.Point(590, 28);
            this.pb_valuesInLeg.Name = "pb_valuesInLeg";
            this.pb_valuesInLeg.Size = new System.Drawing.Size(23, 60);
            this.pb_valuesInLeg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pb_valuesInLeg.TabIndex = 36;
            this.pb_valuesInLeg.TabStop = false;
            // 
            // pb_valuesInDB
            // 
            this.pb_valuesInDB.Image = ((System.Drawing.Image)(resources.GetObject("pb_valuesInDB.Image")));
            this.pb_valuesInDB.Location = new System.Drawing.Point(295, 28);
            this.pb_valuesInDB.Name = "pb_valuesInDB";
            this.pb_valuesInDB.Size = new System.Drawing.Size(46, 60);
            this.pb_valuesInDB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pb_valuesInDB.TabIndex = 35;
            this.pb_valuesInDB.TabStop = false;
            // 
            // cmdSaveToDatabase
            // 
            this.cmdSaveToDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSaveToDatabase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdSaveToDatabase.BackgroundImage")));
            this.cmdSaveToDatabase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdSaveToDatabase.Enabled = false;
            this.cmdSaveToDatabase.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdSaveToDatabase.Location = new System.Drawing.Point(537, 340);
            this.cmdSaveToDatabase.Name = "cmdSaveToDatabase";
            this.cmdSaveToDatabase.Size = new System.Drawing.Size(97, 58);
            this.cmdSaveToDatabase.TabIndex = 34;
            this.cmdSaveToDatabase.UseVisualStyleBackColor = true;
            this.cmdSaveToDatabase.Click += new System.EventHandler(this.cmdSaveToDatabase_Click);
            // 
            // cmdSaveToLeg
            // 
            this.cmdSaveToLeg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdSaveToLeg.BackgroundImage")));
            this.cmdSaveToLeg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdSaveToLeg.Enabled = false;
            this.cmdSaveToLeg.Location = new System.Drawing.Point(9, 340);
            this.cmdSaveToLeg.Name = "cmdSaveToLeg";
            this.cmdSaveToLeg.Size = new System.Drawing.Size(97, 58);
            this.cmdSaveToLeg.TabIndex = 33;
            this.cmdSaveToLeg.UseVisualStyleBackColor = true;
            this.cmdSaveToLeg.Click += new System.EventHandler(this.btnSaveToLeg_Click);
            // 
            // labelCGBContainerOther
            // 
            this.labelCGBContainerOther.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCGBContainerOther.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCGBContainerOther.Location = new System.Drawing.Point(9, 239);
            this.labelCGBContainerOther.Margin = new System.Windows.Forms.Padding(6);
            this.labelCGBContainerOther.Name = "labelCGBContainerOther";
            this.labelCGBContainerOther.Size = new System.Drawing.Size(636, 17);
            this.labelCGBContainerOther.TabIndex = 32;
            // 
            // labelCGBContainer2ndMode
            // 
            this.labelCGBContainer2ndMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCGBContainer2ndMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCGBContainer2ndMode.Location = new System.Drawing.Point(9, 192);
            this.labelCGBContainer2ndMode.Margin = new System.Windows.Forms.Padding(6);
            this.labelCGBContainer2ndMode.Name = "labelCGBContainer2ndMode";
            this.labelCGBContainer2ndMode.Size = new System.Drawing.Size(636, 17);
            this.labelCGBContainer2ndMode.TabIndex = 31;
            // 
            // labelCGBContainerMain
            // 
            this.labelCGBContainerMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCGBContainerMain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCGBContainerMain.Location = new System.Drawing.Point(9, 145);
            this.labelCGBContainerMain.Margin = new System.Windows.Forms.Padding(4);
            this.labelCGBContainerMain.Name = "labelCGBContainerMain";
            this.labelCGBContainerMain.Size = new System.Drawing.Size(636, 17);
            this.labelCGBContainerMain.TabIndex = 30;
            // 
            // lblRemainingConf
            // 
            this.lblRemainingConf.AutoSize = true;
            this.lblRemainingConf.Enabled = false;
            this.lblRemainingConf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblRemainingConf.Location = new System.Drawing.Point(6, 268);
            this.lblRemainingConf.Name = "lblRemainingConf";
            this.lblRemainingConf.Size = new System.Drawing.Size(106, 15);
            this.lblRemainingConf.TabIndex = 21;
            this.lblRemainingConf.Text = "lblRemainingConf";
            this.lblRemainingConf.Visible = false;
            // 
            // lbl2ndMode
            // 
            this.lbl2ndMode.AutoSize = true;
            this.lbl2ndMode.Enabled = false;
            this.lbl2ndMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbl2ndMode.Location = new System.Drawing.Point(6, 171);
            this.lbl2ndMode.Name = "lbl2ndMode";
            this.lbl2ndMode.Size = new System.Drawing.Size(72, 15);
            this.lbl2ndMode.TabIndex = 18;
            this.lbl2ndMode.Text = "lbl2ndMode";
            this.lbl2ndMode.Visible = false;
            // 
            // lblHdrLeft
            // 
            this.lblHdrLeft.AutoSize = true;
            this.lblHdrLeft.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblHdrLeft.Location = new System.Drawing.Point(6, 123);
            this.lblHdrLeft.Name = "lblHdrLeft";
            this.lblHdrLeft.Size = new System.Drawing.Size(62, 15);
            this.lblHdrLeft.TabIndex = 0;
            this.lblHdrLeft.Text = "lblHdrLeft";
            this.lblHdrLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnLeft
            // 
            this.pnLeft.Controls.Add(this.cLegPictureBox1);
            this.pnLeft.Controls.Add(this.shadowBorder1);
            this.pnLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnLeft.Location = new System.Drawing.Point(0, 0);
            this.pnLeft.Name = "pnLeft";
            this.pnLeft.Size = new System.Drawing.Size(304, 700);
            this.pnLeft.TabIndex = 8;
            // 
            // cLegPictureBox1
            // 
            this.cLegPictureBox1.CBraceImage = ((System.Drawing.Image)(resources.GetObject("cLegPictureBox1.CBraceImage")));
            this.cLegPictureBox1.CLegImage = ((System.Drawing.Image)(resources.GetObject("cLegPictureBox1.CLegImage")));
            this.cLegPictureBox1.CompactImage = ((System.Drawing.Image)(resources.GetObject("cLegPictureBox1.CompactImage")));
            this.cLegPictureBox1.FaceliftImage = ((System.Drawing.Image)(resources.GetObject("cLegPictureBox1.FaceliftImage")));
            this.cLegPictureBox1.Location = new System.Drawing.Point(33, 83);
            this.cLegPictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.cLegPictureBox1.Name = "cLegPictureBox1";
            this.cLegPictureBox1.PictureType = CLegPictureBox.CPictureType.CLegFacelift;
            this.cLegPictureBox1.Size = new System.Drawing.Size(241, 489);
            this.cLegPictureBox1.TabIndex = 2;
            // 
            // shadowBorder1
            // 
            this.shadowBorder1.BorderColorDisabled = System.Drawing.Color.Gray;
            this.shadowBorder1.BorderColorEnabled = System.Drawing.Color.White;
            this.shadowBorder1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.shadowBorder1.Location = new System.Drawing.Point(32, 82);
            this.shadowBorder1.Name = "shadowBorder1";
            this.shadowBorder1.Size = new System.Drawing.Size(248, 496);
            this.shadowBorder1.TabIndex = 1;
            // 
            // pnRight
            // 
            this.pnRight.Controls.Add(this.panel1);
            this.pnRight.Controls.Add(this.wzdNext);
            this.pnRight.Controls.Add(this.pInfo);
            this.pnRight.Controls.Add(this.lblToeHeel);
            this.pnRight.Controls.Add(this.lblKnee);
            this.pnRight.Controls.Add(this.toeHeelShadow1);
            this.pnRight.Controls.Add(this.kneeArcShadow1);
            this.pnRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnRight.Location = new System.Drawing.Point(960, 0);
            this.pnRight.Name = "pnRight";
            this.pnRight.Size = new System.Drawing.Size(270, 700);
            this.pnRight.TabIndex = 11;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1, 700);
            this.panel1.TabIndex = 21;
            // 
            // wzdNext
            // 
            this.wzdNext.BorderColor = System.Drawing.Color.FromArgb(0, 30, 150);
            this.wzdNext.ButtonColor = System.Drawing.Color.White;
            this.wzdNext.CIText = "Next";
            this.wzdNext.CornerRadius = 5;
            this.wzdNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.wzdNext.Location = new System.Drawing.Point(31, 538);
            this.wzdNext.Mode = CIButton.Modes.Wizard;
            this.wzdNext.Name = "wzdNext";
            this.wzdNext.ShadowColor = System.Drawing.Color.FromArgb(65, 65, 65);
            this.wzdNext.Size = new System.Drawing.Size(213, 40);
            this.wzdNext.TabIndex = 20;
            this.wzdNext.TextColor = System.Drawing.Color.FromArgb(0, 30, 150);
            this.wzdNext.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnNext_MouseClick);
            // 
            // pInfo
            // 
            this.pInfo.Controls.Add(this.batteryState);
            this.pInfo.Controls.Add(this.pbHelp);
            this.pInfo.Controls.Add(this.connectionState);
            this.pInfo.Location = new System.Drawing.Point(31, 35);
            this.pInfo.Name = "pInfo";
            this.pInfo.Size = new System.Drawing.Size(213, 38);
            this.pInfo.TabIndex = 17;
            // 
            // batteryState
            // 
            this.batteryState.Location = new System.Drawing.Point(69, 10);
            this.batteryState.Name = "batteryState";
            this.batteryState.Size = new System.Drawing.Size(40, 20);
            this.batteryState.TabIndex = 0;
            this.batteryState.Value = -1;
            // 
            // pbHelp
            // 
            this.pbHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbHelp.Image = ((System.Drawing.Image)(resources.GetObject("pbHelp.Image")));
            this.pbHelp.Location = new System.Drawing.Point(3, 8);
            this.pbHelp.Name = "pbHelp";
            this.pbHelp.Size = new System.Drawing.Size(25, 25);
            this.pbHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbHelp.TabIndex = 1;
            this.pbHelp.TabStop = false;
            this.pbHelp.Click += new System.EventHandler(this.pbHelp_Click);
            // 
            // connectionState
            // 
            this.connectionState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.connectionState.Location = new System.Drawing.Point(143, 10);
            this.connectionState.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.connectionState.Name = "connectionState";
            this.connectionState.Size = new System.Drawing.Size(70, 20);
            this.connectionState.TabIndex = 0;
            // 
            // lblToeHeel
            // 
            this.lblToeHeel.AutoSize = true;
            this.lblToeHeel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblToeHeel.Location = new System.Drawing.Point(28, 306);
            this.lblToeHeel.Name = "lblToeHeel";
            this.lblToeHeel.Size = new System.Drawing.Size(66, 15);
            this.lblToeHeel.TabIndex = 16;
            this.lblToeHeel.Text = "lblToeHeel";
            // 
            // lblKnee
            // 
            this.lblKnee.AutoSize = true;
            this.lblKnee.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblKnee.Location = new System.Drawing.Point(28, 73);
            this.lblKnee.Name = "lblKnee";
            this.lblKnee.Size = new System.Drawing.Size(49, 15);
            this.lblKnee.TabIndex = 15;
            this.lblKnee.Text = "lblKnee";
            // 
            // toeHeelShadow1
            // 
            this.toeHeelShadow1.AllowZeroSetting = false;
            this.toeHeelShadow1.BorderColorDisabled = System.Drawing.Color.Gray;
            this.toeHeelShadow1.BorderColorEnabled = System.Drawing.Color.White;
            this.toeHeelShadow1.Enabled = false;
            this.toeHeelShadow1.LoadBorderColor = System.Drawing.Color.Silver;
            this.toeHeelShadow1.LoadBorderColorDis = System.Drawing.Color.Gray;
            this.toeHeelShadow1.LoadPercentage = 0D;
            this.toeHeelShadow1.LoadSchleppzeiger = 0D;
            this.toeHeelShadow1.Location = new System.Drawing.Point(31, 325);
            this.toeHeelShadow1.Margin = new System.Windows.Forms.Padding(4);
            this.toeHeelShadow1.MaxLoadColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.toeHeelShadow1.MaxLoadColorDis = System.Drawing.Color.LightGray;
            this.toeHeelShadow1.MaxLoadPercentage = 50D;
            this.toeHeelShadow1.Name = "toeHeelShadow1";
            this.toeHeelShadow1.NoLoadColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.toeHeelShadow1.NoLoadColorDis = System.Drawing.Color.WhiteSmoke;
            this.toeHeelShadow1.PictureType = ShadowBasePanel.CPictureType.CLegFacelift;
            this.toeHeelShadow1.Size = new System.Drawing.Size(213, 210);
            this.toeHeelShadow1.TabIndex = 14;
            this.toeHeelShadow1.ZeroSettingOK = true;
            // 
            // kneeArcShadow1
            // 
            this.kneeArcShadow1.AllowZeroSetting = false;
            this.kneeArcShadow1.Angle = 0D;
            this.kneeArcShadow1.AngleSchleppzeiger = 0D;
            this.kneeArcShadow1.ArcNinetyColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.kneeArcShadow1.ArcNinetyColorDis = System.Drawing.Color.LightGray;
            this.kneeArcShadow1.ArcZeroColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.kneeArcShadow1.ArcZeroColorDis = System.Drawing.Color.LightGray;
            this.kneeArcShadow1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.kneeArcShadow1.BorderColorDisabled = System.Drawing.Color.Gray;
            this.kneeArcShadow1.BorderColorEnabled = System.Drawing.Color.White;
            this.kneeArcShadow1.BowColor = System.Drawing.Color.Gray;
            this.kneeArcShadow1.BowColorDis = System.Drawing.Color.DarkGray;
            this.kneeArcShadow1.Enabled = false;
            this.kneeArcShadow1.LegImg = ((System.Drawing.Image)(resources.GetObject("kneeArcShadow1.LegImg")));
            this.kneeArcShadow1.LegImgDis = ((System.Drawing.Image)(resources.GetObject("kneeArcShadow1.LegImgDis")));
            this.kneeArcShadow1.Location = new System.Drawing.Point(31, 92);
            this.kneeArcShadow1.Margin = new System.Windows.Forms.Padding(2);
            this.kneeArcShadow1.Name = "kneeArcShadow1";
            this.kneeArcShadow1.PictureType = ShadowBasePanel.CPictureType.CLegFacelift;
            this.kneeArcShadow1.Size = new System.Drawing.Size(213, 210);
            this.kneeArcShadow1.TabIndex = 13;
            this.kneeArcShadow1.ZeroSettingOK = true;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "blau_links_100_1.png");
            this.imageList.Images.SetKeyName(1, "blau_links_100_grau.png");
            this.imageList.Images.SetKeyName(2, "blau_rechts_100_1.png");
            this.imageList.Images.SetKeyName(3, "blau_rechts_100_1_grau.png");
            this.imageList.Images.SetKeyName(4, "blau_links_orth_100.png");
            this.imageList.Images.SetKeyName(5, "blau_links_orth_100_grey.png");
            this.imageList.Images.SetKeyName(6, "blau_rechts_orth_100.png");
            this.imageList.Images.SetKeyName(7, "blau_rechts_orth_100_grey.png");
            // 
            // OverviewEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnMiddle);
            this.Controls.Add(this.pnRight);
            this.Controls.Add(this.pnLeft);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Name = "OverviewEditor";
            this.Size = new System.Drawing.Size(1230, 700);
            this.pnMiddle.ResumeLayout(false);
            this.pnMiddle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_valuesInCBrace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_valuesInLeg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_valuesInDB)).EndInit();
            this.pnLeft.ResumeLayout(false);
            this.pnRight.ResumeLayout(false);
            this.pnRight.PerformLayout();
            this.pInfo.ResumeLayout(false);
            this.pInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnMiddle;
        private System.Windows.Forms.Label lblHdrLeft;
        private System.Windows.Forms.Panel pnLeft;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder shadowBorder1;
        private System.Windows.Forms.Label lbl2ndMode;
        private System.Windows.Forms.Label lblRemainingConf;
        private System.Windows.Forms.Panel pnRight;
        private System.Windows.Forms.Panel pInfo;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.BatteryState batteryState;
        private System.Windows.Forms.PictureBox pbHelp;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ConnectionState connectionState;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblToeHeel;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblKnee;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ToeHeelShadow toeHeelShadow1;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.KneeArcShadow kneeArcShadow1;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CIButton wzdNext;
        private System.Windows.Forms.Panel panel1;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer labelCGBContainerMain;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer labelCGBContainer2ndMode;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer labelCGBContainerOther;
        private System.Windows.Forms.Button cmdSaveToLeg;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox cLegPictureBox1;
        private System.Windows.Forms.Button cmdSaveToDatabase;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.PictureBox pb_valuesInLeg;
        private System.Windows.Forms.PictureBox pb_valuesInDB;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer labelCGBContainer3rdMode;
        private System.Windows.Forms.Label lbl3rdMode;
        private System.Windows.Forms.PictureBox pb_valuesInCBrace;
    }
}
