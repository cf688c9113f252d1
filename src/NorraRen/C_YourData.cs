using UnityEngine;

namespace NorraRen
{
/// <summary>
/// Inspector-set ad ids and ad display settings, reached through mc_this after f_Init.
/// </summary>
public class C_YourData : MonoBehaviour
    {
		// -----------------------   COPMMON VARIABLES  --------------------------------

		public static C_YourData mc_this;
		//	 -------------  Admob  ---------------
		[SerializeField] string[]	m_admobBannerId;
		[SerializeField] string[]  	m_admobInterId;
		[SerializeField] string[]  	m_admobRewardId;
		// -------- Настройки отображения рекламы -------------
		public int m_periodThroughWhichWeShowInter; // какие после скольки о		дин раз показывать рекламу
		// --- позиция баннера
		public enum PosBanner {top, down};
		public PosBanner m_posBanner = PosBanner.down;
		

    public void f_Init()
    {
    	// mc_this stays null until f_Init runs; callers reading it earlier throw.
    	mc_this = this;

		// -- вывод информации по переменным --
		for(int i = 0; i < m_admobBannerId.Length; i++)
		{
			print(m_admobBannerId[i]);
		}
		for(int i = 0; i < m_admobInterId.Length; i++)
		{
			print (m_admobInterId[i]);
		}

	}	
	
	// ------------- функции по обращению к переменным ---------------------
	
	public string[] f_GetBannerId()
	{
		return m_admobBannerId;
	}
	public string[] f_GetInterId()
	{
		return m_admobInterId;
	}
	public string[] f_GetRewardId()
	{
		return m_admobRewardId;
	}
	// -------------------------------------------------------
    	
    }
}
