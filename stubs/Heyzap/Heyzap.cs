// Stand-in for the Heyzap ad network: an interstitial, a rewarded video and a banner. No ad is
// served: an ad is ready after a fetch, plays at once when shown, and reports its events to the
// listener in the order an ad would; the console says which ad was shown.
namespace Heyzap
{
	public delegate void AdDisplayListener (string adState, string adTag);

	public static class HeyzapAds
	{
		internal static bool started;

		public static void Start ()
		{
			started = true;
			HZAdUnit.Interstitial.ready = HZAdUnit.Video.ready = false;
		}
	}

	public class HZAdUnit
	{
		public static readonly HZAdUnit Interstitial = new HZAdUnit ("interstitial", true, "show", "hide");
		public static readonly HZAdUnit Video = new HZAdUnit ("rewarded video", true, "show", "audio_starting", "result", "audio_finished", "hide");
		public static readonly HZAdUnit Banner = new HZAdUnit ("banner", false, "loaded");

		/// <summary>Whether the viewer watches a rewarded video to its end.</summary>
		public static bool watchedToEnd = true;

		internal bool ready;
		readonly string kind;
		readonly bool needsFetch;
		readonly string[] states;
		AdDisplayListener listener;

		HZAdUnit (string kind, bool needsFetch, params string[] states)
		{
			this.kind = kind;
			this.needsFetch = needsFetch;
			this.states = states;
		}

		public void SetDisplayListener (AdDisplayListener l) { listener = l; }

		public void Fetch () { ready = HeyzapAds.started; }

		public bool IsAvailable () { return ready || !needsFetch && HeyzapAds.started; }

		public void Show ()
		{
			if (!IsAvailable ()) {
				Tell ("failed");
				return;
			}
			ready = false;
			System.Console.WriteLine ("[ad] " + kind + " shown");
			foreach (string s in states)
				Tell (s != "result" ? s : watchedToEnd ? "incentivized_result_complete" : "incentivized_result_incomplete");
		}

		public void Hide () { Tell ("hide"); }

		void Tell (string state)
		{
			if (listener != null)
				listener (state, "default");
		}
	}
}
