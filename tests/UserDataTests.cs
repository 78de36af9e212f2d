using Xunit;

namespace Tests
{
	public class UserDataTests : GameTest
	{
		[Fact]
		public void FirstInitGivesGoldAndTownOnceOnly()
		{
			User.initUserData();
			Assert.Equal(1000, User.getGold());
			Assert.True(User.getIsOpenTown(0));
			Assert.Equal(0, User.getPlayTown());

			User.initUserData();
			Assert.Equal(1000, User.getGold());
		}
	}
}
