/*
 * Holds shared GUI settings: a layer name, the fixed 640x960 authoring resolution, the playing
 * resolution read from CommonFunc on every access, and the ratio between the two on each axis.
 */
using UnityEngine;

namespace GUICommon
{
	public static class Layer
	{
		public static string Name = "GUIObjectLayer";
	}

	public static class EditorResolution
	{
		public static float Width => 640f;

		public static float Height => 960f;

		public static float AspectRatio => Width / Height;
	}

	public static class PlayingResolution
	{
		public static float Width => CommonFunc.ClientWidth;

		public static float Height => CommonFunc.ClientHeight;

		public static float AspectRatio => Width / Height;
	}

	public static class ResolutionScalingRatio
	{
		/// <summary>
		/// For example, a 1280x1920 client gives a ratio of 2 on both axes. Both ratios are
		/// recomputed each time they are read.
		/// </summary>
		public static float Width => PlayingResolution.Width / EditorResolution.Width;

		public static float Height => PlayingResolution.Height / EditorResolution.Height;
	}

	public static class suffixes
	{
		public static string ButtonOverTexture = "_over";
	}
}
