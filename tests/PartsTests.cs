/*
 * Covers smaller components: the cross-promotion list and its image loading, platform hooks and
 * store buttons, the terrain texture lookup, pulsing UI scales in the garage and the guide, and
 * race helpers such as the minimap, reflection probe and the event system kept across scenes. Png,
 * Chunk and BigEndian build a real PNG file in memory so texture loading reads a valid image of
 * known size. Scale-based tests step frames one at a time and judge the recorded values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PartsTests
{
    /// <summary>
    /// A valid PNG of that size: signature, IHDR, IDAT of blank RGBA rows, IEND.
    /// </summary>
    static byte[] Png(int width, int height)
    {
        MemoryStream rows = new MemoryStream();
        using (ZLibStream z = new ZLibStream(rows, CompressionLevel.Optimal, true))
        {
            // Each row is one filter byte plus 4 bytes per RGBA pixel, all zero, so 200×100 gives
            // 100 × 801 = 80100 bytes before compression. Disposing the ZLibStream flushes it, and
            // leaveOpen keeps rows readable afterwards.
            z.Write(new byte[height * (1 + width * 4)]);
        }
        MemoryStream png = new MemoryStream();
        // The standard PNG signature.
        png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
        // IHDR holds width, height, bit depth 8, colour type 6 (RGBA) and zero compression, filter
        // and interlace.
        Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
        Chunk(png, "IDAT", rows.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static void Chunk(Stream s, string type, byte[] data)
    {
        byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
        uint crc = 0xFFFFFFFF;
        foreach (byte b in body)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++)
            {
                // Bitwise CRC-32 with the reflected polynomial, run over type and data, starting
                // from all ones; the result is inverted when written.
                crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
        }
        // The length field counts only the data, not the type or the CRC.
        s.Write(BigEndian(data.Length));
        s.Write(body);
        s.Write(BigEndian((int)~crc));
    }

    static byte[] BigEndian(int v)
    {
        // Most significant byte first, so 200 becomes 00 00 00 C8.
        return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
    }

    [Fact]
    public void CrossPromotionListKeepsOnePerPackageAndScalesItsImages()
    {
        Play.Start();
        GameWLManager list = new GameWLManager();
        GameWL first = new GameWL { package = "com.a", filename = "a.png" };
        GameWL missing = new GameWL { package = "com.b", filename = "b.png" };
        GameWL again = new GameWL { package = "com.a", filename = "a.png" };
        list.addGameWL(first);
        list.addGameWL(missing);
        list.addGameWL(again);
        // Adding a package already in the list drops the earlier entry and keeps the new one at
        // the end, leaving missing then again.
        Assert.Equal(new object[] { missing, again }, list.gameWLS.ToArray());

        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "a.png"), Png(200, 100));
        LcAds.xScale = LcAds.yScale = 1.5f;
        try
        {
            list.loadTextures();
        }
        finally
        {
            LcAds.xScale = LcAds.yScale = 1;
        }
        // Only a.png exists, and loading scales it by 1.5 on each axis, so 200×100 becomes
        // 300×150. The b.png entry gets no texture. The scales are reset in finally.
        Assert.Equal(300, again.texture.width);
        Assert.Equal(150, again.texture.height);
        Assert.Null(missing.texture);
    }

    [Fact]
    public void PlatformHooksRunAtOnceAndPayReachesNoStore()
    {
        Play.Garage();
        var hooks = new List<(Action<Action>, GameStateLc)>
        {
            (GameManager.LoadGame, GameStateLc.GAMEPLAY), (GameManager.GamePause, GameStateLc.PAUSE),
            (GameManager.GameOver, GameStateLc.GAMEOVER), (GameManager.BackMenu, GameStateLc.MENU),
            (GameManager.ExitGame, GameStateLc.EXIT), (GameManager.MoreGame, GameStateLc.MORE),
        };
        foreach ((Action<Action> hook, GameStateLc state) in hooks)
        {
            bool ran = false;
            // Each hook must call its callback before returning and set the matching game state.
            hook(() => ran = true);
            Assert.True(ran);
            Assert.Equal(state, GameLc.gameState);
        }
        GameManager.OpenPrivateURL();
        GameManager.OpenTermsOfUse();
        // Both link calls are logged to logstr, each line ending in a carriage return and line
        // feed.
        Assert.EndsWith("OpenPrivateURL\r\nOpenTermsOfUse\r\n", LogsLc.logstr);

        int diamonds = PlayerManager.Instance.Tickets;
        Play.Do("click btnOpenShop");
        Assert.Equal("clicked btnShopItem1", Play.Do("click btnShopItem1"));
        Play.Do("wait 0.5");
        // The click is accepted, yet after half a second tickets and their label are unchanged.
        Assert.Equal(diamonds, PlayerManager.Instance.Tickets);
        Assert.Equal(diamonds.ToString(), Play.Text("ShopView/txtPlayerTickets"));
        Assert.Null(Engine.LastException);
    }

    [Fact]
    public void TerrainSurfaceReadsTheWeightsAtAPoint()
    {
        Play.Start();
        // With no terrain in the scene, the mix is null and the main texture is 0.
        Assert.Null(TerrainSurface.GetTextureMix(Vector3.zero));
        Assert.Equal(0, TerrainSurface.GetMainTexture(Vector3.zero));

        TerrainData data = new TerrainData { size = new Vector3(100, 10, 100), alphamapResolution = 4, alphamapLayers = 3 };
        float[,,] weights = new float[4, 4, 3];
        weights[1, 2, 0] = 0.2f;
        weights[1, 2, 1] = 0.1f;
        weights[1, 2, 2] = 0.7f;
        data.SetAlphamaps(0, 0, weights);
        GameObject terrain = new GameObject("terrain");
        terrain.transform.position = new Vector3(50, 0, 50);
        terrain.AddComponent<Terrain>().terrainData = data;

        Vector3 point = new Vector3(110, 0, 80);
        // The terrain starts at (50,0,50) and is 100 wide. Point (110,0,80) sits 60 and 30 in,
        // which is 0.6 and 0.3 of the size, or about 2.4 and 1.2 on the 4-cell map, so rounding or
        // truncation both give cell [1,2]. Its largest weight, 0.7, makes layer 2 the main
        // texture.
        Assert.Equal(new[] { 0.2f, 0.1f, 0.7f }, TerrainSurface.GetTextureMix(point));
        Assert.Equal(2, TerrainSurface.GetMainTexture(point));
        // At (60,0,60) the position maps to cell [0,0], whose weights are all zero, so the result
        // is 0.
        Assert.Equal(0, TerrainSurface.GetMainTexture(new Vector3(60, 0, 60)));
    }

    [Fact]
    public void GiftButtonsPingPongBetweenMinAndMax()
    {
        Play.Garage();
        Transform gift = Commands.Find("btnShowSpecial").transform;
        List<float> scales = new List<float>();
        for (int i = 0; i < 120; i++)
        {
            Engine.Frame(Commands.Step);
            scales.Add(gift.localScale.x);
        }
        // Over 120 single-step frames the scale stays within 1 to 1.2. After the first peak it
        // falls to 1, and once it is below 1.01 it must climb back to 1.2, which is a full swing
        // each way.
        Assert.All(scales, s => Assert.InRange(s, 1f, 1.2f));
        int top = scales.IndexOf(scales.Max());
        Assert.Equal(1.2f, scales[top], 2);
        Assert.Equal(1f, scales.Skip(top).Min(), 2);
        Assert.Equal(1.2f, scales.Skip(top).SkipWhile(s => s > 1.01f).Max(), 2);
    }

    [Fact]
    public void GuideHandsPulseOnRealTimeWhilePlayIsStopped()
    {
        GuideTests.ToChoice();
        Play.Do("click btnA");
        Play.Until(() => Play.Shown("imgHandLeft"), 5);
        Transform hand = Commands.Find("imgHandLeft").transform;
        Play.Do("wait 0.9");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Time.deltaTime);
        // The hint stops scaled time, so Time.deltaTime is 0 while TimeWJ.DeltaTime still advances
        // by one step per frame.
        Assert.Equal(Commands.Step, TimeWJ.DeltaTime, 4);
        Assert.Equal(1f, hand.localScale.x, 2);
        Play.Do("wait 1");
        float grown = hand.localScale.x;
        // Still at 1 after 0.9 s, the hand grows to between 1.5 and 2 a second later, then shrinks
        // by at least 0.2 over the next second.
        Assert.InRange(grown, 1.5f, 2f);
        Play.Do("wait 1");
        Assert.InRange(hand.localScale.x, 1f, grown - 0.2f);
    }

    [Fact]
    public void RaceComponentsFollowTheCarsAndOneEventSystemSurvives()
    {
        Play.Garage();
        GameObject eventSystem = LoadLevelUnDestroy.Instance;
        Play.Race(0);
        RCC_CarControllerV3[] cars = UnityEngine.Object.FindObjectsOfType<RCC_CarControllerV3>();
        ReflectionProbe probe = UnityEngine.Object.FindObjectsOfType<ReflectionProbe>().Single();
        int renders = probe.renderCount;
        Play.Do("wait 1");
        // The single reflection probe renders 60 more times across the one-second wait.
        Assert.Equal(renders + 60, probe.renderCount);
        Assert.Equal(cars.Length, MiniMap.Instance.markers.Count);
        foreach (MapMarker marker in MiniMap.Instance.markers)
        {
            Vector3 pos = marker.transform.position * MiniMap.Instance.scale;
            // Each marker maps world x and z, times the minimap scale, onto image x and y under
            // the minimap, and the player's marker is red.
            Assert.Equal(new Vector3(pos.x, pos.z, 0), marker.markerImage.rectTransform.localPosition);
            Assert.Equal(MiniMap.Instance.transform, marker.markerImage.transform.parent);
        }
        Assert.Equal(Color.red, GameMgr.Instance.gameControll.playerCarControll.GetComponent<MapMarker>().markerImage.color);

        Play.Do("click btnPause", "click btnMenu", "wait 1");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        // Back in the garage, the object kept from before the race must be the only one with
        // LoadLevelUnDestroy, and exactly one object has LoadLevelUnDestroyLc.
        Assert.Same(eventSystem, Engine.SceneObjects().Single(go => go.GetComponent<LoadLevelUnDestroy>() != null));
        Assert.Single(Engine.SceneObjects(), go => go.GetComponent<LoadLevelUnDestroyLc>() != null);
        Assert.Null(Engine.LastException);
    }
}
