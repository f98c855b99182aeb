/*
 * Paints the shared rock, ice and waterfall materials with the selected character's palette. It
 * repaints whenever a character-selected message arrives and resets to character 0 when destroyed.
 * Because the material assets themselves are changed, every renderer using them changes color
 * together. The changes also outlive this component unless they are reset.
 */
using UnityEngine;
using Prime31.MessageKit;

public class ColorsManager : MonoBehaviour {
    /// <summary>
    /// This is the shader property for the stripe overlay color on the ice and waterfall materials.
    /// </summary>
    private const string STRIPES_COLOR = "_StripesColor";

    [SerializeField]
    private Material[] rockMaterials;
    [SerializeField]
    private Material lightRockMaterial;
    [SerializeField]
    private Material rockLineMaterial;

    [SerializeField]
    private Material iceMaterial;
    [SerializeField]
    private Material darkIceMaterial;
    [SerializeField]
    private Material iceSideMaterial;
    [SerializeField]
    private Material waterfallMaterial;

    /// <summary>
    /// This stays null until a palette has been applied, so the indicator colors can't be read
    /// before then.
    /// </summary>
    private PlayerCharacterInfo selectedCharacter;

    private void Start() {
        // When the game is not yet initialized, the colors wait for the first character-selected
        // message instead.
        if (Game.Initialized) {
            SetDefault();
        }

        MessageKit<int>.addObserver(MessageType.CharacterSelected, CharacterSelectedHandler);
    }

    private void OnDestroy() {
        // Resetting to character 0 here leaves the shared material assets in the default palette.
        SetDefault();

        MessageKit<int>.removeObserver(MessageType.CharacterSelected, CharacterSelectedHandler);
    }

    private void CharacterSelectedHandler(int selectedCharacterIndex) {
        selectedCharacter = Game.Profile.GetCharacter(selectedCharacterIndex);

        lightRockMaterial.color = selectedCharacter.colors.lightRockColor;
        rockLineMaterial.color = selectedCharacter.colors.rockLineColor;

        iceMaterial.color = selectedCharacter.colors.iceColor;
        iceMaterial.SetColor(STRIPES_COLOR, selectedCharacter.colors.iceOverlayColor);

        iceSideMaterial.color = selectedCharacter.colors.iceSideColor;

        darkIceMaterial.color = selectedCharacter.colors.darkIceColor;
        darkIceMaterial.SetColor(STRIPES_COLOR, selectedCharacter.colors.iceOverlayColor);

        waterfallMaterial.color = selectedCharacter.colors.waterfallColor;
        waterfallMaterial.SetColor(STRIPES_COLOR, selectedCharacter.colors.waterfallOverlayColor);

        // Every rock material gets the same rock color, while the light rock and line materials
        // keep their own colors.
        for (int i = 0; i < rockMaterials.Length; i++) {
            rockMaterials[i].color = selectedCharacter.colors.rockColor;
        }
    }

    public void SetCharacterColors() {
        // This applies the character saved in settings, which may differ from the last message
        // received.
        CharacterSelectedHandler(Game.Settings.SelectedCharacter);
    }

    public void SetDefault() {
        CharacterSelectedHandler(0);
    }

    public Color JumpIndicatorRock {
        get {
            return selectedCharacter.colors.indicatorRockColor;
        }
    }

    public Color JumpIndicatorIce {
        get {
            return selectedCharacter.colors.indicatorIceColor;
        }
    }

    public void UpdateBackground() {
        Game.Camera.background.SetBackgroundColor(Game.Settings.SelectedCharacter);
    }
}
