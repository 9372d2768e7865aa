// The HUD in scene ClientUI, logged in as a robot. Each test posts the server's
// messages to MainLoop as the robot-gate link does, runs frames and reads what the widgets show
// (and, playing the server on loopback, what the client sends). Then the rules of LanguageManager and BuffConfig.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test reaches the scene through the static EngineHost, ThreadPool.MainLoop and the
/// ClientDataManager singleton. Each one therefore begins with Hud.Start, directly or through
/// Match, which replaces all three. xUnit runs the methods of one class one after another, so no
/// two tests touch these statics at once.
/// </summary>
public class HudTests
{
    // Red 3 an infantry (200 HP), blue 11 a hero, every robot connected, the bases at 8 and 18.
    static void Match(int robotId, int progress = 4)
    {
        Hud.Start(robotId);
        Hud.BaseSync((int id, ref RobotBaseSyncData b) =>
        {
            // Type 2 is the role shown as a hero; every other slot gets type 1, the bases
            // included.
            b.type = (byte)(id == 11 ? 2 : 1);
            // This is the maximum that the HP bars divide by. For example, 150 on a robot reads as
            // 0.75, and 1500 on a base reads as 0.75 too.
            b.fixHp = id == 8 || id == 18 ? 2000 : 200;
            b.level = 1;
            // These are the limits that the own-robot panel is checked against. A speed of 32 is
            // over 30, a power of 40 is half of 80, and 50 experience is half of the 100 needed.
            b.fixSmallSpeed = 30;
            b.fixSmallHeatEnergy = 100;
            b.fixPower = 80;
            b.fixExpUpgradeNeed = 100;
        });
        // FirstSync is sent after the base data. The tests of the timer, base bars and kill feed
        // pass progress 5 instead of the default 4.
        Hud.FirstSync(progress);
    }

    [Fact]
    public void OwnRobotPanelFollowsTheSync()
    {
        Match(3);
        // Sync gives these values to all sixteen slots, and robot 3's slot is among them.
        Hud.Sync((int id, ref RobotSyncData r) =>
        {
            r.curhp = 150;
            r.cachePower = 30;
            r.curPower = 40;
            r.curSmallSpeed = 32;
            r.curSmallHeatEnergy = 90;
            r.smallBulletsShootCnt = 17;
            r.curExp = 50;
            r.warningCredit = 9;
        });
        // Run steps in 0.05 s frames until the time is reached, so widgets that refresh over time
        // get several updates before anything is read.
        Hud.Run(0.2f);

        HPEnerySlider hp = Hud.One<HPEnerySlider>();
        Assert.Equal("150/200", hp.txt_hp.text);
        // 150 of the fixHp 200 gives 0.75.
        Assert.Equal(0.75f, hp.image_hp.fillAmount);
        // Robot 3 is on the red team, since Hud.Start gives ids below 10 team 1, so it gets the
        // red fill sprite.
        Assert.Equal("hp_fill_red", hp.image_hp.spriteName);
        EnerySlider energy = Hud.One<EnerySlider>();
        // 40 over the fixPower of 80 gives 0.5, and the label prints two decimals followed by "w".
        Assert.Equal("40.00w", energy.txt_enery.text);
        Assert.Equal(0.5f, energy.imgSlider.fillAmount);
        SpeedDisplay speed = Hud.One<SpeedDisplay>();
        Assert.Equal("32.00m/s", speed.textSpeed.text);
        // A speed of 32 against Match's fixSmallSpeed of 30 is expected to be shown in red.
        Assert.Equal(Color.red, speed.textSpeed.color);
        Assert.Equal("17pcs", Hud.One<BulletsDisplay>().textBullets.text);
        RobotIdentifierWidget ident = Hud.One<RobotIdentifierWidget>();
        // The texts are in Chinese because Hud.Start selects language index 0.
        Assert.Equal("红方3号", ident.textRobotID.text);
        Assert.Equal("角色:步兵", ident.textRobotType.text);
        Assert.Equal("Red_infantry_head", ident.imgHeadIcon.spriteName);
        // Experience 50 over fixExpUpgradeNeed 100 gives 0.5.
        Assert.Equal(0.5f, ident.expFill.fillAmount);

        // 20% HP or less blinks the bar; a red card posts its message
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = 30; r.warningCredit = 2; });
        // 30 of 200 is 15%, under the 20% mark. The 0.3 s of frames lets the blink bring alpha
        // below 1.
        Hud.Run(0.3f);
        Assert.Equal("30/200", hp.txt_hp.text);
        Assert.True(hp.image_hp.color.a < 1f);
        // warningCredit falls from 9 to 2 in this sync. The message is searched for among all
        // texts, not only the last one.
        Assert.Contains("红牌警告、再犯规将被罚下!", Hud.Messages());
    }

    [Fact]
    public void BlueRobotShowsItsNumberAndRole()
    {
        // Id 11 is on team 2 (ids of 10 and up) and is the one slot that Match gives type 2.
        Match(11);
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = 200; });
        Hud.Run(0.1f);
        RobotIdentifierWidget ident = Hud.One<RobotIdentifierWidget>();
        // Id 11 is shown as blue number 1, which is 11 less 10.
        Assert.Equal("蓝方1号", ident.textRobotID.text);
        Assert.Equal("角色:英雄", ident.textRobotType.text);
        Assert.Equal("hp_fill_blue", Hud.One<HPEnerySlider>().image_hp.spriteName);
        // curExp stays zero in this sync, so 0 over the fixExpUpgradeNeed of 100 leaves the bar
        // empty.
        Assert.Equal(0f, Hud.One<RobotInfo>().ExpSlider.fillAmount);
    }

    [Fact]
    public void TeamHeadsShowEveryRobot()
    {
        Match(3);
        // Id 12 (blue 2) gets 0 HP and every other slot gets 100.
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = id == 12 ? 0 : 100; });
        Hud.Run(0.1f);
        HeadShootInfo[] heads = Hud.All<HeadShootInfo>().ToArray();
        // Twelve heads are expected, though Sync fills sixteen slots.
        Assert.Equal(12, heads.Length);
        // Numbers repeat across teams, so a head is picked by its shown number and by whether its
        // parent's name holds Red or Blue.
        HeadShootInfo own = heads.Single(h => h.robotId.text == "3" && h.transform.parent.name.Contains("Red"));
        // 100 of 200 gives 0.5.
        Assert.Equal(0.5f, own.robotHP.fillAmount);
        // The own robot's background is green, while blue heads are expected blue.
        Assert.Equal(Color.green, own.robotBG.color);
        Assert.Equal("Red_infantry_head", own.robotHead.spriteName);
        HeadShootInfo blue1 = heads.Single(h => h.robotId.text == "1" && h.transform.parent.name.Contains("Blue"));
        Assert.Equal(Color.blue, blue1.robotBG.color);
        Assert.Equal("Blue_hero_head", blue1.robotHead.spriteName);
        HeadShootInfo blue2 = heads.Single(h => h.robotId.text == "2" && h.transform.parent.name.Contains("Blue"));
        // Blue 2 has 0 HP and is expected to take the gray head instead of the blue one.
        Assert.Equal("Gray_infantry_head", blue2.robotHead.spriteName);
    }

    [Fact]
    public void BaseBarsShowHPAndShields()
    {
        Match(3, 5);
        Hud.Sync((int id, ref RobotSyncData r) =>
        {
            // Only red base 8 drops to 1500, against its fixHp of 2000.
            r.curhp = id == 8 ? 1500 : 200;
            if (id == 8)
            {
                // Buff id 0x0E sits in the base's first buff slot. BuffConfigRules checks this
                // same id against the config table.
                r.buffSlot.buffArray[0].buffId = 0x0E;
            }
        });
        Hud.Run(0.1f);
        HorizontalHPSlider red = Hud.All<HorizontalHPSlider>().Single(s => s.teamID == 1);
        // 1500 / 2000 gives 0.75.
        Assert.Equal(0.75f, red.hpSlider.fillAmount);
        Assert.Equal("基地无敌", red.shiledLabel.text);
        Assert.Equal("defence_100", red.shiledUI.spriteName);
        BaseHPSlider redBar = Hud.All<BaseHPSlider>().Single(s => s.m_teamID == 1);
        Assert.Equal("1500", redBar.textBaseHP.text);
        // While the buff is on, the base bar uses the white sprite.
        Assert.Equal(redBar.spWhite, redBar.hpslider.sprite);

        // the buff ends: the bar turns red again; a hit on the own base posts the message (once
        // 10 s have passed since the last one)
        for (int i = 0; i < 10; i++)
        {
            // Ten syncs without the buff, each followed by one second of frames, give the ten
            // seconds the attack message waits for.
            Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = id == 8 ? 1500 : 200; });
            Hud.Run(1f);
        }
        // Base HP then drops from 1500 to 1000. This is the hit expected to bring the red sprite,
        // hide the shield and post the message.
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = id == 8 ? 1000 : 200; });
        Hud.Run(0.1f);
        Assert.Equal(redBar.spRed, redBar.hpslider.sprite);
        Assert.False(red.shiledUI.gameObject.activeSelf);
        Assert.Equal("1000", red.hpLabel.text);
        Assert.Contains("我方基地正在被攻击", Hud.Messages());
    }

    [Fact]
    public void FixHPZeroShowsAnEmptyBar()
    {
        Hud.Start(3);
        // BaseSync sets only the type, so every fixHp keeps the zero it got from Hud.Zero.
        Hud.BaseSync((int id, ref RobotBaseSyncData b) => { b.type = 1; });
        Hud.FirstSync(4);
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = 100; });
        Hud.Run(0.1f);
        // The text shows the raw 100/0, but every bar is expected to be 0 rather than the result
        // of a division by zero.
        Assert.Equal("100/0", Hud.One<HPEnerySlider>().txt_hp.text);
        Assert.Equal(0f, Hud.One<HPEnerySlider>().image_hp.fillAmount);
        Assert.Equal(0f, Hud.All<HorizontalHPSlider>().First().hpSlider.fillAmount);
        Assert.Equal(0f, Hud.All<HeadShootInfo>().First().robotHP.fillAmount);
    }

    [Fact]
    public void TimeScoresAndRounds()
    {
        Match(3, 5);
        // leftTime 125.3 s is 2 min 5.3 s.
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = 200; }, 125.3f);
        TeamNameAndLogos t = Hud.Zero<TeamNameAndLogos>();
        t.totalRound = 3;
        t.currentRound = 2;
        // records[0] = 1 is expected to appear as a red victory icon for round one. Round two, the
        // current round, is expected as in battle.
        t.records[0] = 1;
        t.teamsInfo[0].score = 1;
        t.teamsInfo[1].score = 3;
        // The name bytes go into the zeroed fixed array, so the rest of it stays zero.
        Encoding.UTF8.GetBytes("RedTeam").CopyTo(t.teamsInfo[0].team_name, 0);
        Hud.Post(ProtoDef.TeamNameAndLogoAck, t);
        Hud.Run(0.1f);
        // "2:06" rather than "2:05": the part second counts as a whole one.
        Assert.Equal("2:06", Hud.One<GameTimeWidget>().time.text);
        DisplayRound rounds = Hud.One<DisplayRound>();
        Assert.Equal("1", rounds.redScoreText.text);
        Assert.Equal("3", rounds.blueScoreText.text);
        // currentRound 2 is shown as "2nd".
        Assert.Equal("2nd", rounds.curRoundText.text);
        string[] icons = rounds.roundArray.GetComponentsInChildren<UISprite>().Select(s => s.spriteName).ToArray();
        Assert.Equal(new[] { "victory_red", "game_battling" }, icons.Take(2));
        // There is one icon for each of the three rounds in totalRound.
        Assert.Equal(3, icons.Length);
    }

    [Fact]
    public void TabPanelShowsTeamsAndRobots()
    {
        Match(3);
        TeamNameAndLogos t = Hud.Zero<TeamNameAndLogos>();
        t.teamsInfo[0].score = 2;
        Encoding.UTF8.GetBytes("RedTeam").CopyTo(t.teamsInfo[0].team_name, 0);
        Hud.Post(ProtoDef.TeamNameAndLogoAck, t);
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = id == 8 ? 1000 : 150; });
        // The key stays down through every frame until SetKey releases it. The panel is checked
        // while Tab is held and again after release.
        EngineHost.SetKey(KeyCode.Tab, true);
        Hud.Run(0.2f);
        TabPanel tab = Hud.One<TabPanel>();
        Assert.True(tab.gameObject.activeInHierarchy);
        // The label is matched only by its start.
        Assert.StartsWith("RedTeam", tab.redTeamLabel.text);
        Assert.Equal("2", tab.redScore.text);
        // Blue's score is "0" because teamsInfo[1] stays zeroed.
        Assert.Equal("0", tab.blueScore.text);
        // Base 8's 1000 against its fixHp of 2000.
        Assert.Equal("1000/2000", tab.redBaseHPLabel.text);
        TabRobotInfo row = Hud.All<TabRobotInfo>().Single(r => r.robotid == 3);
        Assert.Equal("150/200", row.txt_hp.text);
        Assert.Equal("Red_infantry_head", row.img_head.spriteName);
        EngineHost.SetKey(KeyCode.Tab, false);
        Hud.Run(0.1f);
        Assert.False(tab.gameObject.activeSelf);
    }

    [Fact]
    public void DevicesAndHPDetail()
    {
        Match(3);
        Hud.Sync((int id, ref RobotSyncData r) =>
        {
            r.curhp = 150;
            r.wifiModule = true;
            // With strikeNum 2 and only strike0 set, armour 1 is expected online and armour 2
            // offline. rfidNum 1 with no RFID flag gives one offline RFID item.
            r.strikeNum = 2;
            r.strike0 = true;
            r.rfidNum = 1;
            r.rtsDmgData.all = 50;
            r.rtsDmgData.byattack = 40;
            r.rtsDmgData.byoverheat = 10;
            // The WIFI loss of -5 is expected to be shown as "5".
            r.rtsDmgData.bywifioffline = -5;
        });
        // P is held, which opens the module panel that lists devices and damage.
        EngineHost.SetKey(KeyCode.P, true);
        Hud.Run(0.2f);
        string[] items = Hud.All<DeviceItem>().Select(d => d.txt_name.text + " " + d.spr_state.spriteName).ToArray();
        // The items are expected in order: armour, then RFID, then WIFI.
        Assert.Equal(new[] { "装甲1 device_online", "装甲2 device_offline", "RFID1 device_offline", "WIFI1 device_online" }, items);
        HPDetailItem attack = Hud.All<HPDetailItem>().Single(i => i.hitLabel.text == "被攻击");
        Assert.Equal("40", attack.hitValue.text);
        // 40 of the total 50 gives 0.8.
        Assert.Equal(0.8f, attack.slider.fillAmount);
        Assert.Equal("5", Hud.All<HPDetailItem>().Single(i => i.hitLabel.text == "WIFI").hitValue.text);
    }

    [Fact]
    public void HitsAndWarnings()
    {
        Match(3);
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = 150; });
        HitNotify hit = Hud.Zero<HitNotify>();
        hit.robotId = 3;
        // Armour number 1 is expected to light the left hit effect above 0.5 alpha and leave the
        // upper one at 0.
        hit.armorNumber = 1;
        Hud.Post(ProtoDef.HitNotify, hit);
        HitHintWidget hint = Hud.One<HitHintWidget>();
        // The effects are clones, found by name under the hint widget.
        Assert.True(hint.transform.Find("HitLeft(Clone)").GetComponent<HitHintEffect>().imgEffect.color.a > 0.5f);
        Assert.True(hint.transform.Find("HitUp(Clone)").GetComponent<HitHintEffect>().imgEffect.color.a == 0f);

        // below 20% the blood mask loops; above it stops
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = 30; });
        // At 30 of 200, one second of frames lets the looping mask rise above 0.2.
        Hud.Run(1f);
        HitHintEffect mask = hint.transform.Find("HitBloodMask(Clone)").GetComponent<HitHintEffect>();
        Assert.True(mask.imgEffect.color.a > 0.2f);
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = 150; });
        // This is checked right after the sync's single frame, so going back above 20% is expected
        // to clear the mask at once.
        Assert.Equal(0f, mask.imgEffect.color.a);

        Transform layer = Hud.One<BattlePanel>().warningLayer;
        // Each level is posted once for team 1 and once for team 2. Still, three layers and three
        // messages are expected, one per level.
        foreach (int level in new[] { 1, 2, 3 })
        {
            WarningNotify w = Hud.Zero<WarningNotify>();
            w.type = (byte)level;
            w.team = 1;
            w.robotID = 3;
            Hud.Post(ProtoDef.WarningAck, w);
            w.team = 2;
            Hud.Post(ProtoDef.WarningAck, w);
        }
        Assert.Equal(new[] { "WarningLevel1(Clone)", "WarningLevel2(Clone)", "WarningLevel3(Clone)" },
            Enumerable.Range(0, layer.childCount).Select(i => layer.GetChild(i).name));
        // The whole list is compared, so neither the hit nor the HP changes earlier in this test
        // may have posted a message.
        Assert.Equal(new[] { "敌方1级警告", "敌方2级警告", "敌方3级警告" }, Hud.Messages());

        JudgeMessage judge = Hud.Zero<JudgeMessage>();
        // The text is copied as UTF-8 into a zeroed array and is expected back without the
        // trailing zeros.
        Encoding.UTF8.GetBytes("裁判提示").CopyTo(judge.message, 0);
        Hud.Post(ProtoDef.JudgeMessage, judge);
        Assert.Equal("裁判提示", Hud.Messages().Last());
    }

    [Fact]
    public void KillFeedInOrder()
    {
        Match(3, 5);
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = 200; });
        DeathWidget feed = Hud.One<DeathWidget>();
        // Death posts to MainLoop without running a frame, so all five messages queue up and are
        // handled in the two frames that follow.
        void Death(int dead, int killer, bool first, int reason)
        {
            RobotDeathNotify d = Hud.Zero<RobotDeathNotify>();
            d.robotid_death = (byte)dead;
            d.robotid_killer = (byte)killer;
            d.bFirstBlood = first;
            d.deathReason = (byte)reason;
            ThreadPool.MainLoop.PostEvent(new RecvProtoEvent(ProtoDef.RobotDeathNotify) { proto = d });
        }
        // Id 12 (blue 2) is killed by 3 with first blood.
        Death(12, 3, true, 1);
        // The same penalty death of robot 4, killer 0 and reason 12, is posted twice.
        Death(4, 0, false, 12);
        Death(4, 0, false, 12);
        Death(8, 0, false, 1);
        Death(13, 5, false, 1);
        EngineHost.RunFrame(0.02f);
        EngineHost.RunFrame(0.02f);
        Death_Robots first = feed.GetComponentInChildren<Death_Robots>();
        Assert.Equal("我方获得第一滴血", first.textDetail.text);
        // Dead id 12 is shown as "2".
        Assert.Equal("2", first.deathId.text);
        Assert.Equal("3", first.killerId.text);
        Assert.Equal("Red_infantry_head", first.killerIcon.spriteName);

        // Waiting out showTime plus 0.2 s lets the first entry leave and the next one appear.
        Hud.Run(first.showTime + 0.2f);
        Death_Robot penalty = feed.GetComponentInChildren<Death_Robot>();
        Assert.Equal("判罚死亡", penalty.textDetail.text);
        Assert.Equal("4", penalty.id.text);
        Hud.Run(penalty.showTime + 0.2f);
        // After the penalty comes the death of 13, shown as "3" killed by "5". The repeated
        // penalty of 4 and the death of 8 get no entry of their own.
        Death_Robots normal = feed.GetComponentInChildren<Death_Robots>();
        Assert.Equal("3", normal.deathId.text);
        Assert.Equal("5", normal.killerId.text);
        Hud.Run(normal.showTime + 0.2f);
        // After the last entry's showTime, the feed has no children left.
        Assert.Equal(0, feed.transform.childCount);
    }

    [Fact]
    public void RunesPostMessagesAndPopups()
    {
        Match(3);
        RuneNotify rune = Hud.Zero<RuneNotify>();
        // Rune 22 with state 3 and rune 23 with state 2 are expected to post these two messages in
        // order.
        rune.runeId = 22;
        rune.state = 3;
        Hud.Post(ProtoDef.RuneNotify, rune);
        rune.runeId = 23;
        rune.state = 2;
        Hud.Post(ProtoDef.RuneNotify, rune);
        Assert.Equal(new[] { "能量机关已激活", "敌方能量机关可激活" }, Hud.Messages());
        // Two notifies are expected to leave a single RuneEffect clone.
        Assert.Single(Hud.One<BattlePanel>().transform.GetComponentsInChildren<Transform>(), t => t.name == "RuneEffect(Clone)");

        AttackRuneStatusSyncData sync = Hud.Zero<AttackRuneStatusSyncData>();
        // Statuses 3 and 7 on the first two runes are expected to show the small attack-rune
        // sprite in the popup.
        sync.attackRuneStatus[0].status = 3;
        sync.attackRuneStatus[1].status = 7;
        Hud.Post(ProtoDef.RuneSyncAck, sync);
        Hud.Run(0.1f);
        MiddlePopupItem popup = Hud.One<MiddlePopupItem>();
        Assert.Equal(popup.spSmallAttackRune, popup.GetComponent<UnityEngine.UI.Image>().sprite);
    }

    [Fact]
    public void ProgressFiveShowsTheFightingOverlay()
    {
        Match(3);
        // GameProgressStatus takes the value within the one frame that Post runs.
        Hud.Progress(5);
        Assert.Equal(5, Hud.Data.GameProgressStatus);
        GameObject root = Hud.Find("ClientUI");
        // The overlay is added as the last child of the ClientUI root.
        Assert.Equal("Fighting(Clone)", root.transform.GetChild(root.transform.childCount - 1).name);
        Hud.Progress(6);
        Hud.Run(0.1f);
        Assert.Equal(6, Hud.Data.GameProgressStatus);
        // Progress 6 removes it.
        Assert.Null(EngineHost.FindPath("ClientUI/Fighting(Clone)"));
    }

    [Fact]
    public void ResultOpensTheResultPanels()
    {
        Match(3);
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = 200; });
        ResultDataInfo result = Hud.Zero<ResultDataInfo>();
        // Winner 1 is expected as a red victory, and reason 1 as the base-destroyed text.
        result.winner = 1;
        result.gameOverReasonID = 1;
        result.ScoreRed = 2;
        result.redHits = 300;
        // RobotsInfo index 8 is read as the red base's HP, and index 3 as robot 3's.
        result.RobotsInfo[8].isConnected = true;
        result.RobotsInfo[8].CurHP = 500;
        result.RobotsInfo[8].MaxHP = 2000;
        result.RobotsInfo[3].isConnected = true;
        result.RobotsInfo[3].CurHP = 120;
        result.RobotsInfo[3].MaxHP = 200;
        Hud.Post(ProtoDef.ResultDataAck, result);
        // 1.2 s of frames pass before the panels are read.
        Hud.Run(1.2f);
        MiddleData middle = Hud.One<MiddleData>();
        Assert.Equal("红方胜利", middle.txt_winnerLabel.text);
        Assert.Equal("摧毁敌方基地", middle.txt_baseLabel.text);
        ValidatePanel panel = Hud.One<ValidatePanel>();
        Assert.Equal("2", panel.txt_redScore.text);
        Assert.Equal("总伤害:300", panel.txt_redHits.text);
        Assert.Equal("500/2000", panel.txt_redbaseHP.text);
        ValidateRobotInfo[] rows = Hud.All<ValidateRobotInfo>().ToArray();
        // Twelve rows, as with the team heads.
        Assert.Equal(12, rows.Length);
        Assert.Equal("120/200", rows.Single(r => r.robotid == 3).txt_robotHP.text);

        result.winner = 2;
        // A second result with winner 2 refreshes the same panels rather than opening another
        // ValidatePanel.
        Hud.Post(ProtoDef.ResultDataAck, result);
        Hud.Run(0.1f);
        Assert.Equal("蓝方胜利", Hud.One<MiddleData>().txt_winnerLabel.text);
        Assert.Single(Hud.All<ValidatePanel>());
    }

    [Fact]
    public void Hotkeys()
    {
        Match(3);
        BattlePanel panel = Hud.One<BattlePanel>();
        Hud.Sync((int id, ref RobotSyncData r) => { r.curhp = 200; });
        // After Hud.Start, the cursor starts locked.
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Press holds the key for one frame and releases it for the next, so a toggle sees a
        // single press.
        void Press(KeyCode key)
        {
            EngineHost.SetKey(key, true);
            EngineHost.RunFrame(0.02f);
            EngineHost.SetKey(key, false);
            EngineHost.RunFrame(0.02f);
        }
        Press(KeyCode.P);
        Assert.True(panel.modulePanel.activeSelf);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // A second P closes the panel and locks the cursor again.
        Press(KeyCode.P);
        Assert.False(panel.modulePanel.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Press(KeyCode.O);
        Assert.True(panel.supplyPanel.activeSelf);
        Press(KeyCode.O);
        Assert.False(panel.supplyPanel.activeSelf);
        // F1 works while held, not as a toggle.
        EngineHost.SetKey(KeyCode.F1, true);
        EngineHost.RunFrame(0.02f);
        Assert.True(panel.helpPanel.activeSelf);
        EngineHost.SetKey(KeyCode.F1, false);
        EngineHost.RunFrame(0.02f);
        Assert.False(panel.helpPanel.activeSelf);
        // Control is held while L is pressed, and this unlocks the cursor.
        EngineHost.SetKey(KeyCode.LeftControl, true);
        Press(KeyCode.L);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        EngineHost.SetKey(KeyCode.LeftControl, false);

        // 1 and 2 switch the gun of a hero only
        Press(KeyCode.Alpha2);
        // Match made robot 3 type 1, so Alpha2 leaves gunType 0.
        Assert.Equal(0, Hud.Data.gunType);
        // Setting the type to 2 directly makes robot 3 a hero for the next presses.
        Hud.Data.rdata.robotType = 2;
        Press(KeyCode.Alpha2);
        Assert.Equal(1, Hud.Data.gunType);
        Press(KeyCode.Alpha1);
        Assert.Equal(0, Hud.Data.gunType);

        // the FPS label is frames over real time, refreshed once 0.5 s of real time has passed
        System.Threading.Thread.Sleep(600);
        // The 600 ms sleep is real time past 0.5 s, so this frame refreshes the label whatever
        // deltaTime the frames pass.
        EngineHost.RunFrame(0.02f);
        // The label is parsed with the invariant culture, so a decimal point reads the same on any
        // machine.
        Assert.True(float.Parse(panel.textfps.text, CultureInfo.InvariantCulture) > 0f);
    }

    [Fact]
    public void VersionQueryIsAnswered()
    {
        Match(3);
        // The reply is expected to carry exactly this version.
        Hud.Data.Version = 7;
        // Sent binds the loopback port and gives the address to the gate worker before posting the
        // query. It then decodes one datagram.
        List<object> sent = Hud.Sent(1, () => Hud.Post(ProtoDef.ClientVersionQuery, Hud.Zero<ClientVersionQuery>()));
        Assert.Equal(new object[] { new ClientVersion { version = 7 } }, sent);
    }

    [Fact]
    public void DronePanelsAndTheAttackRequest()
    {
        // Robot 6 is red and the one slot given type 5.
        Hud.Start(6);
        Hud.BaseSync((int id, ref RobotBaseSyncData b) => { b.type = (byte)(id == 6 ? 5 : 1); });
        Hud.FirstSync(4);
        AirplaneWidget widget = Hud.One<AirplaneWidget>();
        AirplaneStatusNotify n = Hud.Zero<AirplaneStatusNotify>();
        n.robotid = 6;
        n.curStatus = 1;
        // An energy of 40 is expected against a maximum of 100.
        n.curEnery = 40;
        Hud.Post(ProtoDef.AirplaneStatusInfo, n);
        Hud.Run(0.1f);
        Assert.Equal("40/100", widget.GetComponentInChildren<AirplaneEnery>().textEnery.text);

        // another robot's status is ignored; status 3 is the attack panel
        n.robotid = 4;
        // A status for robot 4 is ignored, so the energy panel stays.
        n.curStatus = 3;
        Hud.Post(ProtoDef.AirplaneStatusInfo, n);
        Hud.Run(0.1f);
        Assert.NotNull(widget.GetComponentInChildren<AirplaneEnery>());
        n.robotid = 6;
        n.curAttackBullets = 250;
        // fixShootTime 10 less curShoorTime 3 gives the "7" shown, and the 250 bullets are shown
        // out of 500.
        n.curShoorTime = 3;
        n.fixShootTime = 10;
        Hud.Post(ProtoDef.AirplaneStatusInfo, n);
        Hud.Run(0.1f);
        AirplaneBullet attack = widget.GetComponentInChildren<AirplaneBullet>();
        Assert.Equal("250/500", attack.text_bulletNum.text);
        Assert.Equal("7", attack.text_time.text);

        // status 2: H asks the server for the attack
        n.curStatus = 2;
        // Status 2 removes the attack panel.
        Hud.Post(ProtoDef.AirplaneStatusInfo, n);
        Hud.Run(0.1f);
        Assert.Null(widget.GetComponentInChildren<AirplaneBullet>());
        // H is pressed inside Sent so the request datagram is caught.
        List<object> sent = Hud.Sent(1, () =>
        {
            EngineHost.SetKey(KeyCode.H, true);
            EngineHost.RunFrame(0.02f);
            EngineHost.SetKey(KeyCode.H, false);
            EngineHost.RunFrame(0.02f);
        });
        Assert.Equal(new object[] { new AirplaneCtrlReq { robotid = 6, controlCode = 1 } }, sent);
    }

    [Fact]
    public void SupplyButtonsRequestBullets()
    {
        Match(3);
        BattlePanel panel = Hud.One<BattlePanel>();
        // The panel opens before any station data arrives and fills in as the updates post.
        EngineHost.SetKey(KeyCode.O, true);
        EngineHost.RunFrame(0.02f);
        EngineHost.SetKey(KeyCode.O, false);
        SupplyStatusSync s = Hud.Zero<SupplyStatusSync>();
        s.supplyId = 32;
        s.connect = 1;
        s.usableBullets = 150;
        Hud.Post(ProtoDef.UpdateSupplyDataSync, s);
        s.supplyId = 33;
        // Station 33's list holds robot 3, while station 32's list stays zeroed.
        s.rfid_robotIdArr = new byte[] { 3, 0, 0, 0, 0, 0, 0, 0 };
        Hud.Post(ProtoDef.UpdateSupplyDataSync, s);
        Hud.Run(0.1f);
        Assert.Equal("150", Hud.One<SupplyMiddle>().middle_leftBulletsLabel.text);
        SupplyUIItem left = Hud.All<SupplyUIItem>().Single(i => i.itemstate == SupplyUIItem.ItemState.left);
        SupplyUIItem right = Hud.All<SupplyUIItem>().Single(i => i.itemstate == SupplyUIItem.ItemState.right);
        // station 33 sees the robot: 50 and 100 open, 200 greyed for 150 bullets
        Assert.Equal("supply_robot_light", right.sp_robot.spriteName);
        // 150 bullets cover 50 and 100, but not 200.
        Assert.Equal(UIButtonColor.State.Normal, right.btn_add100.state);
        Assert.Equal(UIButtonColor.State.Disabled, right.btn_add200.state);
        // station 32 does not: only the forced-supply button, which opens what the stock covers
        Assert.Equal(UIButtonColor.State.Disabled, left.btn_add50.state);
        SupplyStatusSync low = Hud.Zero<SupplyStatusSync>();
        low.supplyId = 32;
        low.connect = 1;
        low.usableBullets = 30;
        Hud.Post(ProtoDef.UpdateSupplyDataSync, low);
        // Forced supply with only 30 bullets still leaves 50 disabled.
        EngineHost.Click(left.btn_compel.gameObject);
        EngineHost.RunFrame(0.02f);
        Assert.Equal(UIButtonColor.State.Disabled, left.btn_add50.state);
        low.usableBullets = 150;
        Hud.Post(ProtoDef.UpdateSupplyDataSync, low);
        // At 150 bullets after the forced supply, 100 opens and 200 stays greyed.
        Assert.Equal(UIButtonColor.State.Normal, left.btn_add100.state);
        Assert.Equal(UIButtonColor.State.Disabled, left.btn_add200.state);

        List<object> sent = Hud.Sent(2, () =>
        {
            // The first datagram already carries 100, so the click on the disabled 200 button
            // sends nothing ahead of it. Both requests carry supplyId 1 for the left station.
            EngineHost.Click(left.btn_add200.gameObject);
            EngineHost.Click(left.btn_add100.gameObject);
            EngineHost.RunFrame(0.02f);
        });
        Assert.Equal(new object[]
        {
            new SupplyControl_FreedBullets { robotid = 3, supplyId = 1, bulletsNum = 100 },
            new SupplyControl_Export { robotid = 3, supplyId = 1, command = 1 },
        }, sent);
        // Requesting bullets is expected to close the supply panel.
        Assert.False(panel.supplyPanel.activeSelf);

        // the station reports the bullets being added: the reopened panel says so
        low.state = 3;
        // State 3 on station 32 is expected to show the label once the panel reopens.
        Hud.Post(ProtoDef.UpdateSupplyDataSync, low);
        EngineHost.SetKey(KeyCode.O, true);
        EngineHost.RunFrame(0.02f);
        EngineHost.SetKey(KeyCode.O, false);
        Hud.Run(0.1f);
        Assert.True(left.label_state.gameObject.activeInHierarchy);
        Assert.Equal("正在补弹中", left.label_state.text);
    }

    [Fact]
    public void LanguageManagerRules()
    {
        string choice = Path.Combine(Application.streamingAssetsPath, LanguageManager.LanguageXml);
        string pack = Path.Combine(Application.streamingAssetsPath, LanguageManager.LanguagePackPath);
        // The choice file's text is read first so that finally can write it back.
        string saved = File.ReadAllText(choice);
        try
        {
            // Index 2 is written to the choice file and made current, and ReloadLanguage then
            // reads the pack.
            LanguageManager.SetLanguageChoice(choice, 2);
            LanguageManager.ReloadLanguage(pack);
            Assert.Equal("Enter Client", LanguageManager.GetString("进入客户端"));
            Assert.Equal("Red No.{0}", LanguageManager.GetString("红方{0}号"));
            // A key with no entry is returned unchanged.
            Assert.Equal("没有的键", LanguageManager.GetString("没有的键"));

            // the saved choice is what a new start loads on first use
            typeof(LanguageManager).GetField("m_loaded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
            // The private m_loaded is set through reflection, so the next access loads the choice
            // saved to the file.
            Assert.Equal(2, LanguageManager.LangChoiceIndex);
            Assert.Equal("Enter Simulator", LanguageManager.GetString("进入模拟器"));

            LanguageManager.SetLanguageChoice(choice, 3);
            LanguageManager.ReloadLanguage(pack);
            // Index 3 is another language in the pack.
            Assert.Equal("赤チームの勝利", LanguageManager.GetString("红方胜利"));
            LanguageManager.SetLanguageChoice(choice, 0);
            LanguageManager.ReloadLanguage(pack);
            // Index 0 keeps the keys as they are.
            Assert.Equal("红方胜利", LanguageManager.GetString("红方胜利"));
        }
        finally
        {
            // Restores the choice file and language index 0 even when an assert fails.
            File.WriteAllText(choice, saved);
            LanguageManager.LangChoiceIndex = 0;
            LanguageManager.ReloadLanguage(pack);
        }
    }

    [Fact]
    public void BuffConfigRules()
    {
        // Loads the shipped table.
        BuffConfig.LoadConfig(Path.Combine(Application.streamingAssetsPath, "Config/BuffConfig.csv"));
        Assert.Equal("基地永久无敌符", BuffConfig.GetBuffItem(0x0E).buffKey);
        // 0x0E is 14, and 15 is the next entry.
        Assert.Equal("基地临时防御符", BuffConfig.GetBuffItem(15).buffKey);
        // Ids 0 and 0x30 (48) have no row, and the expected result is null, not an exception.
        Assert.Null(BuffConfig.GetBuffItem(0));
        Assert.Null(BuffConfig.GetBuffItem(0x30));

        string csv = Path.GetTempFileName();
        // A header row and one row; 20 is 0x14.
        File.WriteAllText(csv, "buffId,buffKey\n20,基地临时无敌符\n");
        BuffConfig.LoadConfig(csv);
        Assert.Equal("基地临时无敌符", BuffConfig.GetBuffItem(0x14).buffKey);
        // Loading the new file replaces the earlier table, so 0x0E is gone.
        Assert.Null(BuffConfig.GetBuffItem(0x0E));
        File.Delete(csv);
    }
}
