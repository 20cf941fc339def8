/*
 * Connects the EMG report to the native libraries. IsPrintingReady fetches the print range, colour
 * mode and side, and FillMyoChart plots that range from native samples and then writes zeros back.
 * The other overrides read channel settings and boost texts from the data blob.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MELTAZA.TORTALIN.PRINTING.EMG
{
    /// <summary>
    /// Reads EMG samples, print range, colour mode and carried side from the native ValvoVikCtrl
    /// and RalneRex libraries.
    /// </summary>
    public class ValvoVikPrinting : EMGPrinting
    {
        /// <summary>
        /// These stay -1 until the native call fills them, and FillMyoChart zeros them after
        /// drawing.
        /// </summary>
        private int m_idxFrom, m_idxTo, m_Color, m_Side;

        [DllImport("ValvoVikCtrl", EntryPoint = "GetEMGPrintValues")]
        public static extern byte DLLGetEMGPrintValues(int idx);

        [DllImport("ValvoVikCtrl", EntryPoint = "SetEMGPrintParam")]
        public static extern byte DLLSetEMGPrintParam(ref int from, ref int to, ref int color, ref int amp);

        [DllImport("RalneRex.dll", EntryPoint = "IniProgramGetCurrent")]
        public static extern int MyDllIniProgramGetCurrent(ref int nZbInd, 
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder szBuffer, 
            ref bool bIsStdProg, ref int nStdProgramNo, ref bool bDiffer, byte byLoggingCode);

        [DllImport("RalneRex.dll", EntryPoint = "CarriedAtRightSide")]
        public static extern int MyDllCarriedAtRightSide(ref bool bIsStdProg);

        public ValvoVikPrinting()
        {
            this.EMGFactor = 0.4;
            m_idxFrom = -1;
            m_idxTo = -1;
            m_Color = -1;
            m_Side=-1;
        }

        #region overrides

        protected override double Ch1Setting
        {
            get { return Convert.ToDouble(this.DataBlob.GetPrintValue("CH1Setting", 0)); }
        }

        protected override double Ch2Setting
        {
            get { return Convert.ToDouble(this.DataBlob.GetPrintValue("CH2Setting", 0)); }
        }

        protected override string BoostCaption4printing()
        {
            return (string)this.DataBlob.GetPrintValue("BoostCaption", "boost");
        }

        protected override string BoostLevels4printing(byte byChannel)
        {
            switch (byChannel)
            {
                case 1 : return (string)this.DataBlob.GetPrintValue("CH1boost", "ch1=?");
                case 2 : return (string)this.DataBlob.GetPrintValue("CH2boost", "ch2=?");
                default : return "";
            }
        }

        protected override double GetEMGValue(int idx)
        {
            return DLLGetEMGPrintValues(idx);
        }

        protected override bool IsPrintingReady()
        {
            // The fields are passed by reference and read back. If the call leaves the -1
            // sentinels, -1 < -1 fails and PrepareReports returns null.
            DLLSetEMGPrintParam(ref m_idxFrom, ref m_idxTo, ref m_Color, ref m_Side);
            return m_idxFrom < m_idxTo;
        }

        protected override void FillMyoChart()
        {
            try
            {
                BlackAndWhiteMode = (m_Color == 0);
                // Blocks of 10 samples at 20 ms each give 0.02 s per point; 6 and 5 pick the CH1
                // and CH2 sample within each block.
                DrawMyoChart(10, 20.0F, m_idxFrom, m_idxTo, 6, 5);

                // Zeros are passed back to the native side after drawing. Any exception in the
                // block is caught and dropped, which skips this step and leaves the chart as far
                // as it got.
                m_idxFrom = m_idxTo = m_Color = m_Side = 0;
                DLLSetEMGPrintParam(ref m_idxFrom, ref m_idxTo, ref m_Color, ref m_Side);
            }
            catch (Exception)
            {
                
            }
        }

        protected override void PrepareEMGReport()
        {
            base.PrepareEMGReport();
        }

        #endregion overrides

        protected override void DrawThresholds(object th1, object th2)
        {
            // Ignores the given thresholds and passes nulls, so both threshold lines and their
            // captions are removed.
            base.DrawThresholds(null, null);
        }

        #region .NET accessable public methods

        protected override string AmputationSide
        {
            // Picks one of two translated texts by the native side flag.
            get { return CarriedAtRightSide() ? this.obTranslation.GetTranslation(55197) : this.obTranslation.GetTranslation(55196); }
        }

        public override bool GetPrintData_ProgramName(ref string strElbProgramName)
        {
            int nZbInd = 0 ;
            bool bIsStdProg = false ;
            int nStdProgramNo = 0 ;
            bool bDiffer = false ;
            byte byLoggingCode = 0;
            StringBuilder szString = new StringBuilder(1024);
            szString.Insert(0, "");

            // The 1024-character buffer receives the program name, which is copied out even when
            // the call fails; only a zero return counts as success.
            int ret = MyDllIniProgramGetCurrent(ref nZbInd, szString, ref bIsStdProg, ref nStdProgramNo, ref bDiffer, byLoggingCode);
            strElbProgramName = szString.ToString();

            if (ret != 0)
            {
                return false ;
            }

            return true;
        }

        public bool CarriedAtRightSide()
        {
            bool bIsLeftPrg = false ;
            // The int result is not used; the answer is the bool the native call writes through
            // its reference argument.
            MyDllCarriedAtRightSide(ref bIsLeftPrg) ;
            return bIsLeftPrg;
        }
        #endregion
    }
}
