using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingScreenTests : GameTest
{
    [Fact]
    public void EnablingTheLoadingScreenShowsOneOfItsImages()
    {
        var screen = new GameObject("LoadingScreen");
        screen.SetActive(false);
        var manager = screen.AddComponent<LoadingScreenManager>();
        manager.loadingImages = Enumerable.Range(0, 3).Select(i => { var g = new GameObject("image" + i); g.SetActive(false); return g; }).ToList();

        screen.SetActive(true);

        Assert.Single(manager.loadingImages, g => g.activeSelf);
    }
}
