// Part of the Google Mobile Ads stand-in (no class of this name in the SDK; the SDK likewise hands its
// events to the main thread): the ads' events are raised here at the next frame's Update, as a real load
// or showing answers later, after the caller has attached its handlers. Lives on a kept object
// "GoogleMobileAds", made when first needed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public partial class AdEventQueue : MonoBehaviour
	{
		List<Action> pending = new List<Action>();

		public static void Post(Action raise)
		{
			AdEventQueue queue = FindObjectOfType<AdEventQueue>();
			if (queue == null)
			{
				var go = new GameObject("GoogleMobileAds");
				DontDestroyOnLoad(go);
				queue = go.AddComponent<AdEventQueue>();
			}
			queue.pending.Add(raise);
		}

		void Update()
		{
			if (pending.Count == 0)
				return;
			List<Action> now = pending;
			pending = new List<Action>();
			foreach (Action raise in now)
				raise();
		}
	}
}
