using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;

namespace MELTAZA.Vienna.ElbSftCommon
{
	/// <summary>	
	/// Enumerator Template
	/// </summary>
	public class EnumTempl : IEnumerable, IEnumerator
	{
		/// <summary>
		/// The list starts empty, so Count is 0 and the first MoveNext returns false.
		/// </summary>
		public EnumTempl()
		{
			// Initialisierung
			m_aData = new ArrayList();
		}

		public ArrayList	m_aData;
		/// <summary>
		/// Position -1 means before the first element; Current returns null there.
		/// </summary>
		private	int			m_nPosition = -1;

		/// <summary>
		/// Empty all Windows in List (Only remove Enum!)
		/// </summary>
		public void Clear()
		{
			// Empty List
			m_aData.Clear();
			m_nPosition = -1;
		}

		/// <summary>
		/// returns Count
		/// </summary>
		public int  Count
		{
			get{ return m_aData.Count;}
		}

		/// <summary>
		/// IEnumerator. returns EnumTempl-Class as Enumerator
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// The enumerator is this object itself, so two foreach loops over the same instance
			// share one position and must not be nested.
			return this;
		}

		/// <summary>
		/// Move to next element, resets the Enumerator at the end
		/// </summary>
 		/// <returns>true, until End of Enum</returns>
		public bool MoveNext()
		{
			// The pre-increment moves past the last element; on an empty list the first call
			// already returns false.
			if(++m_nPosition<m_aData.Count)
				return true;
			else
			{
				// The reset at the end lets a later foreach start again from the first element
				// without an explicit Reset call.
				Reset();
				return false;
			}
		}

		/// <summary>
		/// returns the control of the actual arraylist element
		/// </summary>
		public object Current
		{
			get
			{
				// Outside the valid range null is returned instead of throwing, so a stored null
				// element looks the same as no element.
				if (m_nPosition>=0 && m_nPosition<m_aData.Count)
					return m_aData[m_nPosition];
				else 
					return null;
			}
		}

		/// <summary>
		/// Reset position to before 1st element
		/// </summary>
		public void Reset()
		{
			m_nPosition = -1;
		}		
	}

	//************************************************************
	// GalmeLor Common Interface
	//************************************************************
	public abstract class OBCI
	{
		public static Color ClrOrange
		{
			get{return Color.FromArgb(255,250,110,80);}
		}

		public static Color ClrOrangeDark
		{
			get{return Color.FromArgb(255,255,74,35);}
		}

		/// <summary>
		/// These fonts are static and shared by all callers, so they must not be disposed by any
		/// one user.
		/// </summary>
		public static Font OBStdFont = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		public static Font OBStdFontBold = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel, 0);
		public static Font OBTest = new Font("Arial", 16, FontStyle.Bold, GraphicsUnit.Pixel, 0); 
	}
}
