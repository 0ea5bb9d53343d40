/*
 * Checks that the loading screen hands over to level 1 at about four seconds. At the start, "show"
 * reports level 0 with the loading and timer texts. After 3.9 seconds of waiting it is still not
 * level 1. Another 0.2 seconds, 4.1 in all, brings level 1 and removes the loading text.
 */
using Xunit;

namespace Tests
{
	public class LoadingTests
	{
		[Fact]
		public void LoadingScreenHandsOverToLevelOneAfterFourSeconds() { Fresh.Run(LoadingScreenHandsOver); }

		private static void LoadingScreenHandsOver()
		{
			Session session = new Session();
			string before = session.Run("show");
			Assert.Contains("level 0", before);
			Assert.Contains("loading: Loading...", before);
			Assert.Contains("timer: Please wait", before);
			Assert.DoesNotContain("level 1", session.Run("wait 3.9", "show"));
			string after = session.Run("wait 0.2", "show");
			Assert.Contains("level 1", after);
			Assert.DoesNotContain("loading: Loading", after);
			session.NoErrors();
		}
	}
}
