// Sharing on social networks: on a desktop build the controller reports success
// without posting, as its code says; the capture it shares is written at its creation, and without
// it the share reports failure.
using System.IO;
using UnityEngine;
using Xunit;

public class SocialTests : GameTest
{
	[Fact]
	public void sharingOnADesktopBuildReportsSuccessWithoutPosting()
	{
		TallenorSocialNetworkController social = new TallenorSocialNetworkController();
		string capture = SystemUtil.combinePath(Application.persistentDataPath, Preferences.lastCaptureFileName);
		Assert.True(File.Exists(capture));
		int succeeded = 0, failed = 0;

		social.facebookPreparePostScoreWithCapture("1200 VP", () => succeeded++, () => failed++);
		Assert.Equal(1, succeeded);
		social.facebookPrepareMessageWithLink("1200 VP", () => succeeded++, () => failed++);
		Assert.Equal(2, succeeded);
		social.twitterPrepareMessageWithCapture("1200 VP", () => succeeded++, () => failed++);
		Assert.True(succeeded > 2);
		// the plug-ins were not called: they would have answered with their failure events
		Assert.Equal(0, failed);

		social.deInitialize();
	}

	[Fact]
	public void sharingWithoutTheCaptureFileReportsFailure()
	{
		TallenorSocialNetworkController social = new TallenorSocialNetworkController();
		File.Delete(SystemUtil.combinePath(Application.persistentDataPath, Preferences.lastCaptureFileName));
		int succeeded = 0, failed = 0;

		social.facebookPreparePostScoreWithCapture("1200 VP", () => succeeded++, () => failed++);
		Assert.Equal(1, failed);
		social.twitterPrepareMessageWithCapture("1200 VP", () => succeeded++, () => failed++);
		Assert.Equal(2, failed);
		Assert.Equal(0, succeeded);

		social.deInitialize();
	}
}
