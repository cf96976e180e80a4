/*
 * Checks three UI components and a debug script on bare GameObjects built in code: btnGray's
 * interactable and material switching, the meshes that Chart and TextSpacing produce, and
 * TestScript's start-up logs, screenshot key and list growth. Objects start inactive so fields can
 * be wired before the components wake, and are then activated. Canvas.ForceUpdateCanvases rebuilds
 * the meshes so populatedMesh can be read.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiEffectTests : GameTest
{
    /// <summary>
    /// Components added to an inactive object do not start until the test has set their fields and
    /// activates it.
    /// </summary>
    static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Reads one vertex position from a built mesh.
    /// </summary>
    static Vector3 Vert(VertexHelper vh, int i)
    {
        UIVertex v = default;
        vh.PopulateUIVertex(ref v, i);
        return v.position;
    }

    [Fact]
    public void GrayButtonSwitchesInteractableAndMaterial()
    {
        GameObject go = Inactive("btnBuy");
        Button button = go.AddComponent<Button>();
        btnGray gray = go.AddComponent<btnGray>();
        Material normal = new Material("Normal"), grayMat = new Material("Gray");
        gray.BtnImage = go.AddComponent<Image>();
        gray.NormalMaterial = normal;
        gray.GrayMaterial = grayMat;
        go.SetActive(true);

        // Disable greys the image and blocks clicks; Enable restores both.
        gray.Disable();
        Assert.False(button.interactable);
        Assert.Same(grayMat, gray.BtnImage.material);
        gray.Enable();
        Assert.True(button.interactable);
        Assert.Same(normal, gray.BtnImage.material);
        // Setting CustomInteract drives the button's interactable flag and swaps the material in
        // the same way.
        gray.CustomInteract = false;
        Assert.False(gray.CustomInteract || button.interactable);
        Assert.Same(grayMat, gray.BtnImage.material);
        gray.CustomInteract = true;
        Assert.True(gray.CustomInteract && button.interactable);
        Assert.Same(normal, gray.BtnImage.material);
    }

    [Fact]
    public void ChartDrawsTheYellowQuadOverTheBaseQuad()
    {
        Chart chart = Inactive("Chart").AddComponent<Chart>();
        chart.rectTransform.sizeDelta = new Vector2(100, 50);
        chart.gameObject.SetActive(true);
        Canvas.ForceUpdateCanvases();

        VertexHelper vh = chart.populatedMesh;
        // The mesh holds two quads of 4 vertices and 6 indices each: first a white base quad
        // filling the 100x50 rect around its centre, then a yellow quad at fixed points from (0,0)
        // to (20,20).
        Assert.Equal(8, vh.currentVertCount);
        Assert.Equal(12, vh.currentIndexCount);
        Vector3[] expected = { new Vector3(-50, -25), new Vector3(-50, 25), new Vector3(50, 25), new Vector3(50, -25),
            new Vector3(0, 0), new Vector3(0, 10), new Vector3(20, 20), new Vector3(20, 0) };
        for (int i = 0; i < 8; i++)
        {
            UIVertex v = default;
            vh.PopulateUIVertex(ref v, i);
            Assert.True(v.position == expected[i] && v.color == (i < 4 ? Color.white : Color.yellow), "vertex " + i);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TextSpacingMovesCharacterNByNTimesSpacing()
    {
        GameObject go = Inactive("Title");
        Text text = go.AddComponent<Text>();
        TextSpacing spacing = go.AddComponent<TextSpacing>();
        text.text = "abcd";
        text.fontSize = 10;
        spacing._textSpacing = 3;
        go.SetActive(true);
        // The same text is built once with spacing disabled to get reference positions.
        spacing.enabled = false;
        Canvas.ForceUpdateCanvases();
        VertexHelper plain = text.populatedMesh;
        spacing.enabled = true;
        Canvas.ForceUpdateCanvases();

        VertexHelper spaced = text.populatedMesh;
        Assert.Equal(16, spaced.currentVertCount);
        for (int i = 0; i < 16; i++)
        {
            // Each character has 4 vertices, so i / 4 is its index, and character n shifts right
            // by 3n; for example, vertices 12 to 15 of "d" move 9.
            Assert.True(Vert(spaced, i) == Vert(plain, i) + new Vector3(3 * (i / 4), 0), "vertex " + i);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TestScriptLogsCapturesAndAddsAnItem()
    {
        TestScript script = Inactive("TestScript").AddComponent<TestScript>();
        GameObject cdScroll = new GameObject("CDScroll");
        cdScroll.AddComponent<VerticalLayoutGroup>().spacing = 5;
        RectTransform scroll = cdScroll.GetComponent<RectTransform>();
        scroll.sizeDelta = new Vector2(300, 100);
        GameObject proty = Host.CreatePrefab("CDProty");
        proty.AddComponent<Text>();
        proty.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 40);
        script.CDScroll = scroll;
        script.CDProty = proty;
        script.gameObject.SetActive(true);

        // Console output is captured for the first frame and restored even if the frame throws.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { Host.Frame(0.02f); }
        finally { Console.SetOut(console); }
        Assert.Contains("Path:" + Application.persistentDataPath, log.ToString());
        Assert.Contains("Reverse 123:321", log.ToString());
        Assert.False(File.Exists(DataFile("ScreenShot.png")));

        // Releasing Q writes ScreenShot.png into the data folder.
        Host.ReleaseKey(KeyCode.Q);
        Host.Frame(0.02f);
        Assert.True(File.Exists(DataFile("ScreenShot.png")));

        script.OnAddCD();
        Assert.Equal(1, scroll.childCount);
        Assert.Equal("What the park?", scroll.GetChild(0).GetComponent<Text>().text);
        // The scroll grows by the item height plus twice the spacing: 100 + 40 + 10 = 150.
        Assert.Equal(100 + 40 + 2 * 5, scroll.sizeDelta.y);
        Assert.Empty(Host.Errors);
    }
}
