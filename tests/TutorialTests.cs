/*
 * Plays the tutorial scene step by step, checking which covers, texts and buttons show after each
 * cover entry, ProceedTutorial and delay. It then checks that completion pauses the game and is
 * saved, so the covers do not return and selecting a level no longer redirects.
 */
using Xunit;

public class TutorialTests : Play
{
	[Fact]
	public void Tutorial_steps_follow_the_covers_and_its_completion_is_kept()
	{
		Start("Menu.Tutorial", "Tutorial.StartTutorial");
		Assert.True(Shown("Cover1") && Shown("FirstCoverText") && Shown("PauseButton"));
		Assert.False(Shown("Cover2") || Shown("ShootButton") || Shown("TutorialPanel"));
		Run("enter Player Cover1", "wait 1.5");
		Assert.True(Shown("ShootButton") && Shown("ShootText"));
		Assert.False(Shown("FirstCoverText"));
		Run("Tutorial.ProceedTutorial", "wait 1.5");
		Assert.True(Shown("AimText"));
		Assert.False(Shown("ShootText") || Flag("ShootButton", "isPlaying"));
		Run("Tutorial.ProceedTutorial", "wait 1.5");
		Assert.True(Shown("Cover2") && Shown("SecondCoverText"));
		Assert.False(Shown("AimText"));
		// After the second cover, Enemy1 and the second mark show, while the final text stays
		// hidden and empty.
		Run("enter Player Cover2", "wait 2.5");
		Assert.True(Shown("Enemy1") && Shown("Cover2Mark2"));
		Assert.False(Shown("Cover2Mark3") || Shown("FinalMsgText") || Shown("SecondCoverText"));
		Assert.Equal("", Text("FinalMsgText"));
		Run("Tutorial.ProceedTutorial", "wait 2.5");
		Assert.True(Shown("TutorialCompletePanel") && PauseGame.isPause);
		Assert.False(Shown("ControlCanvas"));
		Start("Menu.Tutorial", "Tutorial.StartTutorial");
		Assert.False(Shown("Cover1"));
		// No flag is set in this test, so loading scene 3 shows the tutorial saved its own
		// completion.
		Start("Menu.SelectLevel 3");
		Assert.Equal(3, Scene);
	}
}
