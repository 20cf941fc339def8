/*
 * Implements a button that keeps firing an auto-scroll callback while the left mouse button is
 * held down, and speeds up over time. WndProc starts a WinForms timer on button-down and stops it
 * on button-up. Each tick raises AutoScroll with a zero-based tick count. A small state machine in
 * the tick handler moves from a one-second initial delay to slow ticks and then to fast ticks. Any
 * handler can end the sequence early by setting its ref flag.
 */
using System;
using System.Windows.Forms;
namespace OBScrollButton
{
  public enum eKindOfAutoClickInterval
	{
		eAciAutoClickBefore1rst,
		eAciAutoClickPeriodSlow,
    eAciAutoClickPeriodFast
	};

// callback implemented by user to implement auto scroll
  public delegate void CallbAutoScroll(int nZbInd, ref bool bAutoScrollStop);

public class OBScrlBtn : System.Windows.Forms.Button {
// *** Members ***

  private System.Windows.Forms.Timer	m_oBtnTimer;	// timer for autofire

  public event CallbAutoScroll AutoScroll;
  
  private int m_nMsPeriodOfTimeTo1rstAutoClick;	// 1000
  private int m_nMsPeriodBetweenSlowAutoClicks;	// 500
  private int m_nSlowPeriodsEllapsed;	// 0
  private int m_nSlowPeriodCount;	// 4
  private int m_nMsPeriodBetweenFastAutoClicks;	// 300
  private eKindOfAutoClickInterval m_eAcp;	// eAciAutoClickBefore1rst

// *** Constructors ***

  public OBScrlBtn()
  {
    m_oBtnTimer			= new System.Windows.Forms.Timer();
    m_oBtnTimer.Tick		+= new System.EventHandler(this.m_oBtnTimer_Tick);
    m_nMsPeriodOfTimeTo1rstAutoClick= 1000;
    m_nMsPeriodBetweenSlowAutoClicks= 500;
    m_nSlowPeriodCount		= 4;
    m_nMsPeriodBetweenFastAutoClicks= 300;
  }

// *** Methods ***
	
	private void OnAutoScroll(int nZbInd, ref bool bAutoScrollStop)
	{
		if (this.AutoScroll != null)
		{
			this.AutoScroll(nZbInd, ref bAutoScrollStop);
		}
	}

  public void		Initialize()
  {
    m_nSlowPeriodsEllapsed	= 0;	// 0
    m_eAcp			= eKindOfAutoClickInterval.eAciAutoClickBefore1rst;
    m_oBtnTimer.Interval	= m_nMsPeriodOfTimeTo1rstAutoClick;
  }

  private void	m_oBtnTimer_Tick(object sender, System.EventArgs e)
  { bool bAutoScrollStop = false;
// Worked trace with the constructor defaults: the first tick comes after 1000 ms, passes index 0
// and switches to 500 ms. Slow ticks then pass 1, 2 and 3. After index 3 the count reaches 4, so
// the interval drops to 300 ms for every later tick.
OnAutoScroll(m_nSlowPeriodsEllapsed++, ref bAutoScrollStop);
     if (bAutoScrollStop == true)
     {
     	m_oBtnTimer.Stop();	// make not refire
     	return;
	}

    
    switch(m_eAcp)
    {
      case eKindOfAutoClickInterval.eAciAutoClickBefore1rst:
        // Stop, change Interval, then Start, so the next tick waits the full new period.
        m_oBtnTimer.Stop();	// make not refire
        m_oBtnTimer.Interval	= m_nMsPeriodBetweenSlowAutoClicks;
        m_eAcp			= eKindOfAutoClickInterval.eAciAutoClickPeriodSlow;
        m_oBtnTimer.Start();	// restart
        break;
      case eKindOfAutoClickInterval.eAciAutoClickPeriodSlow:
        if (m_nSlowPeriodsEllapsed >= m_nSlowPeriodCount)
	{
	m_oBtnTimer.Stop();	// make not refire
        m_oBtnTimer.Interval	= m_nMsPeriodBetweenFastAutoClicks;
        m_eAcp			= eKindOfAutoClickInterval.eAciAutoClickPeriodFast;
        m_oBtnTimer.Start();	// restart
	}
        break;
      default:
        break;
    }
  }

  protected override void WndProc(
        ref System.Windows.Forms.Message m)
  {
    if (m.Msg == 0x0201) // start auto n mouse button down
    { 
	this.Initialize();
     	m_oBtnTimer.Start();	// start
    }
    else if (m.Msg == 0x0202)	// stop autofiry if mouse button up
	m_oBtnTimer.Stop();		// make not refire
    
    base.WndProc(ref m);
  }
}
}
