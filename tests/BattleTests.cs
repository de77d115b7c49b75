/*
 * Drives the battle's turn-order queue and the animation timing screen on the stub engine. xUnit
 * builds a new instance for each test, so the constructor resets Host and builds the game core for
 * campaign 0 every time. Queue makes a three-unit BattleController, sets it as BattleCore's
 * controller and wires a UnitOrderUI to an icon prefab; Update runs the queue's coroutine to its
 * end. The timing tests build a unit prefab with animation clips and bind points, then check when
 * and where effects are spawned.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    public BattleTests()
    {
        Host.Reset();
        MenuLoader.CampaignIndex = 0;
        GameCore.Create(0);
    }

    private static UnitOrderUI Queue(out BattleController battle)
    {
        // Two rats and a stalker; the first test expects the stalker at the head of the
        // controller's order, so the order does not follow list position.
        var units = new[] { "rat", "stalker", "rat" }.Select(n => new UnitData { UnitOriginalData = GameCore.DataBase.Units[n] }).ToList();
        battle = BattleCore.BattleController = new BattleController(units);
        var icon = Host.Prefab("Icon");
        var go = Compose.Object("Queue");
        var first = Compose.Object("First", go);
        first.transform.localPosition = new Vector3(-60, 0, 0);
        // The values after the game object come in name-value pairs; the -60 first position and
        // the 40 horizontal offset reappear in the layout asserts below.
        return Compose.Add<UnitOrderUI>(go, "_iconPrefab", Compose.Add<UnitOrderUIItem>(icon, "_portrait", Compose.Add<UISprite>(icon)),
            "_startPosition", Compose.Object("Start", go).transform, "_firstItemPosition", first.transform,
            "_hOffset", 40f, "_vOffset", 80f, "_normalScale", Vector3.one);
    }

    private static List<UnitOrderUIItem> Icons()
    {
        return Host.Objects.Where(g => g.name == "Icon").Select(g => g.GetComponent<UnitOrderUIItem>()).ToList();
    }

    private static void Update(UnitOrderUI queue)
    {
        // Two seconds of frames must be enough for the coroutine to end, since Processing has to
        // be false afterwards.
        queue.StartCoroutine(queue.UpdateQueue());
        Host.Run(2);
        Assert.False(queue.Processing);
    }

    [Fact]
    public void QueueFollowsTheControllersOrderAfterATurnEnds()
    {
        BattleController battle;
        var queue = Queue(out battle);
        Host.Frame(0.02f);
        Update(queue);
        var head = battle.GetNextUnitsInOrder(6)[0];
        Assert.Equal("stalker", head.Unit.UnitOriginalData.SysName);
        battle.EndTurn();
        Update(queue);
        var order = battle.GetNextUnitsInOrder(6);
        Assert.DoesNotContain(head, order);
        // Sorting icons by their target's place in the order lines icons[i] up with order[i] for
        // the position checks.
        var icons = Icons().OrderBy(i => order.IndexOf(i.Target)).ToList();
        Assert.Equal(order, icons.Select(i => i.Target));
        Assert.Equal(new Vector3(-60, 0, 0), icons[0].transform.localPosition);
        Assert.Equal(1.1f, icons[0].transform.localScale.x, 3);
        // Icons after the head sit at hOffset times their index, so 1 gives 40, 2 gives 80 and 5
        // gives 200; only the head sits at the first point, scaled 1.1.
        Assert.Equal(new[] { 40f, 80f, 200f }, new[] { 1, 2, 5 }.Select(i => icons[i].transform.localPosition.x));
        Assert.Equal(1f, icons[5].transform.localScale.x);

        // A first Resize moves icon 1 to x 1 and a second brings it back to 40, each checked after
        // two seconds of frames.
        queue.Resize();
        Host.Run(2);
        Assert.Equal(1f, icons[1].transform.localPosition.x, 3);
        queue.Resize();
        Host.Run(2);
        Assert.Equal(40f, icons[1].transform.localPosition.x, 3);
    }

    [Fact]
    public void TutorialStepsStartAtTheFourthAndEighthSidewaysUpdate()
    {
        BattleController battle;
        var queue = Queue(out battle);
        MenuLoader.CampaignIndex = 1;
        GlobalTutorial.tutorialcount = 0;
        Host.Frame(0.02f);
        Update(queue);
        var steps = new List<int>();
        for (var i = 0; i < 8; i++)
        {
            battle.EndTurn();
            Update(queue);
            steps.Add(GlobalTutorial.tutorialcount);
        }
        // The count stays 0 through three turn ends, becomes 6 on the fourth update and 7 on the
        // eighth.
        Assert.Equal(new[] { 0, 0, 0, 6, 6, 6, 6, 7 }, steps);
    }

    private static GameObject UnitPrefab()
    {
        var unit = Host.Prefab("Stalker");
        var animation = Compose.Add<Animation>(Compose.Object("Model", unit));
        // The attack clip lasts 1 s and has a single event at 0.4 s, which the hit-effect test
        // brackets in time.
        animation.AddClip(new AnimationClip { length = 1, events = new[] { new AnimationEvent { time = 0.4f } } }, "attack");
        animation.AddClip(new AnimationClip { length = 0.5f }, "getdamage");
        Compose.Object("EffectsPopup", unit).transform.localPosition = new Vector3(0, 2, 0);
        Compose.Object("Weapon", unit).transform.localPosition = new Vector3(1, 1, 0);
        return unit;
    }

    [Fact]
    public void TimingScreenSpawnsTheHitEffectAtItsBindPointAfterTheActionDelay()
    {
        var effect = Host.Prefab("Hit");
        Compose.Add<HitEffectHandler>(effect, "_bindPoint", UnitBindPoint.Popup, "_bindToTransform", true);
        var unit = UnitPrefab();
        // Console output from adding AnimationFix and from the first frame is kept and is checked
        // later for the word Error.
        var log = Scene.Capture(() => Compose.Add<AnimationFix>(Compose.Object("Fix"), "_animations", new List<GameObject> { unit }));
        Compose.Add<AnimationTiming>(Compose.Object("Timing"), "_effectOriginal", effect, "_units", new List<GameObject> { unit });
        log += Scene.Capture(() => Host.Frame(0.02f));
        Host.Click("Stalker");
        Host.Frame(0.02f);
        var spawned = Scene.Named("Stalker(Clone)");
        Assert.NotNull(spawned.GetComponent<UnitView>());
        Host.Click("movestart");
        Host.Click("attack");
        Host.Frame(0.02f);
        Assert.Equal("attack", spawned.GetComponentInChildren<Animation>().clip.name);
        // 0.3 s falls before the 0.4 s attack event and 0.5 s falls after it, so the hit must
        // appear between the two runs.
        Host.Run(0.3f);
        Assert.Null(Scene.Named("Hit(Clone)"));
        Host.Run(0.2f);
        var hit = Scene.Named("Hit(Clone)").transform;
        Assert.Equal("EffectsPopup", hit.parent.name);
        Assert.Equal(new Vector3(0, 2, 0), hit.position);
        Assert.DoesNotContain("Error", log);

        Host.Click("Clear");
        Host.Frame(0.02f);
        // This uses ==, which the stub's Object counts as null once the object is destroyed.
        Assert.True(spawned == null);
        Host.Click("Stalker");
        Host.Frame(0.02f);
        Assert.NotNull(Scene.Named("Stalker(Clone)"));
    }

    [Fact]
    public void TimingScreenTakesTheSceneUnitAndCopiesTheAttackPoint()
    {
        var effect = Host.Prefab("Shot");
        Compose.Add<AttackEffectHandler>(effect, "_point", UnitAttackPoint.Weapon);
        var unit = (GameObject)Object.Instantiate(UnitPrefab());
        unit.transform.localPosition = new Vector3(5, 0, 0);
        Compose.Add<MaterialAssigner>(unit);
        Compose.Add<AnimationTiming>(Compose.Object("Timing"), "_effectOriginal", effect, "_units", new List<GameObject>());
        Host.Frame(0.02f);
        Host.Click("getdamage");
        Host.Frame(0.02f);
        // 0.6 s outlasts the 0.5 s getdamage clip.
        Host.Run(0.6f);
        var shot = Scene.Named("Shot(Clone)").transform;
        Assert.Null(shot.parent);
        // (6, 1, 0) is the unit's (5, 0, 0) plus the weapon point's (1, 1, 0).
        Assert.Equal(new Vector3(6, 1, 0), shot.position);
    }
}
