// Stand-in for the analytics service: prints each design event that it would send.
using System;

public static class GA {

	public static class API {

		public static class Design {

			public static void NewEvent (string eventName) {
				Console.WriteLine ("analytics " + eventName);
			}

			public static void NewEvent (string eventName, float value) {
				Console.WriteLine ("analytics " + eventName + " " + value);
			}
		}
	}
}
