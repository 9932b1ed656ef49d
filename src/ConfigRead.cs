/*
 * Holds one lazily created instance, guarded by a static Mutex, that exposes the defaultDataSource
 * app setting.
 */
using System.Threading;
using System.Collections.Specialized;

namespace SellSystem
{
	public class ConfigRead
	{
		
		private static Mutex m_Mutex=new Mutex();
		private static ConfigRead m_Instace;
		private static NameValueCollection m_colCommandStrings;

		public ConfigRead()
		{
			m_colCommandStrings=System.Configuration.ConfigurationSettings.AppSettings;
		}


		public static ConfigRead GetInstance
		{
			get
			{
				m_Mutex.WaitOne();
				if(m_Instace ==null)
					m_Instace=new ConfigRead();
				m_Mutex.ReleaseMutex();
				return m_Instace;
			}
		}

		public string DefaultDataBase
		{
			get
			{
				// If the key is missing, Get returns null and ToString throws.
				return m_colCommandStrings.Get("defaultDataSource").ToString();
			}
		}
	}
}
