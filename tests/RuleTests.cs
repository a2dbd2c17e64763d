/*
 * Drives the gun upgrade, bullet and reload rules and the zombie counter through the game's static
 * managers after Load(). The gun tests read levels, stats, labels and coins after each call, and
 * the zombie test counts how often the zero event fires.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : GameTest {
	[Fact]
	public void GunStatsStepByLevelUpToTheTopLevelForPriceOverTwentyEach(){
		Load();
		// The shotgun: fire rate 2 to 4, reloading 3 down to 1.5, five levels, price 1500.
		GunData shotgun = Scenes.guns.gunDatas[1];
		Assert.Equal(2, shotgun.FireRate);
		Assert.Equal("+0.5   75", shotgun.labelUpgradeFireRate.text);
		bool top;
		DataManager.AddCoin(75);
		// 75 coins pay for one upgrade, so the second call fails, spawns the warning under the
		// weapon label parent and leaves the level at 1.
		shotgun.UpgradeFireRate(out top);
		shotgun.UpgradeFireRate(out top);
		Assert.Equal(1, shotgun.LvFireRate);
		Assert.True(Under(Scenes.display.labelParentWeapon, "Not Enough Coins(Clone)"));

		DataManager.AddCoin(1000);
		// One fire-rate step gives 2 + 0.5 = 2.5.
		Assert.Equal(2.5f, shotgun.FireRate);
		Assert.Equal("2.5", shotgun.labelFireRate.text);
		for (int i = 0; i < 3; i++){
			shotgun.UpgradeReloading(out top);
			Assert.False(top);
		}
		shotgun.UpgradeReloading(out top);
		Assert.True(top);
		// The fourth upgrade reached the top, so this call leaves the level at 4.
		shotgun.UpgradeReloading(out top);
		Assert.Equal(4, shotgun.LvReloading);
		Assert.Equal(1.5f, shotgun.Reloading);
		Assert.Equal(1075 - 6 * 75, DataManager.coins);
	}

	[Fact]
	public void GunClampsItsTotalAndReloadsWhenBulletsComeToAnEmptyGun(){
		Load();
		Gun gun = GunManager.myGun;
		gun.BulletAdd(5000);
		// The 5000 bullets are clamped to the 999 cap.
		Assert.Equal(999, gun.TotalBulletCount);

		// From wave 12 on, reloading is at its shortest, 0.8 s.
		EndlessWaveManager.currentWave = 30;
		gun.PowerUp();
		// Both counts are emptied so that the next BulletAdd meets an empty gun and starts a
		// reload.
		gun.TotalBulletCount = 0;
		gun.BulletInMagzine = 0;
		gun.BulletAdd(20);
		AssertReloadTakes(gun, 0.8f);
		Assert.Equal(20, gun.BulletInMagzine);
	}

	[Fact]
	public void ZeroEventFiresWhenTheCountComesToZero(){
		int fired = 0;
		ZombieManager.ZombieZero count = () => fired++;
		ZombieManager.WhenZombieIsZero += count;
		try {
			// The count is reset first, so counts left over from earlier tests can't change when
			// it reaches zero.
			ZombieManager.Reset();
			ZombieManager.AddZombieCount();
			ZombieManager.AddZombieCount();
			ZombieManager.ReduceZombieCount();
			Assert.Equal(0, fired);
			ZombieManager.ReduceZombieCount();
			Assert.Equal(1, fired);
		} finally {
			// Removing the handler keeps the static event from counting into later tests.
			ZombieManager.WhenZombieIsZero -= count;
		}
	}
}
