/*
 * Checks that scene.Colors copies the selected character's colour set from the profile onto the
 * scene's materials, the jump indicator and the background material. SetDefault goes back to
 * character 0's colours.
 */
using UnityEngine;
using Xunit;

public class ColorsTests : SceneTest {

    private static PlayerCharacterInfo.CharacterColors Colors(int character) {
        return Game.Profile.GetCharacter(character).colors;
    }

    [Fact]
    public void SelectingACharacterRecoloursTheMaterials() {
        // Setting SelectedCharacter alone recolours the materials and the indicator; no further
        // call is made before the asserts.
        Game.Settings.SelectedCharacter = 1;
        Assert.Equal(Colors(1).rockColor, scene.Materials[0].color);
        Assert.Equal(Colors(1).waterfallOverlayColor, scene.Materials[7].GetColor("_StripesColor"));
        Assert.Equal(Colors(1).indicatorIceColor, scene.Colors.JumpIndicatorIce);
        scene.Colors.SetDefault();
        Assert.Equal(Colors(0).rockColor, scene.Materials[0].color);
        // SetCharacterColors applies the selected character again, so character 1's rock colour
        // returns after SetDefault.
        scene.Colors.SetCharacterColors();
        Assert.Equal(Colors(1).rockColor, scene.Materials[1].color);
    }

    [Fact]
    public void TheBackgroundTakesTheSelectedCharactersColour() {
        Game.Settings.SelectedCharacter = 2;
        // The background is checked only after this explicit UpdateBackground call.
        scene.Colors.UpdateBackground();
        Assert.Equal(Colors(2).backgroundColor, scene.BackgroundMaterial.color);
    }

    [Fact]
    public void StartSetsTheDefaultCharactersColours() {
        // With no selection made, the first frame's Start has already applied character 0's
        // colours.
        Assert.Equal(Colors(0).lightRockColor, scene.Materials[2].color);
    }
}
