/*
 * Checks the city generator on the level 1 track: its layout grid, the names, parents, placement
 * and turn of its tiles, that each option button destroys the old tiles and builds a full new
 * grid, how colour and width cycling wrap, and the look-at and rotation scripts in the city.
 * City() goes through the menu to the track each time, so each test starts from a freshly loaded
 * scene with cleared saved settings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CityTests
{
    static RandomCityGenerator City()
    {
        TrackTests.Track(level: 1, car: 0);
        return Object.FindObjectOfType<RandomCityGenerator>();
    }

    /// <summary>
    /// Keeps the tiles from before the press so it can check that each now reads false, that is,
    /// was destroyed, and that the new list holds Rows times Collums tiles, all at CityScale.
    /// </summary>
    static void AssertRebuilt(RandomCityGenerator city, string press)
    {
        var old = city.CityGOs.ToArray();
        Host.Press(press);
        Assert.All(old, tile => Assert.False(tile));
        Assert.Equal(city.Rows * city.Collums, city.CityGOs.Count);
        Assert.All(city.CityGOs, tile => Assert.Equal(city.CityScale, tile.transform.localScale));
    }

    [Fact]
    public void CityIsLaidFromTheGridWithStreetsEveryThirdRowAndColumn()
    {
        var city = City();
        // Rows are read top-down and tiles are listed row by row, so index 5 is row 1, column 1, a
        // '0' that the name shows as a block; its '-1R -1C' is that cell shifted by half the grid
        // size, 1 - 2, as row 0 gives '-2R'.
        Assert.Equal("3113\n2002\n2002\n3113\n", city.CityLayoutString);
        var tiles = city.CityGOs;
        Assert.Equal(16, tiles.Count);
        Assert.All(tiles, tile => Assert.Same(city.transform, tile.transform.parent));
        Assert.Equal("CityIntersection_1_-2R -2C ", tiles[0].name);
        Assert.Equal("CityStreetVert_1_-2R -1C ", tiles[1].name);
        Assert.Equal("CityStreetHorz_1_-1R -2C ", tiles[4].name);
        Assert.StartsWith("CityBlock", tiles[5].name);
        Assert.EndsWith("_1_-1R -1C ", tiles[5].name);
        Assert.Equal(new Vector3(2, 0, 1), tiles[1].transform.position);
        // Horizontal streets are turned 90 degrees about y, and vertical ones are not.
        Assert.Equal(90, tiles[4].transform.eulerAngles.y, 3);
        Assert.Equal(0, tiles[1].transform.eulerAngles.y, 3);

        var old = tiles.ToArray();
        city.GenerateRandomCity();
        // A frame is run because Destroy only takes effect at its end; counting children then
        // shows that the 16 new tiles are not joined by the old ones.
        Engine.Frame();
        Assert.All(old, tile => Assert.False(tile));
        Assert.Equal(16, Object.FindObjectsOfType<Transform>().Count(t => t.parent == city.transform));
    }

    [Fact]
    public void EachOptionChangesItsSettingAndBuildsTheCityAgain()
    {
        var city = City();
        AssertRebuilt(city, "ChangeEnvironment");
        Assert.Equal(CityEnvironmentTypes.OuterSpace, city.CurrentEnvironment);
        AssertRebuilt(city, "CycleCityColor");
        Assert.Equal(CityColorTypes.Blue, city.CurrentCityColor);
        AssertRebuilt(city, "CycleSquareDimensions");
        Assert.Equal((LayoutGridSizeTypes.Medium_8x8, 8, 8), (city.CurrentLayoutGridSize, city.Rows, city.Collums));
        AssertRebuilt(city, "ChangeSize");
        Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), city.CityScale);
        AssertRebuilt(city, "ChangeCityWidth");
        AssertRebuilt(city, "ChangeCityHeight");
        // Each width or height press raised 8 to 11.
        Assert.Equal((11, 11), (city.Rows, city.Collums));

        var tiles = city.CityGOs.ToArray();
        city.SetupCityOptions(CityColorTypes.Red, CityEnvironmentTypes.Ground, LayoutGridSizeTypes.Large_12x12, true, 5, 7);
        Assert.Equal((CityColorTypes.Red, 5, 7), (city.CurrentCityColor, city.Rows, city.Collums));
        // The settings change but the same tiles remain, so this call builds nothing.
        Assert.Equal(tiles, city.CityGOs);
    }

    [Fact]
    public void ColourCyclingWrapsFromGrayToNormalAndWidthWrapsToThree()
    {
        var city = City();
        for (int i = 0; i < 7; i++)
            city.CycleCityColor();
        Assert.Equal(CityColorTypes.Normal, city.CurrentCityColor);
        Assert.Equal(city.Rows * city.Collums, city.CityGOs.Count);

        city.Rows = 19;
        city.ChangeCityWidth();
        // From 19 rows, one width press gives 3.
        Assert.Equal(3, city.Rows);
    }

    [Fact]
    public void LookAtAimsAtItsTargetAndRotationTurnsAboutY()
    {
        City();
        var tower = Object.FindObjectOfType<SciFiCity_LookAt>();
        tower.LookAtTransform.position = new Vector3(-5, 3, 8);
        Engine.Frame();
        TrackTests.AssertFacing(tower.transform, tower.LookAtTransform.position);

        var beacon = Object.FindObjectOfType<SciFiCity_RotationScript>().transform;
        float before = beacon.eulerAngles.y;
        Host.RunSecond();
        // The beacon must turn 45 * 1.1 = 49.5 degrees in one second; the % 360 keeps the expected
        // value in the 0-360 range of eulerAngles, so a start of 340 expects 29.5.
        Assert.Equal((before + 45 * 1.1f) % 360, beacon.eulerAngles.y, 2);
    }
}
