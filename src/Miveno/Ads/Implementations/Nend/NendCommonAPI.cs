/*
 * Holds the lazily created handle to the Nend Java plugin class that the Nend API classes share.
 * It also folds an array of gravity flags into the single integer that the plugin is sent.
 */
using UnityEngine;

namespace Miveno.Ads.Implementations.Nend
{

	public static class NendCommonAPI
	{
		public enum Gravity
		{
			LEFT = 0x1, TOP = 0x2, RIGHT = 0x4, BOTTOM = 0x8,
			CENTER_VERTICAL = 0x10, CENTER_HORIZONTAL = 0x20,
		};

		internal static AndroidJavaClass plugin;
		internal static AndroidJavaClass Plugin {
			get {
				// Created once, then reused by every later call.
				if (plugin == null) {
					plugin = new AndroidJavaClass("net.nend.unity.plugin.NendPlugin");
					if (plugin == null) {
						throw new System.ApplicationException ("AndroidJavaClass(net.nend.unity.plugin.NendPlugin) could not be not found.");
					}
				}
				return plugin;
			}
		}

		/// <summary>
		/// ビット演算結果を取得する
		/// </summary>
		/// <returns>ビット演算結果</returns>
		public static int GetBitGravity(NendCommonAPI.Gravity[] gravity)
		{
			// ORs each flag into result. For example, {LEFT, TOP} gives 0x1|0x2 = 3, repeated
			// flags change nothing, and an empty array gives 0.
			int result = 0;
			foreach(int bit in gravity)
			{
				result = result | bit;
			}
			return result;
		}

	}
}
