using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The shared tools: the type event system and its text binding, the object pool, time formats, the toast.</summary>
public class ToolTests
{
    class Ping { }
    class Pong { }

    [Fact]
    public void EventsRegisteredByTypeAndGenericallyReachEveryHandler()
    {
        int typed = 0, untyped = 0;
        // Private nested types keep these handlers from firing in other tests, since the registry
        // is static.
        TypeEventSystem.Register<Ping>(p => typed++);
        TypeEventSystem.Register(typeof(Ping), o => untyped++);
        TypeEventSystem.Register(typeof(Pong), o => untyped++);
        TypeEventSystem.Register<Pong>(p => typed++);

        TypeEventSystem.SendEvent(typeof(Ping), new Ping());
        TypeEventSystem.SendEvent(new Pong());
        // Sending by Type or by instance reaches both the typed and the untyped handler: two
        // events, two calls each.
        Assert.Equal((2, 2), (typed, untyped));
    }

    [Fact]
    public void BoundTextShowsItsEventUntilItsObjectIsDestroyed()
    {
        using var host = new GameHost();
        var type = typeof(TypeEvents.LevelTextRefreshBindEvent);
        var go = new GameObject("level");
        // Components added to an inactive object do not run Awake until it is activated, so
        // eventType is set before the binding registers.
        go.SetActive(false);
        var text = go.AddComponent<Text>();
        go.AddComponent<TextRefreshEventBind>().eventType = type.FullName;
        go.SetActive(true);

        TypeEventSystem.SendEvent(type, new TypeEvents.LevelTextRefreshBindEvent(3));
        Assert.Equal("第3关", text.text);
        // DestroyImmediate unregisters now; a second event after it must leave the text at level
        // 3.
        UnityEngine.Object.DestroyImmediate(go);
        TypeEventSystem.SendEvent(type, new TypeEvents.LevelTextRefreshBindEvent(4));
        Assert.Equal("第3关", text.text);
    }

    [Fact]
    public void PooledObjectGivenAParentSitsAtItsOrigin()
    {
        using var host = new GameHost();
        var pool = UnityDoDesSingle<GOPoolManager>.Get.CreatGOPool<WeaponPool>("weapons");
        pool.prefab = new GameObject("weapon");
        var canvas = new GameObject("canvas").transform;
        // Offset and scaled so a placement in world space would show as a non-zero local position
        // or a local scale other than one.
        canvas.position = new Vector3(540, 960, 0);
        canvas.localScale = new Vector3(2, 2, 2);

        var go = pool.Get(Vector3.zero, canvas, 1);
        Assert.Same(canvas, go.transform.parent);
        Assert.True(go.transform.localPosition == Vector3.zero && go.transform.localScale == Vector3.one);
    }

    /// <summary>The process's time zone, as TimeZoneInfo and the TimeZone class that Tool uses read it.</summary>
    static void SetZone(string zone)
    {
        Environment.SetEnvironmentVariable("TZ", zone);
        // TimeZoneInfo caches the local zone; the TimeZone class holds its own cached zone,
        // refreshed through its private ResetTimeZone.
        TimeZoneInfo.ClearCachedData();
        typeof(TimeZone).GetMethod("ResetTimeZone", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
    }

    [Fact]
    public void LocalTimeAndTimestampConvertBothWaysOutsideUtc()
    {
        string zone = Environment.GetEnvironmentVariable("TZ");
        // UTC+8 with no daylight saving, so noon local is 04:00 UTC, eight hours earlier, and the
        // timestamp must reflect that shift.
        SetZone("Asia/Shanghai");
        try
        {
            var local = new DateTime(2024, 5, 1, 12, 0, 0);
            Assert.Equal(1714536000, Tool.ConvertDateTimeToLong(local));
            Assert.Equal(local, Tool.ConvertLongToDateTime(Tool.ConvertDateTimeToLong(local)));
        }
        finally
        {
            // A null value from an unset TZ removes the variable again.
            SetZone(zone);
        }
    }

    [Fact]
    public void SecondsTimeShowsMinutesAndSeconds()
    {
        var time = new SecondsTime();
        time.SetSeconds(TimeSpan.FromSeconds(90));
        // 90 seconds is 1 minute 30; minutes are not zero-padded.
        Assert.Equal("1:30", time.ToString());
    }

    [Fact]
    public void ToastRisesAHundredUnitsOnAScreenSpaceCanvas()
    {
        using var host = new GameHost();
        host.Start();
        // A screen-space canvas sits at the middle of the screen.
        Engine.Find("UIRoot").transform.position = new Vector3(540, 960, 0);
        Tooltip.ShowTooltip("余额不足");
        var toast = Engine.Find("UIRoot/Tooltip(Clone)").transform;
        float y = toast.localPosition.y;

        Engine.Wait(1.7f);
        // Compared to one decimal place; after 1.7 s the rise is complete.
        Assert.Equal(y + 100, toast.localPosition.y, 1);
    }
}
