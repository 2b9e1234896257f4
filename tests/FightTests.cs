using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FightTests : HostTest
{
    static GameObject Hero => MainCharacterController.Instance.gameObject;
    static GameObject Boss(int id) => Find("listBoss[" + id + "](Clone)");

    /// <summary>The fight of the level, where a boss's hit kills the hero.</summary>
    void Die(int level)
    {
        ToGamePlay(level);
        Post(EventID.OnSkillBoss, 5000);
    }

    [Fact]
    public void FightSetsUpTheSavedHeroAndTheLevelsBoss()
    {
        PlayerPrefs.SetInt("ShopManageridSelectCard", 2);
        ToGamePlay(3);
        string shown = Run("show");
        // The backreference \1 makes both background layers show the same sprite, whichever of 0
        // to 4 it is.
        Assert.Matches(@"bg\[0\] sprite=listSpriteBG\[([0-4])\]\nbg\[1\] sprite=listSpriteBG\[\1\]", shown);
        Assert.Contains("iconMainCharacter fill=1 sprite=listIconMain[2]\niconBoss fill=1 sprite=listIconBoss[3]", shown);
        Assert.Contains("barHpMC fill=1\nbarManaMC fill=1\nbarHpBoss fill=1", shown);
        Assert.Contains("listMain[2](Clone) at=(-5.0, 0.0)", shown);
        Assert.Contains("listBoss[3](Clone) at=", shown);
    }

    [Fact]
    public void LevelsMapToBossesAndBossFiveIsTurned()
    {
        foreach ((int level, int boss) in new[] { (5, 5), (12, 4), (13, 5), (20, 4) })
        {
            Start();
            ToGamePlay(level);
            Assert.Single(Engine.objects, o => o.tag == "boss");
            // A y of 1 is a half turn about the up axis: AngleAxis(180, up) gives (0, 1, 0, 0),
            // since sin 90° is 1.
            Assert.Equal(boss == 5 ? 1f : 0f, Boss(boss).transform.rotation.y, 3);
            Assert.Equal("listIconBoss[" + boss + "]", Find("iconBoss").GetComponent<UnityEngine.UI.Image>().sprite.name);
        }
    }

    [Fact]
    public void AFingerOnTheLeftPullsTheHeroOneUnitBelowIt()
    {
        ToGamePlay();
        // A 1280x720 screen with orthographic size 5 makes a pixel 10/720 units. For a camera at
        // the origin, (300, 500) lies near (-4.72, 1.94), and one unit below rounds to (-4.7,
        // 0.9). A finger right of the centre, at x 1000, leaves the hero where it is.
        Assert.Contains("listMain[0](Clone) at=(-4.7, 0.9)", Run("drag 300 360 300 500 0.5", "drag 300 500 300 500 1", "show"));
        Assert.Contains("listMain[0](Clone) at=(-4.7, 0.9)", Run("drag 1000 500 1000 100 1", "show"));
    }

    [Fact]
    public void SkillsSpendManaThatComesBackEverySecond()
    {
        ToGamePlay();
        // Ten casts empty the bar, so the eleventh click fires nothing and ten shots remain.
        for (int i = 0; i < 11; i++) Run("click MainCharacterManager BtnSkill 0");
        Assert.Contains("barManaMC fill=0\n", Run("show"));
        Run("wait 0.65");
        Assert.Equal(10, Count("maincharacter_skill"));
        // The bar reads 0.1 at 1.05 s and 0.2 at 2.05 s after emptying, a tenth per second.
        Assert.Contains("barManaMC fill=0.1\n", Run("wait 0.4", "show"));
        Assert.Contains("barManaMC fill=0.2\n", Run("wait 1", "show"));
    }

    [Fact]
    public void SkillFourHealsFullyThenShadesItsButtonFor20Seconds()
    {
        ToGamePlay();
        // A 500 hit halves the hero's health; skill 3 then leaves 0.6 mana.
        Post(EventID.OnSkillBoss, 500);
        Run("click MainCharacterManager BtnSkill 3");
        Assert.Contains("barHpMC fill=0.5\nbarManaMC fill=0.6\n", Run("wait 0.5", "show"));
        Assert.Contains("\nshadownBtn4\n", Run("click MainCharacterManager BtnSkill 4", "show"));
        Assert.Contains("barHpMC fill=1\nbarManaMC fill=1\n", Run("wait 1.35", "show"));
        // The shade is still up 19.85 s after skill 4 and gone by 20.05 s.
        Assert.Contains("\nshadownBtn4\n", Run("wait 18.5", "show"));
        Assert.DoesNotContain("\nshadownBtn4\n", Run("wait 0.2", "show"));
    }

    [Fact]
    public void ProjectilesHitTheOtherFighterExceptThroughArmour()
    {
        ToGamePlay();
        Run("click MainCharacterManager BtnSkill 2", "wait 2.5");
        // One skill 2 shot takes 12% of the boss's health.
        Assert.Contains("barHpBoss fill=0.88\n", Run("show"));
        Assert.Equal(0, Count("maincharacter_skill"));
        Post(EventID.OnPickItem, 4);
        // Boss damage gets through only once the ten seconds of armour have passed.
        Assert.Contains("barHpMC fill=1\n", Run("wait 9.9", "show"));
        Assert.DoesNotContain("barHpMC fill=1\n", Run("wait 10", "show"));

        // A hero armoured by its stats keeps its armour after a pickup's ten seconds.
        Start();
        // The stats sit in a private static field of Scenes. They are set before ToGamePlay so the
        // hero starts armoured.
        StatCharacterList stats = (StatCharacterList)typeof(Host).Assembly.GetType("Scenes").GetField("statCharacterList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        stats.statCharacterInformation[0].isArmor = true;
        ToGamePlay();
        Post(EventID.OnPickItem, 4);
        Run("wait 10.1");
        Post(EventID.OnSkillBoss, 100);
        Assert.Contains("barHpMC fill=1\n", Run("show"));
    }

    [Fact]
    public void ProjectilesClashByTheirRules()
    {
        ToGamePlay();
        GameObject[] heroSkills = Field<GameObject[]>(MainCharacterController.Instance, "listSkill");
        GameObject[] bossSkills = Field<GameObject[]>(Boss(0).GetComponent<BossController>(), "listSkill");
        // Each row gives the hero skill, the boss skill, and which shot is still active after they
        // meet. The shots start four units apart at the same height.
        foreach ((int hero, int boss, bool heroLives, bool bossLives) in new[] { (0, 0, false, false), (2, 0, true, false), (0, 1, false, true), (2, 1, false, false) })
        {
            GameObject heroShot = SmartPool.Spawn(heroSkills[hero], new Vector3(-2, -4, 0), Quaternion.identity);
            GameObject bossShot = SmartPool.Spawn(bossSkills[boss], new Vector3(2, -4, 0), Quaternion.identity);
            Run("wait 0.5");
            Assert.Equal((heroLives, bossLives), (heroShot.activeSelf, bossShot.activeSelf));
            // Both shots go back to the pool so the next pair meets alone.
            SmartPool.Despawn(heroShot);
            SmartPool.Despawn(bossShot);
        }
    }

    [Fact]
    public void APooledProjectileIsReusedAndResetUntilASceneLoad()
    {
        ToGamePlay();
        GameObject prefab = Field<GameObject[]>(MainCharacterController.Instance, "listSkill")[0];
        GameObject shot = SmartPool.Spawn(prefab, new Vector3(0, -4, 0), Quaternion.identity);
        Run("wait 1");
        SmartPool.Despawn(shot);
        Assert.Same(shot, SmartPool.Spawn(prefab, new Vector3(0, -4, 0), Quaternion.identity));
        // A respawned shot starts again with a lifetime of 2, so it is inactive 2.1 s later.
        Assert.Equal(2f, Field<float>(shot.GetComponent<SkillController>(), "lifeTime"));
        Run("wait 2.1");
        Assert.False(shot.activeSelf);
        Run("click PopupPause ClickBtnHome", "wait 0.1");
        GameObject fresh = SmartPool.Spawn(prefab, new Vector3(0, -4, 0), Quaternion.identity);
        // Loading a scene destroys pooled copies. A destroyed object compares equal to null, and
        // the pool makes a new one.
        Assert.True(shot == null);
        Assert.NotSame(shot, fresh);
    }

    [Fact]
    public void TheBossMovesBetweenItsPointsAndFires()
    {
        ToGamePlay();
        Transform boss = Boss(0).transform;
        Run("wait 1.2");
        // Only x and y are compared. The boss rests on one of the first eight points and has not
        // fired within 1.2 s.
        Assert.Contains(BossManager.Instance.listPos.Take(8), p => p.position.x == boss.position.x && p.position.y == boss.position.y);
        Assert.Equal(0, Count("boss_skill"));
        Run("wait 0.4");
        Assert.True(Count("boss_skill") > 0);
    }

    [Fact]
    public void ChooseWeighsEachIndexByItsShare()
    {
        ToGamePlay();
        BossController boss = Boss(0).GetComponent<BossController>();
        MethodInfo choose = typeof(BossController).GetMethod("Choose", BindingFlags.Instance | BindingFlags.NonPublic);
        // 2000 draws at 0.7 expect 1400 zeros, with a standard deviation near 20.5, so 1300 to
        // 1500 allows about five deviations. A zero weight is never chosen.
        int zeros = Enumerable.Range(0, 2000).Count(i => (float)choose.Invoke(boss, new object[] { new[] { 0.7f, 0.3f } }) == 0);
        Assert.InRange(zeros, 1300, 1500);
        Assert.Equal(1f, choose.Invoke(boss, new object[] { new[] { 0f, 1f } }));
        Assert.Equal(0f, choose.Invoke(boss, new object[] { new[] { 1f, 0f } }));
    }

    [Fact]
    public void WinningShowsTheBonusAndLeadsToTheNextLevelsBoss()
    {
        ToGamePlay();
        // At most 600 rounds of 0.1 s, one minute of fight.
        for (int i = 0; i < 600 && Find("popupWin") == null; i++) Run("click MainCharacterManager BtnSkill 0", "wait 0.1");
        string won = Run("show");
        Assert.Contains("txtNameBoss1 text=\"Picolu\"\ntxtCoin1 text=\"1000$\"", won);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectManageridLevel"));
        // 1100 is the 100 coins held before the fight plus the 1000 bonus.
        Assert.True(Coin.coin >= 1100);
        // The next scene loads between 4.8 and 5.1 s after the win.
        Assert.DoesNotContain("scene SelectLevel", Run("wait 4.8"));
        Assert.Contains("scene SelectLevel", Run("wait 0.3"));
        Run("wait 5.3");
        Assert.NotNull(Boss(1));
    }

    [Fact]
    public void ChainLevelsBringTheNextBossesBeforeTheWin()
    {
        // Each row gives the level, the bosses fought in turn, and their names as the win popup
        // writes them, the third on a new line.
        foreach ((int level, int[] chain, string names) in new[] { (8, new[] { 0, 1 }, "Picolu + CaRuck"), (15, new[] { 7, 0 }, "Brolu + Picolu"), (18, new[] { 2, 3, 4 }, "Geru + Friezu\n + Mabuu") })
        {
            Start();
            ToGamePlay(level);
            foreach (int boss in chain)
            {
                Assert.NotNull(Boss(boss));
                Assert.Null(Find("popupWin"));
                Post(EventID.OnSkillMainCharacter, 100000);
                Run("wait 0.1");
                // A second hit before the death sequence ends starts no second one.
                Post(EventID.OnSkillMainCharacter, 100000);
                Assert.Single(Engine.objects, o => !o.destroyed && o.activeInHierarchy && o.name == "effect(Clone)");
                // 1.3 s in all lets the death finish before the next boss.
                Run("wait 1.2");
            }
            Assert.Contains("txtNameBoss1 text=\"" + names + "\"", Run("show"));
        }
    }

    [Fact]
    public void WinBonusAndNamesFollowTheLevel()
    {
        PlayerPrefs.SetInt("SelectManageridLevel", 3);
        ToGamePlay(3);
        PopupGameOver.Instance.ShowPopupWin();
        string shown = Run("show");
        int seconds = int.Parse(Find("txtTimeLife1").GetComponent<UnityEngine.UI.Text>().text.TrimEnd('s'));
        // At level 3 the bonus is 6000 less 10 per second shown, so 12 s gives 5880.
        Assert.Contains("txtNameBoss1 text=\"Friezu\"\ntxtCoin1 text=\"" + (6000 - seconds * 10) + "$\"", shown);
        Assert.Equal(100 + 6000 - seconds * 10, Coin.coin);
    }

    [Fact]
    public void LosingShowsTheLosePopupAndReplayGoesOneLevelBack()
    {
        Die(2);
        Run("wait 0.5");
        // For 0.5 s after the fatal hit, time runs at half speed. The lose popup shows by 3 s with
        // time back to normal.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.DoesNotContain("\npopupLose\n", Run("show"));
        string lost = Run("wait 2.5", "show");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("\npopupLose\n", lost);
        Assert.Contains("\ntxtNameBoss text=\"Geru\"\n", lost);
        Assert.Equal("", Field<UnityEngine.UI.Text>(PopupGameOver.Instance, "txtNameBoss1").text);
        Assert.DoesNotContain("listMain[0](Clone)", lost);
        int bonus = int.Parse(Find("txtCoin").GetComponent<UnityEngine.UI.Text>().text.TrimEnd('$'));
        // Losing pays a bonus of 200 to 300 coins.
        Assert.InRange(bonus, 200, 300);
        Assert.Equal(100 + bonus, Coin.coin);
        Post(EventID.OnSkillMainCharacter, 100000);
        // A hit on the boss after losing brings no win.
        Assert.DoesNotContain("\npopupWin\n", Run("wait 1.5", "show"));
        Run("click PopupGameOver BtnReplay");
        // Replay after losing level 2 saves level 1, one back.
        Assert.Equal(1, PlayerPrefs.GetInt("SelectManageridLevel"));
        Assert.Contains("scene SelectLevel", Run("wait 2"));
    }

    [Fact]
    public void LosePopupMenuKeepsLevelZero()
    {
        Die(0);
        Run("wait 3", "click PopupGameOver BtnMenu");
        // Leaving for the menu after losing level 0 keeps the saved level at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("SelectManageridLevel"));
        Assert.Contains("scene Menu", Run("wait 2"));
    }

    [Fact]
    public void LosePopupExitAsks()
    {
        Die(0);
        string asked = Run("wait 3", "click PopupGameOver BtnExit", "show");
        Assert.Contains("\npopupExit\n", asked);
        Assert.DoesNotContain("\npopupLose\n", asked);
        Assert.Contains("\npopupLose\n", Run("click PopupExitController ClickBtnNo", "wait 0.1", "show"));
        // Answering no to the exit question brings back the lose popup at normal speed.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PickupsDriftInAndExpireUntouched()
    {
        ToGamePlay();
        Run("wait 9.9");
        // No pickup shows before 9.9 s. One shows by 14 s between x 0 and 7, drifts 1.5 units left
        // per second, and is inactive ten seconds later.
        Assert.DoesNotContain("listItem[", Run("show"));
        Run("wait 4.1");
        GameObject item = Engine.objects.Single(o => o.name.StartsWith("listItem[") && o.activeSelf);
        float x = item.transform.position.x;
        Assert.InRange(x, 0, 7);
        Run("wait 1");
        Assert.Equal(x - 1.5f, item.transform.position.x, 1);
        Run("wait 10");
        Assert.False(item.activeSelf);
    }

    [Fact]
    public void EachPickupTouchingTheHeroHasItsEffect()
    {
        ToGamePlay();
        GameObject[] items = Field<GameObject[]>(Find("ItemManager").GetComponent<ItemManager>(), "listItem");
        Post(EventID.OnSkillBoss, 500);
        Run("click MainCharacterManager BtnSkill 3", "wait 0.5");
        // Pickup 0 refills health only, leaving mana at 0.6; pickup 1 then refills mana.
        foreach ((int id, string shows) in new[] { (0, "barHpMC fill=1\nbarManaMC fill=0.6\n"), (1, "barHpMC fill=1\nbarManaMC fill=1\n") })
        {
            SmartPool.Spawn(items[id], Hero.transform.position, Quaternion.identity);
            string shown = Run("wait 0.1", "show");
            Assert.Contains(shows, shown);
            Assert.Contains("\neffectItem[" + id + "]\n", shown);
        }
        SmartPool.Spawn(items[3], Hero.transform.position, Quaternion.identity);
        Assert.Contains("\neffectItem[3]\n", Run("wait 0.1", "show"));
        // Pickup 3 adds 100 coins to the 100 already held.
        Assert.Equal(200, Coin.coin);
        SmartPool.Spawn(items[4], Hero.transform.position, Quaternion.identity);
        Assert.Contains("\neffectItem[4]\n", Run("wait 0.1", "show"));
        Assert.True(Field<bool>(MainCharacterController.Instance, "isArmor"));
        // Armour from pickup 4 ends, along with its effect, within ten seconds.
        Assert.DoesNotContain("\neffectItem[4]\n", Run("wait 10", "show"));
        Assert.False(Field<bool>(MainCharacterController.Instance, "isArmor"));
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndHomeGoesToMenu()
    {
        ToGamePlay();
        Transform boss = Boss(0).transform;
        string paused = Run("click PopupPause ClickBtnPause", "show");
        Assert.Contains("\npopup\n", paused);
        Assert.Contains("\nshadow\n", paused);
        Vector3 at = boss.position;
        Run("wait 3");
        // While paused, the boss keeps its place for 3 s.
        Assert.Equal((at.x, at.y), (boss.position.x, boss.position.y));
        Assert.DoesNotContain("\npopup\n", Run("click PopupPause ClickBtnResume", "show"));
        Assert.Equal(1, Time.timeScale);
        Run("click PopupPause ClickBtnPause");
        Assert.Contains("scene Menu", Run("click PopupPause ClickBtnHome", "wait 0.1"));
        // Going home from pause also puts time back to speed 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AGiftVideoGivesThreeHundredCoins()
    {
        ToGamePlay();
        Assert.Contains("\nEffectGiftButton\n", Run("show"));
        Assert.Contains("\nDlogQuestion\n", Run("click ControlAdvertisementGamePlay ButtonGift", "show"));
        // The question dialog stops time until it is answered.
        Assert.Equal(0, Time.timeScale);
        string watched = Run("click ControlAdvertisementGamePlay ButtonYes", "show");
        Assert.Contains("ad: rewarded video shown", watched);
        Assert.Contains("\nDlogCongratulate\n", watched);
        Assert.DoesNotContain("\nEffectGiftButton\n", watched);
        Assert.Equal(4, PlayerPrefs.GetInt("AdvertisementManagernumberWatchDay"));
        Run("click ControlAdvertisementGamePlay ButtonConfirmReward");
        // 400 is 100 coins plus the 300 reward.
        Assert.Equal(400, Coin.coin);
        Assert.Equal(1, Time.timeScale);
        Run("click ControlAdvertisementGamePlay ButtonGift", "click ControlAdvertisementGamePlay ButtonNo");
        Assert.DoesNotContain("\nDlogQuestion\n", Run("show"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GiftNoticesTellWhyNoVideoShows()
    {
        ToGamePlay();
        for (int i = 0; i < 5; i++)
            Run("click ControlAdvertisementGamePlay ButtonGift", "click ControlAdvertisementGamePlay ButtonYes", "click ControlAdvertisementGamePlay ButtonConfirmReward");
        // 100 coins plus five rewards of 300 make 1600. A sixth try gets the day's-limit notice.
        Assert.Equal(1600, Coin.coin);
        Assert.Contains("NotificationText text=\"YOU HAVE FINISHED VIEWING THE DAY\"", Run("click ControlAdvertisementGamePlay ButtonGift", "wait 1.5", "show"));
        // With one view allowed again and a new ad object, the connection notice shows instead; it
        // lasts between 1.9 and 2.1 s.
        AdvertisementManager.instance.numberWatchDay = 1;
        AdvertisementManager.instance.rewardBasedVideoAd = new GoogleMobileAds.Api.RewardBasedVideoAd();
        Assert.Contains("NotificationText text=\"YOU NEED CHECK INTERNET CONNECTION\"", Run("click ControlAdvertisementGamePlay ButtonGift", "wait 1.9", "show"));
        Assert.DoesNotContain("\nNotification\n", Run("wait 0.2", "show"));
    }

    [Fact]
    public void TheWinSoundDipsTheMusicFirst()
    {
        ToGamePlay();
        Post(EventID.OnSkillMainCharacter, 100000);
        Assert.Contains("listAudioSource[3] played=listAudioClip[8]", Run("show"));
        AudioSource music = SoundManager.Instance.listAudioSource[0];
        // The music fades to silence within 1.5 s of the win. Its next clip starts by 1.65 s, and
        // the volume is back up by 2 s.
        Run("wait 1.5");
        Assert.Equal(0, music.volume, 1);
        Assert.DoesNotContain("listAudioSource[0] played=", Run("show"));
        Assert.Contains("listAudioSource[0] played=listAudioClip[6]", Run("wait 0.15", "show"));
        Run("wait 0.35");
        Assert.Equal(1, music.volume, 1);
    }
}
