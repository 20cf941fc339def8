/*
 * Hosts an ActiveX control loaded from an assembly and relays data and events between it and the
 * editor's data blob. Initialise loads the control from DesignerControlName, passes the language,
 * reads its size limits as pixels and subscribes to its close, save and status events. SetDataBlob
 * sends the blob to the control as a two-dimensional array, and the save event converts the
 * control's array back into MyDataBlob. Every control call and event hookup goes through
 * LegacyUtilities with myControl as the target.
 */
using System;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Tools;
using System.ComponentModel;
using System.Reflection;

namespace MELTAZA.ELNOREN.Editors
{
    /// <summary>
    /// LegacyWrapper Editor.  Loads Legacy, Visual Basic (v.6) ActiveX Control and
    /// translates messages and data back and forth to DataBlob.
    /// </summary>
    /// <remarks>
    /// A fair amount of this code may be common to any legacy control loader that needs to
    /// translate the data in some manner. It may be possible to extend this code simply
    /// into an all-ways translator, where the control comes vb4, vb5 or vb6 legacy.
    /// </remarks>
    public class LegacyWrapper : Editor, ILegacyEditor
    {
        System.ComponentModel.Container components = null;
        /// <summary>
        /// Created by loadDesigner and targeted by every control call and event hookup, so it stays
        /// null until Initialise has run.
        /// </summary>
        AxHost myControl = null;
        /// <summary>
        /// Pixel sizes filled in by Initialise; the minimums start at 0 and the design sizes start
        /// at this wrapper's own size.
        /// </summary>
        int minHeight;
        int minWidth;
        int designWidth;
        int designHeight;
        string designerControlName = null;

        ControlEvent ceClose;
        ControlEvent ceSave;
        ControlEvent ceStatus;

        #region constructor and initialization
        /// <summary>
        /// constructor
        /// </summary>
        public LegacyWrapper()
        {
            InitializeComponent();
            minWidth = 0;
            minHeight = 0;
            // With InitializeComponent's 704 by 496 size, DesignHeight starts at 496 and
            // DesignWidth at 704, and these stay if the control does not report its own.
            designHeight = this.Height;
            designWidth = this.Width;
        }
        private void InitializeComponent()
        {
            this.Name = "LegacyWrapper";
            this.Size = new System.Drawing.Size(704, 496);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Loads legacy ActiveX control, initializes,
        /// and translates some Data
        /// </summary>
        /// <returns></returns>
        public override bool Initialise()
        {
            bool ok = base.Initialise();
            if (ok)
            {
                System.Drawing.Graphics g = this.CreateGraphics();
                // The control has to exist before the calls below, since each one is sent to
                // myControl.
                this.loadDesigner();
                this.CallControlMethod("set_language", new object[] { this.Language });
                this.minHeight = LegacyUtilities.PixelsFromTwips(System.Convert.ToInt32(this.CallControlMethod("get_MinHeight", null)), g);
                this.minWidth = LegacyUtilities.PixelsFromTwips(System.Convert.ToInt32(this.CallControlMethod("get_MinWidth", null)), g);
                // The design size is optional: a TargetException from either call is swallowed and
                // the sizes not yet read keep their defaults, so a failure on the width call still
                // leaves the new height in place.
                try
                {
                    this.designHeight = LegacyUtilities.PixelsFromTwips(System.Convert.ToInt32(this.CallControlMethod("get_designHeight", null)), g);
                    this.designWidth = LegacyUtilities.PixelsFromTwips(System.Convert.ToInt32(this.CallControlMethod("get_designWidth", null)), g);

                }
                catch (TargetException) { }

                // must attached listeners here
                ceClose = AddEventHandler("CloseDesigner", new System.EventHandler(control_CloseDesigner));
                ceSave = AddEventHandler("SaveMyDataV3", new System.EventHandler(control_SaveMyData));
                ceStatus = AddEventHandler("UpdateStatusString", new System.EventHandler(control_UpdateStatus));
            }
            return ok;
        }
        #endregion

        #region Event handlers from Control

        private void control_CloseDesigner(object sender, EventArgs e)
        {
            Object args = ceClose.EventArgs;
            System.Windows.Forms.MessageBox.Show("Close Designer event raised");
        }
        private void control_SaveMyData(object sender, EventArgs e)
        {
            // The sender is the ControlEvent made by AddEventHandler; the control's dataArray
            // field is converted back to a blob with the current MyDataBlob passed in, and the
            // result replaces MyDataBlob before its status value is shown.
            ControlEvent ce = (ControlEvent)sender;
            Object args = ce.EventArgs;
             Type argsType = args.GetType();
             object dataArrayO = LegacyUtilities.GetObjectField(args, "dataArray");
             this.MyDataBlob  = LegacyUtilities.ConvertDataArrayToDataBlob((Array)dataArrayO, this.MyDataBlob);
            System.Windows.Forms.MessageBox.Show("SaveMyData event raised: status " + this.GetJobValue("status").ToString());
        }
        private void control_UpdateStatus(object sender, EventArgs e)
        {
            ControlEvent ce = (ControlEvent)sender;
            Object args = ce.EventArgs;
            Type argsType = args.GetType();
            String statusString = (String)LegacyUtilities.GetObjectField(args, "statusString");
            // The cast to short unboxes, so panelNumber must arrive as a boxed short or an
            // InvalidCastException is thrown.
            short panelNumber = (short)LegacyUtilities.GetObjectField(args, "panelNumber");
            System.Windows.Forms.MessageBox.Show("UpdateStatusString event raised: Panel " + panelNumber + "  StatusText: " + statusString);
            // The panel number is reduced by one, so panel 1 reaches OnStatusStringUpdate as 0.
            this.OnStatusStringUpdate(panelNumber - 1, statusString);
        }

        #endregion

        #region Helpers to Control

        private ControlEvent AddEventHandler(string eventName, EventHandler handler)
        {
            return LegacyUtilities.AddEventHandler(this.myControl, eventName, handler);
        }

        private object CallControlMethod(string methodName, object[] args)
        {
            return LegacyUtilities.CallControlMethod(this.myControl, methodName, args, null);
        }
        /// <summary>
        /// Same as above but with a byRefs flag per argument; the two-argument overload passes null
        /// instead.
        /// </summary>
        private object CallControlMethod(string methodName, object[] args, bool[] byRefs)
        {
            return LegacyUtilities.CallControlMethod(this.myControl, methodName, args, byRefs);
        }
        #endregion
        /// <summary>
        /// Sets data blob as well as sends associated data to the editor
        /// </summary>
        /// <param name="whichDataBlob"></param>
        /// <returns></returns>
        public override bool SetDataBlob(IDataAccessible whichDataBlob)
        {
            // The base call runs first and its result is what gets returned; the blob is then cast
            // to IDataStorable, which throws if it does not implement that, converted to an
            // object[,] and sent through set_MyData with its single argument flagged true.
            bool ret = base.SetDataBlob(whichDataBlob);
            object[,] data = LegacyUtilities.ConvertDataBlobToDataArray((IDataStorable)whichDataBlob);
            this.CallControlMethod("set_MyData", new object[] { data }, new bool[] { true });
             return ret;
        }

        #region Load ActiveX and subclass

        private void loadDesigner()
        {
            Assembly asm;
            AssemblyName name = new AssemblyName();
            // DesignerControlName serves as the assembly CodeBase, so it must be set before
            // Initialise.
            name.CodeBase = this.DesignerControlName;

            asm = Assembly.Load(name);
            Type[] types = asm.GetTypes();
            foreach (Type t in types)
            {
                // Only types whose immediate base is AxHost match; each match is created, added to
                // Controls, initialised and docked to fill the wrapper, and myControl keeps the
                // last one made.
                if (t.BaseType != typeof(UserControl))
                    if (t.BaseType == typeof(AxHost))  // we really only want childs of AxHost - should only be one
                    {
                        myControl = (AxHost)Activator.CreateInstance(t);
                        myControl.Name = "DesignerAX";
                        this.Controls.Add(myControl);
                        myControl.EndInit();
                        myControl.Dock = System.Windows.Forms.DockStyle.Fill;
                    }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the pixel value read in Initialise, or 0 before it runs.
        /// </summary>
        public override int MinHeight
        {
            get
            {
                return this.minHeight;
            }
        }
        public override int MinWidth
        {
            get
            {
                return this.minWidth;
            }
        }

        public override int DesignHeight
        {
            get { return this.designHeight; }
        }
        public override int DesignWidth
        {
            get { return this.designWidth; }
        }

        public string DesignerControlName
        {
            get
            {
                return this.designerControlName;
            }
            set
            {
                this.designerControlName = value;
            }
        }
        #endregion

    }


}
