// Tests of Root itself (job 25's options; job 3's home is in JobsHomeHubTests): the start's own Root, its screens
// opened by the buttons that a player presses.
using Host;
using Xunit;

namespace Maken.Tests
{
	public class JobsRootTests : RootFixture
	{
		public JobsRootTests(Xunit.Abstractions.ITestOutputHelper output) : base(output) { }

		[Fact]
		public void OptionsAreSavedOnLeaving()
		{
			Menus.GameMenu.OnOptionClick();
			var option = OptionEngine.OptionScene.Instance;
			Assert.True(game.RunUntil(() => option.IsEnable && OptionEngine.OptionScene.UI.IsActive, 300));
			Assert.False(HomeEngine.HomeScene.Instance.IsEnable);
			// The BGM slider moved to 0.3 and let go, then the back button: Root goes home again.
			object config = OptionEngine.OptionScene.UI.Configuration;
			Kit.Set(Kit.Get(config, "bgmSlider"), "value", 0.3f);
			Kit.Call(config, "SetVolumeBGM");
			option.OnBack();
			Assert.True(game.RunUntil(() => HomeEngine.HomeScene.State.IsHomeTop && option.IsWait, 600));
			// The next login brings back the saved settings.
			Model.LoginResult login = null;
			ApiCall.Login(Nordatro.PersonalData.UUID, "test", "test", AppVersion.VersionName, r => login = r);
			Assert.True(game.RunUntil(() => login != null, 300));
			Assert.Equal(30, login.bgm_volume);
		}
	}
}
