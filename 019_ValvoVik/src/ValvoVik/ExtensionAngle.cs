/*
 * Learns the smallest and largest elbow angle seen during calibration and scales each new angle
 * into the animation range m_byUICtrlMin..m_byUICtrlMax. MotionNotice drives it: rising angles may
 * raise the maximum, falling ones may lower the minimum, and each change of either end recomputes
 * the ratio of angle span to UI span. CalibrationInitialize resets min, max and the last angle
 * before a new calibration.
 */
using System;

namespace ValvoVik
{
  public class ExtensionAngle
  {
    private Byte m_byETAmin;
    private Byte m_byETAmax;
    public Byte m_byUICtrlMin;
    public Byte m_byUICtrlMax;
    public Byte m_byElbMin;
    public Byte m_byElbMax;

    double m_dElbow2UIctrl;

    private Byte m_byLastETA = 0xFF;


    public ExtensionAngle()
    {
      CalibrationInitialize();
    }

    public void CalibrationInitialize()
    {
      // Min starts at 150 and max at 0, so the ratio stays 0, and no frame value is produced,
      // until max rises above min.
      m_byETAmin = 150;
      m_byETAmax = 0;
      m_byLastETA = 0;
    }

    #region CALIBRATION_000000009

    private void CheckMinimumETA( Byte byCurrentETA )
    {
      if ( byCurrentETA < m_byETAmin || m_byETAmin == 0 )
      {
        m_byETAmin = byCurrentETA;
        ComputingElb2UIconversion();
      }
    }
    private void CheckMaximumETA( Byte byCurrentETA )
    {
      if ( byCurrentETA > m_byETAmax || m_byETAmax == 0 )
      {
        m_byETAmax = byCurrentETA;
        ComputingElb2UIconversion();
      }
    }
    #endregion CALIBRATION_000000009





    #region CONVERSION_000000001

    public void ComputingElb2UIconversion()
    {
      m_dElbow2UIctrl = 0;

      // For example, min 50, max 150 and UI range 1..250 give 100 / 249 ≈ 0.402 angle units per UI
      // step.
      if ( m_byETAmax > m_byETAmin && m_byETAmax > 0 && m_byETAmin > 0 )
      {
        m_dElbow2UIctrl = ( (double) ( m_byETAmax - m_byETAmin ) ) / ( (double) ( m_byUICtrlMax - m_byUICtrlMin ) );
      }
    }






    public Byte GetCorrespondingUIanimationCtrlValue( Byte byCurrentETA )
    {
      Byte byUIctrlValue = 0;

      if ( byCurrentETA > 0 && m_dElbow2UIctrl > 0 )
      {
        Byte byCurrentETArebased = (Byte) ( byCurrentETA - m_byETAmin );

        double dPowerDown = m_dElbow2UIctrl;

        // Continuing the example, angle 60 rebases to 10, and 10 / 0.402 ≈ 24.9 rounds to 25
        // before being clamped to the UI range.
        double dUIctrlValue = byCurrentETArebased / dPowerDown;

        Int32 nUIctrlValue = Convert.ToInt32( dUIctrlValue );
        if ( nUIctrlValue < m_byUICtrlMin )
        {
          byUIctrlValue = m_byUICtrlMin;
        }
        else if ( nUIctrlValue > m_byUICtrlMax )
        {
          byUIctrlValue = m_byUICtrlMax;
        }
        else
        {
          byUIctrlValue = (Byte) nUIctrlValue;
        }
      }

      return byUIctrlValue;
    }
    #endregion CONVERSION_000000001




    public Byte MotionNotice( Byte byCurrentETA )
    {
      if ( m_byElbMax < byCurrentETA )
      {
        m_byElbMax = byCurrentETA;
      }

      if ( m_byElbMin > byCurrentETA )
      {
        m_byElbMin = byCurrentETA;
      }


      // Right after a reset the last angle is 0, so the first sample seeds the maximum.
      if ( m_byLastETA == 0 )
      {
        CheckMaximumETA( byCurrentETA );
      }





      // Unchanged angles return 0 so the caller skips redrawing. The direction of travel from the
      // last angle decides which end of the range may move.
      if ( m_byLastETA != byCurrentETA || m_byLastETA == 255 )
      {
        Boolean bComingIn = m_byLastETA < byCurrentETA;

        if ( bComingIn == true )
        {
          CheckMaximumETA( byCurrentETA );
        }
        else
        {
          CheckMinimumETA( byCurrentETA );
        }

        Byte byUIctrlValue = GetCorrespondingUIanimationCtrlValue( byCurrentETA );

        m_byLastETA = byCurrentETA;

        return byUIctrlValue;
      }
      else
      {
        return 0;
      }
    }
  }
}
