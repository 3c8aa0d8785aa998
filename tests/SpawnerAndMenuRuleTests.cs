/*
 * Tests the obstacle spawner's choice of free heights against a blocker, the ground spawner's
 * spacing and the pause menu's slide timing. StillRound freezes the plane and the layer movement
 * so that only spawning changes the scene. Blocker places a resized Plane prefab under the
 * obstacle spawner at x 9, which shows how an existing child shapes where new spawns go.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Spawner's free intervals and waiting, GroundSpawner's gap, MenuContainer's animation times.
public class SpawnerAndMenuRuleTests : World
{
    static Transform ObstacleSpawner { get { return GameObject.Find("ObstacleSpawner").transform; } }

    /// <summary>A round in which nothing moves: the plane hovers and the layers stand still.</summary>
    static void StillRound()
    {
        StartRound();
        Rigidbody2D rb = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        // Set after StartRound so the round's own speed setup is overridden and stays at zero.
        GameController.instance.isMovementIncrescent = false;
        GameController.instance.layerMovementSpeed = 0;
    }

    static GameObject Blocker(float height)
    {
        GameObject blocker = Object.Instantiate(Scenes.prefabs["Plane"], new Vector3(9, 0, 0), Quaternion.identity);
        // SpriteRenderer size sets the blocker's height, the extent the spawner has to avoid.
        blocker.GetComponent<SpriteRenderer>().size = new Vector2(2, height);
        blocker.transform.SetParent(ObstacleSpawner);
        return blocker;
    }

    [Fact]
    public void ABlockedBandSplitsTheRangeAndSpawnsGoAboveAndBelowIt()
    {
        Launch();
        StillRound();
        GameObject blocker = Blocker(20);
        Frames(1500);
        // The blocker is 20 tall at y 0. Over 1500 frames at least six spawns must land, none
        // within 11.5 of the centre and some on each side.
        var spawned = ObstacleSpawner.Cast<Transform>().Where(t => t.gameObject != blocker).Select(t => t.position.y).ToList();
        Assert.True(spawned.Count >= 6);
        Assert.DoesNotContain(spawned, y => y > -11.5f && y < 11.5f);
        Assert.Contains(spawned, y => y < -11.5f);
        Assert.Contains(spawned, y => y > 11.5f);
    }

    [Fact]
    public void AFullyBlockedSpawnWaitsInSmallStepsAndComesOnceThereIsRoom()
    {
        Launch();
        StillRound();
        // A 100-tall blocker leaves no room, so after 240 frames the only child is the blocker.
        // Once it is destroyed a spawn must come within 7 frames, so the wait is retried in small
        // steps.
        GameObject blocker = Blocker(100);
        Frames(240);
        Assert.Equal(1, ObstacleSpawner.childCount);
        Object.Destroy(blocker);
        Frames(1);
        FramesUntil(() => ObstacleSpawner.childCount > 0, 7);
    }

    [Fact]
    public void GroundPiecesFollowTheLastChildAtTheGap()
    {
        Launch();
        StartRound();
        Run("key UpArrow down");
        Frames(2);
        // The first ground piece appears at x 8.7 to 9; after 172 frames each piece sits 4 to 5
        // units after the one before.
        Assert.InRange(GameObject.Find("GroundSpawner").transform.GetChild(0).position.x, 8.7f, 9);
        Frames(172);
        var xs = GameObject.Find("GroundSpawner").transform.Cast<Transform>().Select(t => t.position.x).ToList();
        Assert.True(xs.Count >= 3);
        for (int i = 1; i < xs.Count; i++) Assert.InRange(xs[i] - xs[i - 1], 4f, 5f);
    }

    static float PauseMenuY { get { return ((RectTransform)GameObject.Find("PauseMenu").transform).anchoredPosition.y; } }

    [Fact]
    public void MenusSlideInTheirCurveTimeAndAnInterruptedSlideReturnsFromWhereItIs()
    {
        Launch();
        StartRound();
        Run("key UpArrow down");
        Click("PauseButton");
        Frames(15);
        // Precision 0 rounds: after 15 frames the menu is still at -1000, and after 31 it is
        // exactly at 0 with the state Empty.
        Assert.Equal(-1000, PauseMenuY, 0);
        Frames(16);
        Assert.Equal(0, PauseMenuY);
        Assert.Equal(MenuContainer.MenuState.Empty, GameObject.Find("PauseMenu").GetComponent<MenuContainer>().currentState);

        GameController.instance.CallResumeEvent();
        // A full close takes between 29 and 31 frames.
        Frames(29);
        Assert.True(Active("PauseMenu"));
        Frames(2);
        Assert.False(Active("PauseMenu"));

        Click("PauseButton");
        Frames(15);
        // A close started halfway through the opening finishes within 17 frames, sooner than a
        // full close, because it starts from where the menu is.
        GameController.instance.CallResumeEvent();
        Frames(17);
        Assert.False(Active("PauseMenu"));
    }
}
