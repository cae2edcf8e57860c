// Stand-in for the PRIDALIN Android device services (local notifications, pause on phone call, whether the maker's store app is installed).
using System.Collections.Generic;

namespace PRIDALIN
{
	public class PRIDALINAndroidNotification
	{
		static PRIDALINAndroidNotification instance;
		public static PRIDALINAndroidNotification Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PRIDALINAndroidNotification();
				}
				return instance;
			}
		}

		/// <summary>
		/// "title: message" of each notification scheduled (the example prints them).
		/// </summary>
		public List<string> Scheduled = new List<string>();

		public void ScheduleLocalNotification(string title, string message)
		{
			Scheduled.Add(title + ": " + message);
		}
	}

	public class PRIDALINAndroidProcedures
	{
		static PRIDALINAndroidProcedures instance;
		public static PRIDALINAndroidProcedures Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PRIDALINAndroidProcedures();
				}
				return instance;
			}
		}

		/// <summary>
		/// Set once the game asked to be paused on a phone call.
		/// </summary>
		public bool PauseOnCallSetUp;

		public void SetUpPauseOnCall()
		{
			PauseOnCallSetUp = true;
		}
	}

	public static class PRIDALINAdMobConstants
	{
		/// <summary>
		/// The maker's store app is not on this device.
		/// </summary>
		public static readonly bool isPRIDALINStoreInstalled = false;
	}
}
