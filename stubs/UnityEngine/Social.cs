// Stands in for UnityEngine.Social with Unity's local social platform: the local user signs in,
// scores and achievement progress are kept in memory, and the views are reported to the host.
// Answers come at the start of the next frame, as a service's would.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			internal bool signedIn;
			internal List<Action<bool>> waiting;

			public bool authenticated { get { return signedIn; } }
			public string userName { get { return "Local User"; } }

			public void Authenticate(Action<bool> callback)
			{
				if (waiting != null) {
					waiting.Add(callback);
					return;
				}
				waiting = new List<Action<bool>> { callback };
				EngineHost.Post(() => {
					List<Action<bool>> callbacks = waiting;
					waiting = null;
					if (!signedIn) {
						signedIn = true;
						EngineHost.Report("signed in: " + userName);
					}
					foreach (Action<bool> c in callbacks) if (c != null) c(true);
				});
			}
		}

		static LocalUser user = new LocalUser();
		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		public static ILocalUser localUser { get { return user; } }

		static void Answer(Action<bool> callback, bool success)
		{
			if (callback != null) EngineHost.Post(() => callback(success));
		}

		// Keeps the best score per board; fails when the user is not signed in.
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!user.signedIn) {
				Answer(callback, false);
				return;
			}
			long best;
			if (!scores.TryGetValue(board, out best) || score > best) scores[board] = score;
			Answer(callback, true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!user.signedIn) {
				Answer(callback, false);
				return;
			}
			double had;
			if (!achievements.TryGetValue(achievementID, out had) || progress > had) achievements[achievementID] = progress;
			Answer(callback, true);
		}

		public static void ShowLeaderboardUI() { EngineHost.Report("leaderboards shown: " + List(scores)); }
		public static void ShowAchievementsUI() { EngineHost.Report("achievements shown: " + List(achievements)); }

		static string List<T>(Dictionary<string, T> entries)
		{
			if (entries.Count == 0) return "none";
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, T> e in entries) parts.Add(e.Key + "=" + Convert.ToString(e.Value, CultureInfo.InvariantCulture));
			parts.Sort(StringComparer.Ordinal);
			return string.Join(", ", parts);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(System.Action<bool> callback);
	}
}
