// Stand-in for the phone's share sheet: prints what each share hands on, as one line.
using System;
using UnityEngine;

public static class SPShareUtility {

	public static void FacebookShare (string text, Texture2D image) {
		Show ("Facebook", text, image);
	}

	public static void TwitterShare (string text, Texture2D image) {
		Show ("Twitter", text, image);
	}

	public static void ShareMedia (string caption, string message) {
		Show ("message", caption, message);
	}

	internal static void Show (string channel, string text, object attachment) {
		Console.WriteLine (("share " + channel + ": " + text + " | " + attachment).Replace ('\n', ' '));
	}
}

public static class SPInstagram {

	public static void Share (Texture2D image, string text) {
		SPShareUtility.Show ("Instagram", text, image);
	}
}
