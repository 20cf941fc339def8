/*
 * Fires Tick once Interval milliseconds of its own ticks have added up. It counts them on an inner
 * Windows Forms timer in steps of a tenth of Interval, never below 10 ms. Turning Enabled off
 * clears the count, so switching it off and on restarts the full wait.
 */
using System;
using System.Windows.Forms;

namespace MELTAZA.PETS.OBDeviceRemoting
{
    public class MyTimer
    {
        public event EventHandler Tick;
        private System.Windows.Forms.Timer tmrDeviceTO = new System.Windows.Forms.Timer();
        private Int32 intervalNominal;
        private Int32 interval;
        private Int32 delta;
        private Int32 elapsed;

        public MyTimer ()
	    {
            // Until Interval is set, the nominal value and delta are 0, so every 1000 ms tick
            // fires Tick.
            tmrDeviceTO.Interval = 1000;
		    tmrDeviceTO.Tick += new EventHandler (tmrDeviceTO_Tick);            
	    }

        /// <summary>
        /// Implements explicit dispose pattern.
        /// </summary>
        public void DisposeEx ()
        {
            tmrDeviceTO.Tick -= new EventHandler (tmrDeviceTO_Tick);
        }

        public Boolean Enabled
        {
            set
            {
                tmrDeviceTO.Enabled = value;
                if (!value)
                    elapsed = 0;
            }
            get{return tmrDeviceTO.Enabled;}
        }

        public Int32 Interval
        {
            get { return intervalNominal; }
            set
            {
                intervalNominal = value;
                // Example: Interval 1000 ticks every 100 ms and fires on the tenth tick. Interval
                // 50 gives 5, which is raised to 10 ms, so it fires on the fifth tick.
                interval = value / 10;
                if (interval < 10)
                    interval = 10;
                delta = interval;
                tmrDeviceTO.Interval = interval;
            }
        }

        private void tmrDeviceTO_Tick(object sender, EventArgs e)
        {
            elapsed += delta;
            if(elapsed >= intervalNominal)
            {
                elapsed = 0;
                if (Tick != null)
                    Tick(this, new EventArgs());
            }
        }


        
    }
}
