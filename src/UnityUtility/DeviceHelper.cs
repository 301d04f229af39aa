/*
 * Decides whether the device is a tablet. It first reads Android's screen-layout size through the
 * Java bridge and, if that yields no known size, falls back to comparing the diagonal size in
 * inches with 6.5. The Try methods return false when neither method can decide, and isTablet is
 * then false. It also reads and caches Android's display density.
 */
using UnityEngine;

namespace UnityUtility
{
	public static class DeviceHelper
	{
		public const float MIN_SIZE_TABLET_INCHES = 6.5f;

		/// <summary>
		/// A value of -1 means the density has not been read yet.
		/// </summary>
		private static float ratioCache = -1f;

		public static bool TryCheckIsTablet(out bool isTablet)
		{
			isTablet = false;

			// The native answer wins, and screen size is used only when the native lookup fails.
			if (TryCheckWithAndroidNativeIfCurrentDeviceIsTablet(out isTablet))
				return true;

			if (TryCheckIfTabletByScreenSize(out isTablet))
				return true;
			
			return false;
		}

		// Returns screen size, in inches, of the device screen
		public static float GetDiagonalWidthInInches()
		{
			// Unity reports a dpi of 0 when it is unknown, and dividing by it would give no usable
			// size.
			bool hasDPIInfo = Screen.dpi != 0;
			if (!hasDPIInfo) 
			{
				Debug.LogWarning("Screen size could not be determineded for current device");
				return 0;
			}

			float diagonalWidthInPixels = GetDiagonalWidthInPixels();
			float sizeInInches = diagonalWidthInPixels / Screen.dpi;
			return sizeInInches;
		}

		public static float GetDiagonalWidthInPixels()
		{
			// For example, 1080 by 1920 pixels gives the square root of 4852800, about 2202.9
			// pixels, which at 400 dpi is about 5.5 inches and so is below the tablet threshold.
			float diagonalWidthInPixels = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height);
			return diagonalWidthInPixels;
		}
		
		static bool TryCheckIfTabletByScreenSize(out bool isTablet)
		{
			isTablet = false;

            float screenSizeInInches = GetDiagonalWidthInInches();

			// A size of 0 means there was no dpi data, so the caller is told this check could not
			// decide.
			if (screenSizeInInches <= 0)
				return false;
				
			isTablet = GetDiagonalWidthInInches() >= MIN_SIZE_TABLET_INCHES;
			return true;
		}

		/// <summary>
		/// Values are named after Android's Configuration screen-layout size constants.
		/// </summary>
		enum Configuration 
		{
			SCREENLAYOUT_SIZE_UNDEFINED = 0x00000000, 
			SCREENLAYOUT_SIZE_SMALL = 0x00000001,
			SCREENLAYOUT_SIZE_NORMAL = 0x00000002, 
			SCREENLAYOUT_SIZE_LARGE = 0x00000003, 
			SCREENLAYOUT_SIZE_XLARGE = 0x00000004
		}
		
		static bool TryCheckWithAndroidNativeIfCurrentDeviceIsTablet(out bool isTablet)
		{
			int screenLayout = (int)Configuration.SCREENLAYOUT_SIZE_UNDEFINED;
		
			isTablet = false;
			// Off Android, or if any Java call fails, the layout stays undefined.
			try 
			{
				AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaObject resources = currentActivity.Call<AndroidJavaObject> ("getResources");
				AndroidJavaObject configuration = resources.Call<AndroidJavaObject>("getConfiguration");
				screenLayout = configuration.Get<int>("screenLayout");
			}
			catch 
			{
				screenLayout = (int)Configuration.SCREENLAYOUT_SIZE_UNDEFINED;
			}
			
			// The raw value is compared as is: 3 and 4 count as tablets, 1 and 2 as phones, and
			// anything else, including 0, makes the method return false.
			switch (screenLayout)
			{
				case (int)Configuration.SCREENLAYOUT_SIZE_LARGE:
				case (int)Configuration.SCREENLAYOUT_SIZE_XLARGE:
					isTablet = true;
					break;
					
				case (int)Configuration.SCREENLAYOUT_SIZE_NORMAL:
				case (int)Configuration.SCREENLAYOUT_SIZE_SMALL:
					isTablet = false;
					break;
					
				default:
					isTablet = false;
					return false;
			}
			
			return true;
		}

		/// <summary>
		/// Returns Android's DisplayMetrics density, querying it once and then serving the cached
		/// value.
		/// </summary>
		public static float DevicePointToPixelRatio()
		{
			if(ratioCache != -1)
				return ratioCache;

			// Set before the Java calls, so if they throw, later calls return 1 from the cache.
			ratioCache = 1;
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject windowManager = currentActivity.Call<AndroidJavaObject>("getWindowManager");
			AndroidJavaObject display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
			AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");

			display.Call("getMetrics", new object[]{metrics});
			ratioCache = metrics.Get<float>("density");
			return ratioCache;
		}
	}
}
